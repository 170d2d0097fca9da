/*
 * Maps the deployment change-tracking entity to the dbo table
 * "ECM.Deployment.History.ChangeTracking" for Entity Framework 6. Each row carries a deployment
 * id, concept and site details, the source table and column of a change, its original and new
 * values, and dates and user data. Unlike the cell map, it declares no relationships, so
 * DeploymentId, ConceptId and SiteId are plain columns with no navigation or foreign key
 * configured here.
 */
using CALVITRA.Entities.Models;
using System.Data.Entity.ModelConfiguration;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_ChangeTrackingMap : EntityTypeConfiguration<ECM_Deployment_History_ChangeTracking>
    {
        /// <summary>
        /// Settings are split into a length pass and a column-name pass. Both act on the same
        /// property configuration, so the order between the passes does not matter.
        /// </summary>
        public ECM_Deployment_History_ChangeTrackingMap()
        {
            // Primary Key
            this.HasKey(t => t.ChangeTrackingId);

            // Properties
            this.Property(t => t.ChangeTrackingId);

            this.Property(t => t.DeploymentId);

            this.Property(t => t.ConceptId);

            // Every capped text field here allows 255 characters. A 256-character ConceptName
            // fails EF validation when SaveChanges runs.
            this.Property(t => t.ConceptName)
                .HasMaxLength(255);

            this.Property(t => t.SiteId);

            this.Property(t => t.SiteName)
                .HasMaxLength(255);

            this.Property(t => t.SiteNumber)
                .HasMaxLength(255);

            // SourceTable and SourceColumn are stored as plain strings, not as references to
            // schema objects, so nothing in this mapping checks that they name a real table or
            // column.
            this.Property(t => t.SourceTable)
                .HasMaxLength(255);

            this.Property(t => t.SourceColumn)
                .HasMaxLength(255);

            this.Property(t => t.CalvitraId);

            this.Property(t => t.Number);

            this.Property(t => t.AlternateNumber);

            this.Property(t => t.Description)
                .HasMaxLength(255);

            // Both values are capped at 255 characters. A longer value makes the save of its row
            // fail where the database enforces the length; the other rows are still written.
            this.Property(t => t.OriginalValue)
                .HasMaxLength(255);

            this.Property(t => t.NewValue)
                .HasMaxLength(255);

            this.Property(t => t.EffectiveDate);

            this.Property(t => t.DeploymentDate);

            this.Property(t => t.DeploymentUserName)
                .HasMaxLength(255);

            // DeploymentReason has no length cap, unlike the other text fields, so its size
            // follows conventions for its CLR type.
            this.Property(t => t.DeploymentReason);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.ChangeTracking", "dbo");
            // These names match the properties; pinning them keeps each property bound to its
            // column if the C# name changes.
            this.Property(t => t.ChangeTrackingId).HasColumnName("ChangeTrackingId");
            this.Property(t => t.DeploymentId).HasColumnName("DeploymentId");
            this.Property(t => t.ConceptId).HasColumnName("ConceptId");
            this.Property(t => t.ConceptName).HasColumnName("ConceptName");
            this.Property(t => t.SiteId).HasColumnName("SiteId");
            this.Property(t => t.SiteName).HasColumnName("SiteName");
            this.Property(t => t.SiteNumber).HasColumnName("SiteNumber");
            this.Property(t => t.SourceTable).HasColumnName("SourceTable");
            this.Property(t => t.SourceColumn).HasColumnName("SourceColumn");
            this.Property(t => t.CalvitraId).HasColumnName("CalvitraId");
            this.Property(t => t.Number).HasColumnName("Number");
            this.Property(t => t.AlternateNumber).HasColumnName("AlternateNumber");
            this.Property(t => t.Description).HasColumnName("Description");
            this.Property(t => t.OriginalValue).HasColumnName("OriginalValue");
            this.Property(t => t.NewValue).HasColumnName("NewValue");
            this.Property(t => t.EffectiveDate).HasColumnName("EffectiveDate");
            this.Property(t => t.DeploymentDate).HasColumnName("DeploymentDate");
            this.Property(t => t.DeploymentUserName).HasColumnName("DeploymentUserName");
            this.Property(t => t.DeploymentReason).HasColumnName("DeploymentReason");
        }
    }
}
