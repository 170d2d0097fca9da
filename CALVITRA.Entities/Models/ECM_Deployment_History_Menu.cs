/*
 * Holds one menu's settings as a plain data record: a Guid pair identifying the record and the
 * menu, a long run of nullable integer and string settings, and a collection linking it to site
 * menu records. It has no behaviour beyond starting that collection empty, so callers can add to
 * it right after construction.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
  public class ECM_Deployment_History_Menu
  {
    /// <summary>
    /// Starts the link collection as an empty list so code that reads or adds to it on a new
    /// instance does not meet null; the public setter can still replace it later, including with
    /// null.
    /// </summary>
    public ECM_Deployment_History_Menu()
    {
      ECM_Deployment_History_Site_Menus = new List<ECM_Deployment_History_Site_Menus>();
    }

    public Guid DeploymentMenuId { get; set; }
    public Guid MenuId { get; set; }
    /// <summary>
    /// The numeric settings here are nullable, so an unset value stays null rather than becoming
    /// zero, and readers must check HasValue before use.
    /// </summary>
    public int? MenuNumber { get; set; }
    public string MenuTitle { get; set; }
    public int? TaxCode { get; set; }
    public int? CheckPrinter { get; set; }
    public int? FastOrderCostCenter { get; set; }
    public int? MiscTableCostCenter { get; set; }
    public int? NumberOfCheckCopies { get; set; }
    public int? AutoReprintCopies { get; set; }
    public int? AlternateMenu { get; set; }
    public int? ContinuationMenu { get; set; }
    public int? StationNumber { get; set; }
    public string JumpToScreen1 { get; set; }
    public string NoModifyFunction { get; set; }
    public string TaxesThatApply { get; set; }
    public string PriceForShifts { get; set; }
    public string FastFoodOrderType { get; set; }
    public int? DefaultHHTSendOption { get; set; }
    public string SuperFastOrder { get; set; }
    public string MiscTablePrepHeld { get; set; }
    public string NoConditionalRouting { get; set; }
    public string NoForcedSeatSelection { get; set; }
    public string NoClubLookup { get; set; }
    public string HandHeldMenu { get; set; }
    public string NoAutoComboDetect { get; set; }
    public string NoCompareParty { get; set; }
    public string NoTent { get; set; }
    public string NoPointsOnCheck { get; set; }
    public string NoTipLine { get; set; }
    public string NoTipPoolContributions { get; set; }
    public string UseAltTipLabel { get; set; }
    public int? VDUBannerBackground { get; set; }
    public int? VDUBannerForeground { get; set; }
    public string CostCenterTaxCodes { get; set; }
    public string OrderScreen { get; set; }
    public int? RegularTableCostCenter { get; set; }
    public string SetRegularTableCostCenterFromMenu { get; set; }
    public string OrderScreens { get; set; }

    public virtual ICollection<ECM_Deployment_History_Site_Menus> ECM_Deployment_History_Site_Menus { get; set; }
  }
}
