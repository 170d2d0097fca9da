/*
 * Maps per-site tax rate deployment history, keyed by deployment and deployment tax rate. It sets
 * the same 255-character limits on site and concept names as the sibling maps and pins each column
 * name. Two required links tie every row to its deployment history row and to the deployment tax
 * rate row from the TaxRate map.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_Site_TaxRatesMap : EntityTypeConfiguration<ECM_Deployment_History_Site_TaxRates>
    {
        public ECM_Deployment_History_Site_TaxRatesMap()
        {
            // Primary Key
            this.HasKey(t => new { t.DeploymentId, t.DeploymentTaxRateId });

            // Properties
            this.Property(t => t.DeploymentId);

            // Combined with DeploymentId this makes the key, so one tax rate appears at most once
            // per deployment.
            this.Property(t => t.DeploymentTaxRateId);

            // SiteId is outside the key. Two sites cannot both hold the same deployment and tax
            // rate pair.
            this.Property(t => t.SiteId);

            this.Property(t => t.SiteName)
                .HasMaxLength(255);

            this.Property(t => t.SiteNumber)
                .HasMaxLength(255);

            this.Property(t => t.ConceptId);

            // ConceptName is limited to 255 characters, like the other two name columns.
            this.Property(t => t.ConceptName)
                .HasMaxLength(255);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.Site.TaxRates", "dbo");
            // Column names equal the property names; these calls fix them in the mapping.
            this.Property(t => t.DeploymentId).HasColumnName("DeploymentId");
            this.Property(t => t.DeploymentTaxRateId).HasColumnName("DeploymentTaxRateId");
            this.Property(t => t.SiteId).HasColumnName("SiteId");
            this.Property(t => t.SiteName).HasColumnName("SiteName");
            this.Property(t => t.SiteNumber).HasColumnName("SiteNumber");
            this.Property(t => t.ConceptId).HasColumnName("ConceptId");
            this.Property(t => t.ConceptName).HasColumnName("ConceptName");

            // Relationships
            this.HasRequired(t => t.ECM_Deployment_History)
                .WithMany(t => t.ECM_Deployment_History_Site_TaxRates)
                .HasForeignKey(d => d.DeploymentId);
            // DeploymentTaxRateId must match the key of an existing ECM_Deployment_History_TaxRate
            // row, since this link is required.
            this.HasRequired(t => t.ECM_Deployment_History_TaxRate)
                .WithMany(t => t.ECM_Deployment_History_Site_TaxRates)
                .HasForeignKey(d => d.DeploymentTaxRateId);

        }
    }
}
