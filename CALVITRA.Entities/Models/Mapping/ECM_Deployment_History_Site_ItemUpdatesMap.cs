/*
 * Maps the ECM_Deployment_History_Site_ItemUpdates entity onto the dbo table
 * ECM.Deployment.History.Site.ItemUpdates, whose rows link one deployment to one item update along
 * with site and concept details. Both key columns are also foreign keys to required parents, so a
 * row cannot be saved without both.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_Site_ItemUpdatesMap : EntityTypeConfiguration<ECM_Deployment_History_Site_ItemUpdates>
    {
        /// <summary>
        /// The key is composite, and the order of members in the anonymous type sets the key order,
        /// so Find takes DeploymentId first and DeploymentItemUpdateId second.
        /// </summary>
        public ECM_Deployment_History_Site_ItemUpdatesMap()
        {
            // Primary Key
            this.HasKey(t => new { t.DeploymentId, t.DeploymentItemUpdateId });

            // Properties
            this.Property(t => t.DeploymentId);

            this.Property(t => t.DeploymentItemUpdateId);

            this.Property(t => t.SiteId);

            this.Property(t => t.SiteName)
                .HasMaxLength(255);

            this.Property(t => t.SiteNumber)
                .HasMaxLength(255);

            this.Property(t => t.ConceptId);

            this.Property(t => t.ConceptName)
                .HasMaxLength(255);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.Site.ItemUpdates", "dbo");
            // Every column name matches its property name.
            this.Property(t => t.DeploymentId).HasColumnName("DeploymentId");
            this.Property(t => t.DeploymentItemUpdateId).HasColumnName("DeploymentItemUpdateId");
            this.Property(t => t.SiteId).HasColumnName("SiteId");
            this.Property(t => t.SiteName).HasColumnName("SiteName");
            this.Property(t => t.SiteNumber).HasColumnName("SiteNumber");
            this.Property(t => t.ConceptId).HasColumnName("ConceptId");
            this.Property(t => t.ConceptName).HasColumnName("ConceptName");

            // Relationships
            this.HasRequired(t => t.ECM_Deployment_History)
                .WithMany(t => t.ECM_Deployment_History_Site_ItemUpdates)
                .HasForeignKey(d => d.DeploymentId);
            // Both relationships are required and reuse the key columns as their foreign keys, so
            // no extra columns are created. Each parent's ECM_Deployment_History_Site_ItemUpdates
            // collection is the inverse end, which means two rows with the same DeploymentId fall
            // under one deployment.
            this.HasRequired(t => t.ECM_Deployment_History_ItemUpdate)
                .WithMany(t => t.ECM_Deployment_History_Site_ItemUpdates)
                .HasForeignKey(d => d.DeploymentItemUpdateId);

        }
    }
}
