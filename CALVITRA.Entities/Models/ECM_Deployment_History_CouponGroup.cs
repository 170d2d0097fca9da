/*
 * Holds one deployed coupon group, with its type, screen, members and categories as strings, plus
 * the cells linked to it; Cell keeps the matching collection of coupon groups.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History_CouponGroup
    {
        public ECM_Deployment_History_CouponGroup()
        {
            // Starts empty so a new group can take cells without a null check.
            this.ECM_Deployment_History_Cell = new List<ECM_Deployment_History_Cell>();
        }
    
        public System.Guid DeploymentCouponGroupId { get; set; }
        public System.Guid CouponId { get; set; }
        public string Type { get; set; }
        public string ScreenNumber { get; set; }
        public string Members { get; set; }
        public string MajorCategory { get; set; }
        public string MinorCategory { get; set; }
    
        public virtual ICollection<ECM_Deployment_History_Cell> ECM_Deployment_History_Cell { get; set; }
    }
}
