/*
 * Tells Entity Framework how to store the per-site menu-item deployment history entity. The
 * constructor sets up a two-column key, three text columns capped at 255 characters, and explicit
 * column names. It also adds two required links, one to a deployment history row and one to a
 * deployment menu item row. All rules are registered once, when the model is built.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_Site_MenuItemsMap : EntityTypeConfiguration<ECM_Deployment_History_Site_MenuItems>
    {
        public ECM_Deployment_History_Site_MenuItemsMap()
        {
            // Primary Key
            this.HasKey(t => new { t.DeploymentId, t.DeploymentMenuItemId });

            // Properties
            this.Property(t => t.DeploymentId);

            // Together with DeploymentId this forms the key, so a menu item can appear only once
            // per deployment.
            this.Property(t => t.DeploymentMenuItemId);

            // SiteId is not part of the key. Deployment 5 with menu item 12 allows one row in
            // total, not one row per site.
            this.Property(t => t.SiteId);

            // A value longer than 255 characters exceeds the declared column length.
            this.Property(t => t.SiteName)
                .HasMaxLength(255);

            this.Property(t => t.SiteNumber)
                .HasMaxLength(255);

            this.Property(t => t.ConceptId);

            this.Property(t => t.ConceptName)
                .HasMaxLength(255);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.Site.MenuItems", "dbo");
            // Column names match the property names exactly, so renaming a property leaves the
            // column unchanged unless the string here is changed too.
            this.Property(t => t.DeploymentId).HasColumnName("DeploymentId");
            this.Property(t => t.DeploymentMenuItemId).HasColumnName("DeploymentMenuItemId");
            this.Property(t => t.SiteId).HasColumnName("SiteId");
            this.Property(t => t.SiteName).HasColumnName("SiteName");
            this.Property(t => t.SiteNumber).HasColumnName("SiteNumber");
            this.Property(t => t.ConceptId).HasColumnName("ConceptId");
            this.Property(t => t.ConceptName).HasColumnName("ConceptName");

            // Relationships
            this.HasRequired(t => t.ECM_Deployment_History)
                .WithMany(t => t.ECM_Deployment_History_Site_MenuItems)
                .HasForeignKey(d => d.DeploymentId);
            // Both links are required, and their foreign keys are the two key columns. Each row
            // must therefore point at an existing deployment and an existing deployment menu item.
            this.HasRequired(t => t.ECM_Deployment_History_MenuItem)
                .WithMany(t => t.ECM_Deployment_History_Site_MenuItems)
                .HasForeignKey(d => d.DeploymentMenuItemId);

        }
    }
}
