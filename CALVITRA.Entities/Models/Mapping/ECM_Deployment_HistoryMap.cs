/*
 * Configures Entity Framework 6 to map the deployment history entity onto the dbo table named
 * ECM.Deployment.History, keyed by DeploymentId, with user name and deployment type capped at 255
 * characters.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_HistoryMap : EntityTypeConfiguration<ECM_Deployment_History>
    {
        public ECM_Deployment_HistoryMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentId);

            // Properties
            this.Property(t => t.DeploymentId);
            // These Property calls chain no setting, so they add no configuration; only the two
            // HasMaxLength calls constrain columns.
            this.Property(t => t.DeploymentDate);
            this.Property(t => t.EffectiveDate);
            this.Property(t => t.DeploymentUserId);
            this.Property(t => t.DeploymentUserName)
                .HasMaxLength(255);

            this.Property(t => t.DeploymentType)
                .HasMaxLength(255);

            this.Property(t => t.DeploymentReason);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History", "dbo");
            // Each column name equals its property name, so these calls restate the default
            // naming, but renaming a property would still keep the given column.
            this.Property(t => t.DeploymentId).HasColumnName("DeploymentId");
            this.Property(t => t.DeploymentDate).HasColumnName("DeploymentDate");
            this.Property(t => t.EffectiveDate).HasColumnName("EffectiveDate");
            this.Property(t => t.DeploymentUserId).HasColumnName("DeploymentUserId");
            this.Property(t => t.DeploymentUserName).HasColumnName("DeploymentUserName");
            this.Property(t => t.DeploymentType).HasColumnName("DeploymentType");
            this.Property(t => t.DeploymentReason).HasColumnName("DeploymentReason");
        }
    }
}
