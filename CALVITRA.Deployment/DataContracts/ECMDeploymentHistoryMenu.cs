/*
 * Carries one menu's settings from a deployment history as a plain property bag with no behaviour
 * or validation. Both data-contract and serializable attributes are applied, so the object can
 * pass through a DataContractSerializer or runtime serialization.
 */
using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    /// <summary>
    /// With DataContract present, the data-contract serializer writes only members marked
    /// DataMember, so a new property needs that attribute or it is silently left out.
    /// </summary>
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistoryMenu
    {
        /// <summary>
        /// DeploymentMenuId is the value ECMDeploymentHistorySiteMenus repeats beside its nested
        /// menu. MenuId is a separate identifier.
        /// </summary>
        [DataMember]
        public Guid DeploymentMenuId { get; set; }
        [DataMember]
        public Guid MenuId { get; set; }
        /// <summary>
        /// Numeric settings are nullable, so a value never recorded stays null and is not confused
        /// with zero.
        /// </summary>
        [DataMember]
        public int? MenuNumber { get; set; }
        [DataMember]
        public string MenuTitle { get; set; }
        [DataMember]
        public int? TaxCode { get; set; }
        [DataMember]
        public int? CheckPrinter { get; set; }
        [DataMember]
        public int? FastOrderCostCenter { get; set; }
        [DataMember]
        public int? MiscTableCostCenter { get; set; }
        [DataMember]
        public int? NumberOfCheckCopies { get; set; }
        [DataMember]
        public int? AutoReprintCopies { get; set; }
        [DataMember]
        public int? AlternateMenu { get; set; }
        [DataMember]
        public int? ContinuationMenu { get; set; }
        [DataMember]
        public int? StationNumber { get; set; }
        /// <summary>
        /// String settings are stored exactly as given, since this class neither parses nor checks
        /// them. Producers and consumers must agree on their content.
        /// </summary>
        [DataMember]
        public string JumpToScreen1 { get; set; }
        [DataMember]
        public string NoModifyFunction { get; set; }
        [DataMember]
        public string TaxesThatApply { get; set; }
        [DataMember]
        public string PriceForShifts { get; set; }
        [DataMember]
        public string FastFoodOrderType { get; set; }
        [DataMember]
        public int? DefaultHHTSendOption { get; set; }
        [DataMember]
        public string SuperFastOrder { get; set; }
        [DataMember]
        public string MiscTablePrepHeld { get; set; }
        [DataMember]
        public string NoConditionalRouting { get; set; }
        [DataMember]
        public string NoForcedSeatSelection { get; set; }
        [DataMember]
        public string NoClubLookup { get; set; }
        [DataMember]
        public string HandHeldMenu { get; set; }
        [DataMember]
        public string NoAutoComboDetect { get; set; }
        [DataMember]
        public string NoCompareParty { get; set; }
        [DataMember]
        public string NoTent { get; set; }
        [DataMember]
        public string NoPointsOnCheck { get; set; }
        [DataMember]
        public string NoTipLine { get; set; }
        [DataMember]
        public string NoTipPoolContributions { get; set; }
        [DataMember]
        public string UseAltTipLabel { get; set; }
        [DataMember]
        public int? VDUBannerBackground { get; set; }
        [DataMember]
        public int? VDUBannerForeground { get; set; }
        [DataMember]
        public string CostCenterTaxCodes { get; set; }
        [DataMember]
        public string OrderScreen { get; set; }
        [DataMember]
        public int? RegularTableCostCenter { get; set; }
        [DataMember]
        public string SetRegularTableCostCenterFromMenu { get; set; }
        /// <summary>
        /// OrderScreen and OrderScreens are independent members, each serialized under its own
        /// name.
        /// </summary>
        [DataMember]
        public string OrderScreens { get; set; }
    }
}
