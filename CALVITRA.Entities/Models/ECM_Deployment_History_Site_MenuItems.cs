/*
 * Records that one menu item in a deployment's history applies to a given site, keeping the site
 * and concept both as Guid ids and as readable text.
 */
using System;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History_Site_MenuItems
    {
        public System.Guid DeploymentId { get; set; }
        public System.Guid DeploymentMenuItemId { get; set; }
        public System.Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string SiteNumber { get; set; }
        public System.Guid ConceptId { get; set; }
        public string ConceptName { get; set; }
        public virtual ECM_Deployment_History ECM_Deployment_History { get; set; }
        public virtual ECM_Deployment_History_MenuItem ECM_Deployment_History_MenuItem { get; set; }
    }
}
