/*
 * Holds one deployment record: who ran it, when it ran and took effect, its type and reason. It
 * also holds five collections of per-site child rows for item updates, menu items, menus, order
 * screens and tax rates. The constructor starts each collection as an empty list, so a new
 * deployment can have site rows added before it is saved.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History
    {
        public Guid DeploymentId { get; set; }

        public DateTime DeploymentDate { get; set; }

        public DateTime EffectiveDate { get; set; }

        public Guid DeploymentUserId { get; set; }

        public string DeploymentUserName { get; set; }

        public string DeploymentType { get; set; }

        public string DeploymentReason { get; set; }

        /// <summary>
        /// The collections are virtual so EF can override them in generated proxies for lazy
        /// loading and change tracking.
        /// </summary>
        public virtual ICollection<ECM_Deployment_History_Site_ItemUpdates> ECM_Deployment_History_Site_ItemUpdates { get; set; }

        public virtual ICollection<ECM_Deployment_History_Site_MenuItems> ECM_Deployment_History_Site_MenuItems { get; set; }

        public virtual ICollection<ECM_Deployment_History_Site_Menus> ECM_Deployment_History_Site_Menus { get; set; }

        public virtual ICollection<ECM_Deployment_History_Site_OrderScreens> ECM_Deployment_History_Site_OrderScreens { get; set; }

        public virtual ICollection<ECM_Deployment_History_Site_TaxRates> ECM_Deployment_History_Site_TaxRates { get; set; }

        /// <summary>
        /// Without these empty lists, calling Add on a navigation property of a newly constructed
        /// instance would throw a NullReferenceException.
        /// </summary>
        public ECM_Deployment_History()
        {
            this.ECM_Deployment_History_Site_ItemUpdates = new List<ECM_Deployment_History_Site_ItemUpdates>();
            this.ECM_Deployment_History_Site_MenuItems = new List<ECM_Deployment_History_Site_MenuItems>();
            this.ECM_Deployment_History_Site_Menus = new List<ECM_Deployment_History_Site_Menus>();
            this.ECM_Deployment_History_Site_OrderScreens = new List<ECM_Deployment_History_Site_OrderScreens>();
            this.ECM_Deployment_History_Site_TaxRates = new List<ECM_Deployment_History_Site_TaxRates>();
        }
    }
}
