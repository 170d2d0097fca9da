#region using directives

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace CALVITRA.Deployment.DataContracts
{
    /// <summary>
    /// Represents history deployment site order screen.
    /// </summary>
    [Serializable]
    [DataContract()]
    public class ECMDeploymentHistorySiteOrderScreens
    {
        /// <summary>
        /// Gets or sets DeploymentId field value.
        /// </summary>
        /// <value>The DeploymentId field value.</value>
        [DataMember]
        public Guid DeploymentId { get; set; }
        /// <summary>
        /// Gets or sets DeploymentOrderScreenId field value.
        /// </summary>
        /// <value>The DeploymentOrderScreenId field value.</value>
        [DataMember]
        public Guid DeploymentOrderScreenId { get; set; }
        /// <summary>
        /// Gets or sets SiteId field value.
        /// </summary>
        /// <value>The SiteId field value.</value>
        [DataMember]
        public Guid SiteId { get; set; }
        /// <summary>
        /// Gets or sets SiteName field value.
        /// </summary>
        /// <value>The SiteName field value.</value>
        [DataMember]
        public string SiteName { get; set; }
        /// <summary>
        /// Gets or sets SiteNumber field value.
        /// </summary>
        /// <value>The SiteNumber field value.</value>
        [DataMember]
        public string SiteNumber { get; set; }
        /// <summary>
        /// Gets or sets ConceptId field value.
        /// </summary>
        /// <value>The ConceptId field value.</value>
        [DataMember]
        public Guid ConceptId { get; set; }
        /// <summary>
        /// Gets or sets ConceptName field value.
        /// </summary>
        /// <value>The ConceptName field value.</value>
        [DataMember]
        public string ConceptName { get; set; }
        /// <summary>
        /// Gets or sets ECMDeploymentHistoryOrderScreens field value.
        /// </summary>
        /// <value>The ECMDeploymentHistoryOrderScreens field value.</value>
        [DataMember]
        public List<ECMDeploymentHistoryOrderScreen> ECMDeploymentHistoryOrderScreens { get; set; }
    }
}
