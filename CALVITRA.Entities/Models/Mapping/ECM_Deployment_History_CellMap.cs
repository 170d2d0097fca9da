/*
 * Maps the deployment-history cell entity to the dbo table "ECM.Deployment.History.Cell" for
 * Entity Framework 6 code-first. The constructor sets the key, then length limits, then column
 * names, then three many-to-many links. Each link is stored in its own join table that pairs a
 * cell key with a coupon-group, option-group or order-screen key. Calls on the same property add
 * up: Property returns the same configuration object each time, so a max length set above and a
 * column name set below both apply.
 */
using CALVITRA.Entities.Models;
using System.Data.Entity.ModelConfiguration;

namespace CALVITRA.Entities.Models.Mapping
{
    public class ECM_Deployment_History_CellMap : EntityTypeConfiguration<ECM_Deployment_History_Cell>
    {
        /// <summary>
        /// The constructor only records settings, and EF reads them when this object is added to a
        /// model builder's configurations. EF6 builds and caches the model once per context type,
        /// so edits here take effect on the next model build, not on a running context.
        /// </summary>
        public ECM_Deployment_History_CellMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentCellId);

            // Properties
            this.Property(t => t.DeploymentCellId);

            // A Property call with no further setting changes nothing by itself; type, nullability
            // and database type come from conventions applied to the entity's CLR property.
            this.Property(t => t.ButtonId);

            this.Property(t => t.CellNumber);

            // EF checks this limit on save: with DbContext validation on, which is the EF default,
            // a CellName of 51 characters makes SaveChanges throw a validation exception before
            // any SQL is sent.
            this.Property(t => t.CellName)
                .HasMaxLength(50);

            this.Property(t => t.InventoryNumber);

            this.Property(t => t.MajorCategory);

            this.Property(t => t.MinorCategory);

            this.Property(t => t.CellType);

            this.Property(t => t.CellSize);

            this.Property(t => t.CellColor);

            this.Property(t => t.PrepCategory);

            this.Property(t => t.PrepSequence);

            this.Property(t => t.Quantity);

            // This and each later HasMaxLength(1) property holds one character, so "Y" passes
            // validation and "YES" fails it on save.
            this.Property(t => t.SpecialTaxes)
                .HasMaxLength(1);

            this.Property(t => t.CompDiscount)
                .HasMaxLength(1);

            this.Property(t => t.PreOption)
                .HasMaxLength(1);

            this.Property(t => t.ExcludeFromCheck)
                .HasMaxLength(1);

            this.Property(t => t.Coupon)
                .HasMaxLength(1);

            this.Property(t => t.ExcludeFromCouponValue)
                .HasMaxLength(1);

            this.Property(t => t.Modify)
                .HasMaxLength(1);

            this.Property(t => t.HandHeldData)
                .HasMaxLength(1);

            this.Property(t => t.MainItem)
                .HasMaxLength(1);

            this.Property(t => t.Manager)
                .HasMaxLength(1);

            this.Property(t => t.Reorder)
                .HasMaxLength(1);

            this.Property(t => t.EliminateFromGratuity)
                .HasMaxLength(1);

            this.Property(t => t.EliminateFromServiceCharge)
                .HasMaxLength(1);

            this.Property(t => t.EliminateFromServiceCharge2)
                .HasMaxLength(1);

            this.Property(t => t.CannotCopyTo)
                .HasMaxLength(1);

            this.Property(t => t.Exclusive)
                .HasMaxLength(1);

            this.Property(t => t.RepeatFromQuantity)
                .HasMaxLength(1);

            // Customers has no length or other setting here, so its column follows conventions
            // like the other bare properties.
            this.Property(t => t.Customers);

            this.Property(t => t.StartDate);

            this.Property(t => t.EndDate);

            this.Property(t => t.MustRepeat)
                .HasMaxLength(1);

            this.Property(t => t.BitMapNumber);

            this.Property(t => t.CouponHighestFree)
                .HasMaxLength(1);

            this.Property(t => t.MustDecreasePrice)
                .HasMaxLength(1);

            this.Property(t => t.MustAskSeatNumber)
                .HasMaxLength(1);

            this.Property(t => t.Price10IsPriceTableNumber)
                .HasMaxLength(1);

            this.Property(t => t.ModifyMays)
                .HasMaxLength(1);

            this.Property(t => t.CheckFileOnly)
                .HasMaxLength(1);

            this.Property(t => t.PrintScaleLabel)
                .HasMaxLength(1);

            this.Property(t => t.CoversFromAmount)
                .HasMaxLength(1);

            this.Property(t => t.Cell5Cell4CanBeSet)
                .HasMaxLength(1);

            this.Property(t => t.Cell4IsAnOptionSet)
                .HasMaxLength(1);

