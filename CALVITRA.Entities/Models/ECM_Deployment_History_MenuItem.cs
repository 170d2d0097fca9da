/*
 * Holds one menu item's data as a plain record: Guid keys for the record and the item, nullable
 * numbers and text fields, numbered flag and price slots, an optional date range, and a collection
 * of site menu item links. Nothing ties the fields together in code; only the constructor acts,
 * starting the link collection empty.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
  public class ECM_Deployment_History_MenuItem
  {
    /// <summary>
    /// Starts the link collection as an empty list, so a new instance can be added to at once
    /// without a null check.
    /// </summary>
    public ECM_Deployment_History_MenuItem()
    {
      ECM_Deployment_History_Site_MenuItems = new List<ECM_Deployment_History_Site_MenuItems>();
    }

    public Guid DeploymentMenuItemId { get; set; }
    public Guid ItemId { get; set; }
    public int? ItemNumber { get; set; }
    public string Description { get; set; }
    public string ExtendedDescription { get; set; }
    public int? ReportSequence { get; set; }
    public int? AlternateItemNumber { get; set; }
    public int? MasterItem { get; set; }
    public int? MajorCategory { get; set; }
    public int? MinorCategory { get; set; }
    public string TaxFlag1 { get; set; }
    public string TaxFlag2 { get; set; }
    public string TaxFlag3 { get; set; }
    public string TaxFlag4 { get; set; }
    public string Barcode { get; set; }
    public int? PrepMins { get; set; }
    public string CostFromRecipe { get; set; }
    /// <summary>
    /// The cost, cover and price values use nullable decimal, which keeps exact base-10 amounts and
    /// leaves null distinct from 0.
    /// </summary>
    public decimal? Cost { get; set; }
    public decimal? Covers { get; set; }
    public int? Points { get; set; }
    public string DiscountFlag1 { get; set; }
    public string DiscountFlag2 { get; set; }
    public string DiscountFlag3 { get; set; }
    public string DiscountFlag4 { get; set; }
    public string DiscountFlag5 { get; set; }
    public string DiscountFlag6 { get; set; }
    public string DiscountFlag7 { get; set; }
    public string DiscountFlag8 { get; set; }
    public string DiscountFlag9 { get; set; }
    public string DiscountFlag10 { get; set; }
    public string DiscountFlag11 { get; set; }
    public string DiscountFlag12 { get; set; }
    public string DiscountFlag13 { get; set; }
    public string DiscountFlag14 { get; set; }
    public string DiscountFlag15 { get; set; }
    /// <summary>
    /// Nothing here checks that StartDate comes before EndDate, and either date may be null on its
    /// own.
    /// </summary>
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public decimal? Price1 { get; set; }
    public decimal? Price2 { get; set; }
    public decimal? Price3 { get; set; }
    public decimal? Price4 { get; set; }
    public decimal? Price5 { get; set; }
    public decimal? Price6 { get; set; }
    public decimal? Price7 { get; set; }
    public decimal? Price8 { get; set; }
    public decimal? Price9 { get; set; }
    public decimal? Price10 { get; set; }

    public virtual ICollection<ECM_Deployment_History_Site_MenuItems> ECM_Deployment_History_Site_MenuItems { get; set; }
  }
}
