/*
 * Configures how the ECM_Deployment_History_Menu entity maps onto the dbo table
 * ECM.Deployment.History.Menu, using the Entity Framework fluent API: its key, the length caps on
 * its string columns, and every column name. All of the work happens in the constructor. EF reads
 * it once, when the mapping is added to a model builder's configurations, so nothing here runs per
 * query. The property block and the column-name block both address the same property objects, so
 * calls in either block add to one configuration rather than replacing it.
 */
using System.Data.Entity.ModelConfiguration;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Models.Mapping
{
    /// <summary>
    /// One instance describes one entity type, and EF builds its model from it a single time, so an
    /// edit here changes the model and any schema or migration generated from it, not per-request
    /// behaviour.
    /// </summary>
    public class ECM_Deployment_History_MenuMap : EntityTypeConfiguration<ECM_Deployment_History_Menu>
    {
        /// <summary>
        /// The order of calls inside the constructor does not matter to EF: HasKey, Property and
        /// ToTable each record settings on the same configuration, and EF applies them together
        /// when the model is built.
        /// </summary>
        public ECM_Deployment_History_MenuMap()
        {
            // Primary Key
            this.HasKey(t => t.DeploymentMenuId);

            // Properties
            this.Property(t => t.DeploymentMenuId);

            // Properties that are listed without further calls, such as MenuId, get no settings
            // beyond what EF's conventions derive from their CLR types; the call only names them.
            this.Property(t => t.MenuId);

            this.Property(t => t.MenuNumber);

            // MenuTitle is capped at 50 characters: EF validation on SaveChanges rejects a longer
            // string, and any schema generated from this model gets a column of that width.
            this.Property(t => t.MenuTitle)
                .HasMaxLength(50);

            this.Property(t => t.TaxCode);

            this.Property(t => t.CheckPrinter);

            this.Property(t => t.FastOrderCostCenter);

            this.Property(t => t.MiscTableCostCenter);

            this.Property(t => t.NumberOfCheckCopies);

            this.Property(t => t.AutoReprintCopies);

            this.Property(t => t.AlternateMenu);

            this.Property(t => t.ContinuationMenu);

            this.Property(t => t.StationNumber);

            // This and many columns below are one character wide, so a two-character value such as
            // "YN" fails validation on save instead of being cut down to fit.
            this.Property(t => t.JumpToScreen1)
                .HasMaxLength(1);

            this.Property(t => t.NoModifyFunction)
                .HasMaxLength(1);

            // Fifty characters is the whole limit for TaxesThatApply however its contents are
            // arranged, so a 51-character value is refused on save.
            this.Property(t => t.TaxesThatApply)
                .HasMaxLength(50);

            this.Property(t => t.PriceForShifts)
                .HasMaxLength(50);

            this.Property(t => t.FastFoodOrderType)
                .HasMaxLength(1);

            // There is no length call here, unlike on the neighbouring one-character columns, so
            // this property keeps whatever its type and EF's conventions give it.
            this.Property(t => t.DefaultHHTSendOption);

            this.Property(t => t.SuperFastOrder)
                .HasMaxLength(1);

            this.Property(t => t.MiscTablePrepHeld)
                .HasMaxLength(1);

            this.Property(t => t.NoConditionalRouting)
                .HasMaxLength(1);

            this.Property(t => t.NoForcedSeatSelection)
                .HasMaxLength(1);

            this.Property(t => t.NoClubLookup)
                .HasMaxLength(1);

            this.Property(t => t.HandHeldMenu)
                .HasMaxLength(1);

            this.Property(t => t.NoAutoComboDetect)
                .HasMaxLength(1);

            this.Property(t => t.NoCompareParty)
                .HasMaxLength(1);

            this.Property(t => t.NoTent)
                .HasMaxLength(1);

            this.Property(t => t.NoPointsOnCheck)
                .HasMaxLength(1);

            this.Property(t => t.NoTipLine)
                .HasMaxLength(1);

            this.Property(t => t.NoTipPoolContributions)
                .HasMaxLength(1);

            this.Property(t => t.UseAltTipLabel)
                .HasMaxLength(1);

            this.Property(t => t.VDUBannerBackground);

            this.Property(t => t.VDUBannerForeground);

            this.Property(t => t.CostCenterTaxCodes)
                .HasMaxLength(50);

            // OrderScreen and OrderScreens are separate properties and columns, each with its own
            // 255-character cap; a setting on one does not carry over to the other.
            this.Property(t => t.OrderScreen)
                .HasMaxLength(255);

            this.Property(t => t.RegularTableCostCenter);

            // This is another one-character column, so only a single character fits when saving.
            this.Property(t => t.SetRegularTableCostCenterFromMenu)
                .HasMaxLength(1);

            this.Property(t => t.OrderScreens)
                .HasMaxLength(255);

            // Table & Column Mappings
            this.ToTable("ECM.Deployment.History.Menu", "dbo");
            // The ToTable call above keeps the dots as part of a single table name, and the schema
            // comes only from its second argument, so SQL reads it as
            // [dbo].[ECM.Deployment.History.Menu] rather than as nested parts. Each HasColumnName
            // then repeats the property's own name, which the convention would use anyway;
            // spelling it out keeps the column fixed if the property is renamed.
            this.Property(t => t.DeploymentMenuId).HasColumnName("DeploymentMenuId");
            this.Property(t => t.MenuId).HasColumnName("MenuId");
            this.Property(t => t.MenuNumber).HasColumnName("MenuNumber");
            this.Property(t => t.MenuTitle).HasColumnName("MenuTitle");
            this.Property(t => t.TaxCode).HasColumnName("TaxCode");
            this.Property(t => t.CheckPrinter).HasColumnName("CheckPrinter");
            this.Property(t => t.FastOrderCostCenter).HasColumnName("FastOrderCostCenter");
            this.Property(t => t.MiscTableCostCenter).HasColumnName("MiscTableCostCenter");
            this.Property(t => t.NumberOfCheckCopies).HasColumnName("NumberOfCheckCopies");
            this.Property(t => t.AutoReprintCopies).HasColumnName("AutoReprintCopies");
            this.Property(t => t.AlternateMenu).HasColumnName("AlternateMenu");
            this.Property(t => t.ContinuationMenu).HasColumnName("ContinuationMenu");
            this.Property(t => t.StationNumber).HasColumnName("StationNumber");
            this.Property(t => t.JumpToScreen1).HasColumnName("JumpToScreen1");
            this.Property(t => t.NoModifyFunction).HasColumnName("NoModifyFunction");
            this.Property(t => t.TaxesThatApply).HasColumnName("TaxesThatApply");
            this.Property(t => t.PriceForShifts).HasColumnName("PriceForShifts");
            this.Property(t => t.FastFoodOrderType).HasColumnName("FastFoodOrderType");
            this.Property(t => t.DefaultHHTSendOption).HasColumnName("DefaultHHTSendOption");
            this.Property(t => t.SuperFastOrder).HasColumnName("SuperFastOrder");
            this.Property(t => t.MiscTablePrepHeld).HasColumnName("MiscTablePrepHeld");
            this.Property(t => t.NoConditionalRouting).HasColumnName("NoConditionalRouting");
            this.Property(t => t.NoForcedSeatSelection).HasColumnName("NoForcedSeatSelection");
            this.Property(t => t.NoClubLookup).HasColumnName("NoClubLookup");
            this.Property(t => t.HandHeldMenu).HasColumnName("HandHeldMenu");
            this.Property(t => t.NoAutoComboDetect).HasColumnName("NoAutoComboDetect");
            this.Property(t => t.NoCompareParty).HasColumnName("NoCompareParty");
            this.Property(t => t.NoTent).HasColumnName("NoTent");
            this.Property(t => t.NoPointsOnCheck).HasColumnName("NoPointsOnCheck");
            this.Property(t => t.NoTipLine).HasColumnName("NoTipLine");
            this.Property(t => t.NoTipPoolContributions).HasColumnName("NoTipPoolContributions");
            this.Property(t => t.UseAltTipLabel).HasColumnName("UseAltTipLabel");
            this.Property(t => t.VDUBannerBackground).HasColumnName("VDUBannerBackground");
            this.Property(t => t.VDUBannerForeground).HasColumnName("VDUBannerForeground");
            this.Property(t => t.CostCenterTaxCodes).HasColumnName("CostCenterTaxCodes");
            this.Property(t => t.OrderScreen).HasColumnName("OrderScreen");
            this.Property(t => t.RegularTableCostCenter).HasColumnName("RegularTableCostCenter");
            this.Property(t => t.SetRegularTableCostCenterFromMenu).HasColumnName("SetRegularTableCostCenterFromMenu");
            // A property added to the entity without an entry here is still mapped, to a column
            // named by convention after the property.
            this.Property(t => t.OrderScreens).HasColumnName("OrderScreens");
        }
    }
}
