/*
 * Maps the ECM_Deployment_History_OrderScreen entity onto the dbo table
 * ECM.Deployment.History.OrderScreen. It sets the key to DeploymentOrderScreenId, caps Title and
 * three one-character columns, and names every column explicitly.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_OrderScreenMap : EntityTypeConfiguration<ECM_Deployment_History_OrderScreen>
    {
        public ECM_Deployment_History_OrderScreenMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentOrderScreenId);

            // Properties
            this.Property(t => t.DeploymentOrderScreenId);

            this.Property(t => t.ScreenId);

            this.Property(t => t.ScreenNumber);

            // Title allows up to 50 characters; a longer string makes SaveChanges raise a
            // validation error instead of truncating it.
            this.Property(t => t.Title)
                .HasMaxLength(50);

            this.Property(t => t.NumberOfColumns);

            // OptionScreen, ShowQuantityButtons and PrepSequenceScreen each hold at most one
            // character, so any two-character value is refused on save.
            this.Property(t => t.OptionScreen)
                .HasMaxLength(1);

            this.Property(t => t.ShowQuantityButtons)
                .HasMaxLength(1);

            this.Property(t => t.PrepSequenceScreen)
                .HasMaxLength(1);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.OrderScreen", "dbo");
            this.Property(t => t.DeploymentOrderScreenId).HasColumnName("DeploymentOrderScreenId");
            this.Property(t => t.ScreenId).HasColumnName("ScreenId");
            this.Property(t => t.ScreenNumber).HasColumnName("ScreenNumber");
            this.Property(t => t.Title).HasColumnName("Title");
            this.Property(t => t.NumberOfColumns).HasColumnName("NumberOfColumns");
            this.Property(t => t.OptionScreen).HasColumnName("OptionScreen");
            this.Property(t => t.ShowQuantityButtons).HasColumnName("ShowQuantityButtons");
            this.Property(t => t.PrepSequenceScreen).HasColumnName("PrepSequenceScreen");
        }
    }
}
