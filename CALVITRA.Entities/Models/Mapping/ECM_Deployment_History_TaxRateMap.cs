/*
 * Maps the deployment tax rate history entity to its table with a single-column key. It sets two
 * text columns capped at 255 characters and explicit column names. No relationships are configured
 * here; the site tax rate map declares the link that points at this key.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_TaxRateMap : EntityTypeConfiguration<ECM_Deployment_History_TaxRate>
    {
        public ECM_Deployment_History_TaxRateMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentTaxRateId);

            // Properties
            this.Property(t => t.DeploymentTaxRateId);

            // TaxRateId and TaxRateTierId are plain columns, with no relationship set up for them
            // in this map.
            this.Property(t => t.TaxRateId);

            this.Property(t => t.TaxRateTierId);

            this.Property(t => t.TaxRateNumber);

            this.Property(t => t.Name)
                .HasMaxLength(255);

            this.Property(t => t.Description)
                .HasMaxLength(255);

            // Rate gets no length or precision setting here, so Entity Framework uses its defaults
            // for the property's type.
            this.Property(t => t.Rate);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.TaxRate", "dbo");
            // DeploymentTaxRateId is the key that site tax rate rows reference through their
            // required link.
            this.Property(t => t.DeploymentTaxRateId).HasColumnName("DeploymentTaxRateId");
            this.Property(t => t.TaxRateId).HasColumnName("TaxRateId");
            this.Property(t => t.TaxRateTierId).HasColumnName("TaxRateTierId");
            this.Property(t => t.TaxRateNumber).HasColumnName("TaxRateNumber");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Description).HasColumnName("Description");
            this.Property(t => t.Rate).HasColumnName("Rate");
        }
    }
}