            // OptionRouting is the last property given a setting pass; it has none beyond
            // conventions.
            this.Property(t => t.OptionRouting);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.Cell", "dbo");
            // Each column name equals its property name, which EF would pick by convention anyway.
            // Writing it out pins the column, so renaming a C# property keeps it bound to the same
            // column as long as the string here is left unchanged.
            this.Property(t => t.DeploymentCellId).HasColumnName("DeploymentCellId");
            this.Property(t => t.ButtonId).HasColumnName("ButtonId");
            this.Property(t => t.CellNumber).HasColumnName("CellNumber");
            this.Property(t => t.CellName).HasColumnName("CellName");
            this.Property(t => t.InventoryNumber).HasColumnName("InventoryNumber");
            this.Property(t => t.MajorCategory).HasColumnName("MajorCategory");
            this.Property(t => t.MinorCategory).HasColumnName("MinorCategory");
            this.Property(t => t.CellType).HasColumnName("CellType");
            this.Property(t => t.CellSize).HasColumnName("CellSize");
            this.Property(t => t.CellColor).HasColumnName("CellColor");
            this.Property(t => t.PrepCategory).HasColumnName("PrepCategory");
            this.Property(t => t.PrepSequence).HasColumnName("PrepSequence");
            this.Property(t => t.Quantity).HasColumnName("Quantity");
            this.Property(t => t.SpecialTaxes).HasColumnName("SpecialTaxes");
            this.Property(t => t.CompDiscount).HasColumnName("CompDiscount");
            this.Property(t => t.PreOption).HasColumnName("PreOption");
            this.Property(t => t.ExcludeFromCheck).HasColumnName("ExcludeFromCheck");
            this.Property(t => t.Coupon).HasColumnName("Coupon");
            this.Property(t => t.ExcludeFromCouponValue).HasColumnName("ExcludeFromCouponValue");
            this.Property(t => t.Modify).HasColumnName("Modify");
            this.Property(t => t.HandHeldData).HasColumnName("HandHeldData");
            this.Property(t => t.MainItem).HasColumnName("MainItem");
            this.Property(t => t.Manager).HasColumnName("Manager");
            this.Property(t => t.Reorder).HasColumnName("Reorder");
            this.Property(t => t.EliminateFromGratuity).HasColumnName("EliminateFromGratuity");
            this.Property(t => t.EliminateFromServiceCharge).HasColumnName("EliminateFromServiceCharge");
            this.Property(t => t.EliminateFromServiceCharge2).HasColumnName("EliminateFromServiceCharge2");
            this.Property(t => t.CannotCopyTo).HasColumnName("CannotCopyTo");
            this.Property(t => t.Exclusive).HasColumnName("Exclusive");
            this.Property(t => t.RepeatFromQuantity).HasColumnName("RepeatFromQuantity");
            this.Property(t => t.Customers).HasColumnName("Customers");
            this.Property(t => t.StartDate).HasColumnName("StartDate");
            this.Property(t => t.EndDate).HasColumnName("EndDate");
            this.Property(t => t.MustRepeat).HasColumnName("MustRepeat");
            this.Property(t => t.BitMapNumber).HasColumnName("BitMapNumber");
            this.Property(t => t.CouponHighestFree).HasColumnName("CouponHighestFree");
            this.Property(t => t.MustDecreasePrice).HasColumnName("MustDecreasePrice");
            this.Property(t => t.MustAskSeatNumber).HasColumnName("MustAskSeatNumber");
            this.Property(t => t.Price10IsPriceTableNumber).HasColumnName("Price10IsPriceTableNumber");
            this.Property(t => t.ModifyMays).HasColumnName("ModifyMays");
            this.Property(t => t.CheckFileOnly).HasColumnName("CheckFileOnly");
            this.Property(t => t.PrintScaleLabel).HasColumnName("PrintScaleLabel");
            this.Property(t => t.CoversFromAmount).HasColumnName("CoversFromAmount");
            this.Property(t => t.Cell5Cell4CanBeSet).HasColumnName("Cell5Cell4CanBeSet");
            this.Property(t => t.Cell4IsAnOptionSet).HasColumnName("Cell4IsAnOptionSet");
            // The property list above and the column list here cover the same properties in the
            // same order, so a new property needs an entry in both places to get a pinned name.
            this.Property(t => t.OptionRouting).HasColumnName("OptionRouting");

            // Relationships
            this.HasMany(t => t.ECM_Deployment_History_CouponGroup)
                .WithMany(t => t.ECM_Deployment_History_Cell)
                .Map(m =>
                    {
                        // The join table has only the two key columns, one row per linked pair.
                        // Adding a coupon group to a cell's collection inserts a row on save, and
                        // removing it deletes that row.
                        m.ToTable("ECM.Deployment.History.Cell.CouponGroups", "dbo");
                        // MapLeftKey names the column for the entity this class configures, the
                        // cell, and MapRightKey the column for the other side. Swapping them would
                        // bind cell keys to the coupon-group column.
                        m.MapLeftKey("DeploymentCellId");
                        m.MapRightKey("DeploymentCouponGroupId");
                    });

            // The inverse collection on the option group is also named
            // ECM_Deployment_History_Cell, and EF treats both navigations as one relationship
            // backed by the join table below.
            this.HasMany(t => t.ECM_Deployment_History_OptionGroup)
                .WithMany(t => t.ECM_Deployment_History_Cell)
                .Map(m =>
                    {
                        m.ToTable("ECM.Deployment.History.Cell.OptionGroups", "dbo");
                        m.MapLeftKey("DeploymentCellId");
                        m.MapRightKey("DeploymentOptionGroupId");
                    });

            this.HasMany(t => t.ECM_Deployment_History_OrderScreen)
                .WithMany(t => t.ECM_Deployment_History_Cell)
                .Map(m =>
                    {
                        // This join table's name puts the order screen first, but the left key is
                        // still the cell's, since left always refers to the entity this class
                        // configures.
                        m.ToTable("ECM.Deployment.History.OrderScreen.Cells", "dbo");
                        m.MapLeftKey("DeploymentCellId");
                        m.MapRightKey("DeploymentOrderScreenId");
                    });

        }
    }
}
