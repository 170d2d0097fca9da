/*
 * Configures the entity that records per-site order screen deployment history. It uses the same
 * pattern as the menu maps: a composite key, optional site and concept details with 255-character
 * text limits, fixed column names, and required links to the deployment history and to its order
 * screen history row. Changing a key column here also changes the foreign keys, because the two
 * overlap.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_Site_OrderScreensMap : EntityTypeConfiguration<ECM_Deployment_History_Site_OrderScreens>
    {
        public ECM_Deployment_History_Site_OrderScreensMap()
        {
            // Primary Key
            this.HasKey(t => new { t.DeploymentId, t.DeploymentOrderScreenId });

            // Properties
            this.Property(t => t.DeploymentId);

            // DeploymentOrderScreenId is both the second half of the key and the foreign key to
            // the order screen history row.
            this.Property(t => t.DeploymentOrderScreenId);

            // SiteId and ConceptId are plain columns; no relationship is configured for them here.
            this.Property(t => t.SiteId);

            this.Property(t => t.SiteName)
                .HasMaxLength(255);

            this.Property(t => t.SiteNumber)
                .HasMaxLength(255);

            this.Property(t => t.ConceptId);

            // Names above 255 characters do not fit the column length set here.
            this.Property(t => t.ConceptName)
                .HasMaxLength(255);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.Site.OrderScreens", "dbo");
            // Each HasColumnName repeats the property name, which fixes the column names in the
            // mapping.
            this.Property(t => t.DeploymentId).HasColumnName("DeploymentId");
            this.Property(t => t.DeploymentOrderScreenId).HasColumnName("DeploymentOrderScreenId");
            this.Property(t => t.SiteId).HasColumnName("SiteId");
            this.Property(t => t.SiteName).HasColumnName("SiteName");
            this.Property(t => t.SiteNumber).HasColumnName("SiteNumber");
            this.Property(t => t.ConceptId).HasColumnName("ConceptId");
            this.Property(t => t.ConceptName).HasColumnName("ConceptName");

            // Relationships
            this.HasRequired(t => t.ECM_Deployment_History)
                .WithMany(t => t.ECM_Deployment_History_Site_OrderScreens)
                .HasForeignKey(d => d.DeploymentId);
            // This required link means a row cannot be saved unless its DeploymentOrderScreenId
            // matches an existing order screen history row.
            this.HasRequired(t => t.ECM_Deployment_History_OrderScreen)
                .WithMany(t => t.ECM_Deployment_History_Site_OrderScreens)
                .HasForeignKey(d => d.DeploymentOrderScreenId);

        }
    }
}
