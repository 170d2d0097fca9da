/*
 * Ties one menu item from a deployment to a site and concept. The site name, number and concept
 * name are copied beside their ids so the record stands alone.
 */
using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistorySiteMenuItems
    {
        [DataMember]
        public Guid DeploymentId { get; set; }
        [DataMember]
        public Guid DeploymentMenuItemId { get; set; }
        [DataMember]
        public Guid SiteId { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        [DataMember]
        public string SiteNumber { get; set; }
        [DataMember]
        public Guid ConceptId { get; set; }
        [DataMember]
        public string ConceptName { get; set; }
        /// <summary>
        /// DeploymentMenuItemId and this nested item are set independently, and nothing here keeps
        /// them consistent.
        /// </summary>
        [DataMember]
        public ECMDeploymentHistoryMenuItem ECMDeploymentHistoryMenuItem { get; set; }
    }
}
