using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    /// <summary>
    /// Maps the coupon group snapshots that cells link to through the
    /// "ECM.Deployment.History.Cell.CouponGroups" join table configured in the cell map.
    /// </summary>
    public class ECM_Deployment_History_CouponGroupMap : EntityTypeConfiguration<ECM_Deployment_History_CouponGroup>
    {
        public ECM_Deployment_History_CouponGroupMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentCouponGroupId);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.CouponGroup", "dbo");
            this.Property(t => t.DeploymentCouponGroupId).HasColumnName("DeploymentCouponGroupId");
            this.Property(t => t.CouponId).HasColumnName("CouponId");
            this.Property(t => t.Type).HasColumnName("Type");
            this.Property(t => t.ScreenNumber).HasColumnName("ScreenNumber");
            this.Property(t => t.Members).HasColumnName("Members");
            this.Property(t => t.MajorCategory).HasColumnName("MajorCategory");
            this.Property(t => t.MinorCategory).HasColumnName("MinorCategory");
        }
    }
}
