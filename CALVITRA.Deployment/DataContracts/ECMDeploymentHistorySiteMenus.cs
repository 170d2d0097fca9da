/*
 * Ties one deployed menu to a site and concept, repeating the menu's DeploymentMenuId beside the
 * nested ECMDeploymentHistoryMenu. Site and concept names travel with their ids.
 */
using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistorySiteMenus
    {
        [DataMember]
        public Guid DeploymentId { get; set; }
        [DataMember]
        public Guid DeploymentMenuId { get; set; }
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
        /// Serialized inline, so each site record carries its own full copy of the menu settings.
        /// </summary>
        [DataMember]
        public ECMDeploymentHistoryMenu ECMDeploymentHistoryMenu { get; set; }
    }
}
