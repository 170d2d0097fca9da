/*
 * Holds one deployed price update for an item: the item's Guid, an optional item number, up to ten
 * prices and a collection of ECM_Deployment_History_Site_ItemUpdates records.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History_ItemUpdate
    {
        public ECM_Deployment_History_ItemUpdate()
        {
            this.ECM_Deployment_History_Site_ItemUpdates = new List<ECM_Deployment_History_Site_ItemUpdates>();
        }
    
        public System.Guid DeploymentItemUpdateId { get; set; }
        public System.Guid ItemId { get; set; }
        public Nullable<int> ItemNumber { get; set; }
        /// <summary>
        /// Each price is a nullable decimal, so a missing price reads null and stays distinct from
        /// a price of 0; nothing here checks sign or range.
        /// </summary>
        public Nullable<decimal> Price1 { get; set; }
        public Nullable<decimal> Price2 { get; set; }
        public Nullable<decimal> Price3 { get; set; }
        public Nullable<decimal> Price4 { get; set; }
        public Nullable<decimal> Price5 { get; set; }
        public Nullable<decimal> Price6 { get; set; }
        public Nullable<decimal> Price7 { get; set; }
        public Nullable<decimal> Price8 { get; set; }
        public Nullable<decimal> Price9 { get; set; }
        public Nullable<decimal> Price10 { get; set; }
    
        public virtual ICollection<ECM_Deployment_History_Site_ItemUpdates> ECM_Deployment_History_Site_ItemUpdates { get; set; }
    }
}
