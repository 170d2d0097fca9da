/*
 * Records one changed value as a flat row: the concept, site, source table and column, the value
 * before and after, and who deployed it, when and why. With no navigation collections, related
 * records are reached only through the stored ids.
 */
using System;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History_ChangeTracking
    {
        public System.Guid ChangeTrackingId { get; set; }
        public System.Guid DeploymentId { get; set; }
        public System.Guid ConceptId { get; set; }
        public string ConceptName { get; set; }
        public System.Guid SiteId { get; set; }
        public string SiteName { get; set; }
        public string SiteNumber { get; set; }
        public string SourceTable { get; set; }
        public string SourceColumn { get; set; }
        public Nullable<System.Guid> CalvitraId { get; set; }
        public Nullable<int> Number { get; set; }
        public Nullable<int> AlternateNumber { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Old and new values are strings whatever the column's type, so a number or date arrives
        /// as text.
        /// </summary>
        public string OriginalValue { get; set; }
        public string NewValue { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset one holds DateTime.MinValue.
        /// </summary>
        public System.DateTime EffectiveDate { get; set; }
        public System.DateTime DeploymentDate { get; set; }
        public string DeploymentUserName { get; set; }
        public string DeploymentReason { get; set; }
    }
}
