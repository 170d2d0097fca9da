/*
 * Holds one deployed cell as plain data: identifiers, numeric settings, string flags and an
 * optional date range. It also holds three collections linking the cell to coupon groups, option
 * groups and order screens. CouponGroup keeps a matching collection of cells, so the link can be
 * walked from either side, but nothing here keeps the two sides in step.
 */
using System;
using System.Collections.Generic;

namespace CALVITRA.Entities.Models
{
    public class ECM_Deployment_History_Cell
    {
        /// <summary>
        /// Starts each collection as an empty List so a new cell can be added to or enumerated
        /// without a null check; the public setters can still replace them, even with null.
        /// </summary>
        public ECM_Deployment_History_Cell()
        {
            this.ECM_Deployment_History_CouponGroup = new List<ECM_Deployment_History_CouponGroup>();
            this.ECM_Deployment_History_OptionGroup = new List<ECM_Deployment_History_OptionGroup>();
            this.ECM_Deployment_History_OrderScreen = new List<ECM_Deployment_History_OrderScreen>();
        }
    
        /// <summary>
        /// This is a non-nullable Guid, so an instance that is never assigned one holds Guid.Empty,
        /// not null.
        /// </summary>
        public System.Guid DeploymentCellId { get; set; }
        public System.Guid ButtonId { get; set; }
        /// <summary>
        /// Nullable numbers keep null apart from zero: a cell with no CellNumber reads null, while
        /// 0 is a stored value.
        /// </summary>
        public Nullable<int> CellNumber { get; set; }
        public string CellName { get; set; }
        public Nullable<int> InventoryNumber { get; set; }
        public Nullable<int> MajorCategory { get; set; }
        public Nullable<int> MinorCategory { get; set; }
        public Nullable<int> CellType { get; set; }
        public Nullable<int> CellSize { get; set; }
        public Nullable<int> CellColor { get; set; }
        public Nullable<int> PrepCategory { get; set; }
        public Nullable<int> PrepSequence { get; set; }
        public Nullable<int> Quantity { get; set; }
        /// <summary>
        /// These settings are strings rather than bools; the class accepts any text, empty or null,
        /// so parsing them is left to callers.
        /// </summary>
        public string SpecialTaxes { get; set; }
        public string CompDiscount { get; set; }
        public string PreOption { get; set; }
        public string ExcludeFromCheck { get; set; }
        public string Coupon { get; set; }
        public string ExcludeFromCouponValue { get; set; }
        public string Modify { get; set; }
        public string HandHeldData { get; set; }
        public string MainItem { get; set; }
        public string Manager { get; set; }
        public string Reorder { get; set; }
        public string EliminateFromGratuity { get; set; }
        public string EliminateFromServiceCharge { get; set; }
        public string EliminateFromServiceCharge2 { get; set; }
        public string CannotCopyTo { get; set; }
        public string Exclusive { get; set; }
        public string RepeatFromQuantity { get; set; }
        public Nullable<int> Customers { get; set; }
        /// <summary>
        /// Both ends of the range are optional and are not compared here, so an EndDate before
        /// StartDate is accepted.
        /// </summary>
        public Nullable<System.DateTime> StartDate { get; set; }
        public Nullable<System.DateTime> EndDate { get; set; }
        public string MustRepeat { get; set; }
        public Nullable<int> BitMapNumber { get; set; }
        public string CouponHighestFree { get; set; }
        public string MustDecreasePrice { get; set; }
        public string MustAskSeatNumber { get; set; }
        public string Price10IsPriceTableNumber { get; set; }
        public string ModifyMays { get; set; }
        public string CheckFileOnly { get; set; }
        public string PrintScaleLabel { get; set; }
        public string CoversFromAmount { get; set; }
        public string Cell5Cell4CanBeSet { get; set; }
        public string Cell4IsAnOptionSet { get; set; }
        public Nullable<int> OptionRouting { get; set; }
    
        public virtual ICollection<ECM_Deployment_History_CouponGroup> ECM_Deployment_History_CouponGroup { get; set; }
        public virtual ICollection<ECM_Deployment_History_OptionGroup> ECM_Deployment_History_OptionGroup { get; set; }
        public virtual ICollection<ECM_Deployment_History_OrderScreen> ECM_Deployment_History_OrderScreen { get; set; }
    }
}
