/*
 * Entity Framework code-first mapping of the item price snapshot entity to table
 * ECM.Deployment.History.ItemUpdate in schema dbo. It is keyed on DeploymentItemUpdateId, and
 * every property sits on a column of the same name.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    /// <summary>
    /// Maps the item price snapshots that the site item update records point to.
    /// </summary>
    public class ECM_Deployment_History_ItemUpdateMap : EntityTypeConfiguration<ECM_Deployment_History_ItemUpdate>
    {
        public ECM_Deployment_History_ItemUpdateMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentItemUpdateId);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.ItemUpdate", "dbo");
            // The key is a per-snapshot id that is new in every record, so it identifies a row
            // rather than an item; ItemId is the id that stays the same.
            this.Property(t => t.DeploymentItemUpdateId).HasColumnName("DeploymentItemUpdateId");
            this.Property(t => t.ItemId).HasColumnName("ItemId");
            this.Property(t => t.ItemNumber).HasColumnName("ItemNumber");
            // Ten price columns, Price1 to Price10; the tests save a record's price in Price1 and
            // read it back through this mapping.
            this.Property(t => t.Price1).HasColumnName("Price1");
            this.Property(t => t.Price2).HasColumnName("Price2");
            this.Property(t => t.Price3).HasColumnName("Price3");
            this.Property(t => t.Price4).HasColumnName("Price4");
            this.Property(t => t.Price5).HasColumnName("Price5");
            this.Property(t => t.Price6).HasColumnName("Price6");
            this.Property(t => t.Price7).HasColumnName("Price7");
            this.Property(t => t.Price8).HasColumnName("Price8");
            this.Property(t => t.Price9).HasColumnName("Price9");
            this.Property(t => t.Price10).HasColumnName("Price10");
        }
    }
}
