/*
 * Maps per-site menu deployment history rows to their table in the dbo schema. The rows are keyed
 * by deployment and deployment menu, with three length-capped names and two required parent links.
 * The constructor holds every rule, and they are read when the model is built.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_Site_MenusMap : EntityTypeConfiguration<ECM_Deployment_History_Site_Menus>
    {
        public ECM_Deployment_History_Site_MenusMap()
        {
            // Primary Key
            this.HasKey(t => new { t.DeploymentId, t.DeploymentMenuId });

            // Properties
            this.Property(t => t.DeploymentId);

            // The key is the pair of DeploymentId and DeploymentMenuId, so a given menu can be
            // recorded only once for each deployment.
            this.Property(t => t.DeploymentMenuId);

            // Site and concept columns sit outside the key. For one deployment and menu pair they
            // hold a single site's values.
            this.Property(t => t.SiteId);

            this.Property(t => t.SiteName)
                .HasMaxLength(255);

            this.Property(t => t.SiteNumber)
                .HasMaxLength(255);

            this.Property(t => t.ConceptId);

            // ConceptName has the same 255-character limit as SiteName and SiteNumber.
            this.Property(t => t.ConceptName)
                .HasMaxLength(255);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.Site.Menus", "dbo");
            // The first argument of ToTable passes the dotted table name as a whole, and the
            // schema is given separately.
            this.Property(t => t.DeploymentId).HasColumnName("DeploymentId");
            this.Property(t => t.DeploymentMenuId).HasColumnName("DeploymentMenuId");
            this.Property(t => t.SiteId).HasColumnName("SiteId");
            this.Property(t => t.SiteName).HasColumnName("SiteName");
            this.Property(t => t.SiteNumber).HasColumnName("SiteNumber");
            this.Property(t => t.ConceptId).HasColumnName("ConceptId");
            this.Property(t => t.ConceptName).HasColumnName("ConceptName");

            // Relationships
            this.HasRequired(t => t.ECM_Deployment_History)
                .WithMany(t => t.ECM_Deployment_History_Site_Menus)
                .HasForeignKey(d => d.DeploymentId);
            // Every row needs both a matching deployment history row and a matching deployment
            // menu row, because neither link is optional.
            this.HasRequired(t => t.ECM_Deployment_History_Menu)
                .WithMany(t => t.ECM_Deployment_History_Site_Menus)
                .HasForeignKey(d => d.DeploymentMenuId);

        }
    }
}
