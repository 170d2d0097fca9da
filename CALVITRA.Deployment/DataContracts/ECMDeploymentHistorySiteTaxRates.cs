/*
 * Data contract for one site's link to a tax rate snapshot of a deployment, with the site and
 * concept names carried beside the ids.
 */
using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    /// <summary>
    /// Serializable lets BinaryFormatter hold it in the cache files; DataContract and DataMember
    /// shape the service messages.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistorySiteTaxRates
    {
        [DataMember]
        public Guid DeploymentId { get; set; }
        [DataMember]
        public Guid DeploymentTaxRateId { get; set; }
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
        /// Null when the nested tax rate was not sent.
        /// </summary>
        [DataMember]
        public ECMDeploymentHistoryTaxRate ECMDeploymentHistoryTaxRate { get; set; }
    }
}
