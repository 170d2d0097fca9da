/*
 * Ties one item update from a deployment to a site and concept. The site name, number and concept
 * name are copied beside their ids, so the record reads on its own.
 */
using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistorySiteItemUpdates
    {       
        [DataMember]
        public Guid DeploymentId { get; set; }
        [DataMember]
        public Guid DeploymentItemUpdateId { get; set; }
        [DataMember]
        public Guid SiteId { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        /// <summary>
        /// SiteNumber is a string, so it is kept exactly as supplied rather than as a number.
        /// </summary>
        [DataMember]
        public string SiteNumber { get; set; }
        [DataMember]
        public Guid ConceptId { get; set; }
        [DataMember]
        public string ConceptName { get; set; }
        /// <summary>
        /// The nested update is serialized inline as part of this record.
        /// </summary>
        [DataMember]
        public ECMDeploymentHistoryItemUpdate ECMDeploymentHistoryItemUpdate { get; set; }
    }
}
