/*
 * Describes one order screen as recorded in deployment history, with its screen id, number, title,
 * column count and three text flags, plus its per-site links and its cells.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History_OrderScreen
    {
        /// <summary>
        /// Both collections start empty, so code can add sites or cells to a new screen without a
        /// null check.
        /// </summary>
        public ECM_Deployment_History_OrderScreen()
        {
            this.ECM_Deployment_History_Site_OrderScreens = new List<ECM_Deployment_History_Site_OrderScreens>();
            this.ECM_Deployment_History_Cell = new List<ECM_Deployment_History_Cell>();
        }

        public System.Guid DeploymentOrderScreenId { get; set; }
        public System.Guid ScreenId { get; set; }
        public Nullable<int> ScreenNumber { get; set; }
        public string Title { get; set; }
        public Nullable<int> NumberOfColumns { get; set; }
        public string OptionScreen { get; set; }
        public string ShowQuantityButtons { get; set; }
        public string PrepSequenceScreen { get; set; }
        public virtual ICollection<ECM_Deployment_History_Site_OrderScreens> ECM_Deployment_History_Site_OrderScreens { get; set; }
        public virtual ICollection<ECM_Deployment_History_Cell> ECM_Deployment_History_Cell { get; set; }
    }
}
