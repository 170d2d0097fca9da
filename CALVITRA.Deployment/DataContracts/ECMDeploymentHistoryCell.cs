using System;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace CALVITRA.Deployment.DataContracts
{
  /// <summary>
  /// The purpose of this data contract is to manage 
  /// the ECMDeploymentHistoryCell data container
  /// </summary>
  [Serializable]
  [DataContract]
  public class ECMDeploymentHistoryCell
  {
    /// <summary>
    /// Serialized names follow the same rule as the deployment record: DataMember property names
    /// for the DataContractSerializer and field names for binary serialization. Without an explicit
    /// Order, the DataContractSerializer writes members alphabetically by name rather than in the
    /// order declared here.
    /// </summary>
    Guid fDeploymentCellId;
    /// <summary>
    /// ButtonId refers to a button recorded elsewhere. DeploymentCellId is this cell's own key, and
    /// it is the value each option-group and coupon-group link repeats in its own DeploymentCellId.
    /// </summary>
    Guid fButtonId;
    /// <summary>
    /// The numeric attributes are nullable so that "not set" stays distinct from zero. Readers must
    /// check HasValue or choose their own fallback with GetValueOrDefault, because null and 0 are
    /// different values here.
    /// </summary>
    int? fCellNumber;
    string fCellName;
    int? fInventoryNumber;
    int? fMajorCategory;
    int? fMinorCategory;
    int? fCellType;
    int? fCellSize;
    int? fCellColor;
    int? fPrepCategory;
    int? fPrepSequence;
    int? fQuantity;
    /// <summary>
    /// The flags from here on are strings, not bool. This class enforces no allowed values, so
    /// whatever text the sender supplies passes through unchanged, and any of them may be null.
    /// </summary>
    string fSpecialTaxes;
    string fCompDiscount;
    string fPreOption;
    string fExcludeFromCheck;
    string fCoupon;
    string fExcludeFromCouponValue;
    string fModify;
    string fHandHeldData;
    string fMainItem;
    string fManager;
    string fReorder;
    string fEliminateFromGratuity;
    string fEliminateFromServiceCharge;
    /// <summary>
    /// EliminateFromServiceCharge and EliminateFromServiceCharge2 are independent members with
    /// separate wire names, and setting one never sets the other.
    /// </summary>
    string fEliminateFromServiceCharge2;
    string fCannotCopyTo;
    string fExclusive;
    string fRepeatFromQuantity;
    /// <summary>
    /// Customers is a nullable int like the numeric attributes above, unlike the string flags
    /// around it, so a missing value arrives as null rather than as text.
    /// </summary>
    int? fCustomers;
    /// <summary>
    /// StartDate and EndDate are not nullable, so a cell with no range set carries
    /// DateTime.MinValue in both. Nothing here checks that StartDate comes before EndDate. A reader
    /// that treats EndDate as a cut-off must handle MinValue first, or every unset cell will look
    /// already ended.
    /// </summary>
    DateTime fStartDate;
    DateTime fEndDate;
    string fMustRepeat;
    int? fBitMapNumber;
    string fCouponHighestFree;
    string fMustDecreasePrice;
    string fMustAskSeatNumber;
    string fPrice10IsPriceTableNumber;
    string fModifyMays;
    string fCheckFileOnly;
    string fPrintScaleLabel;
    string fCoversFromAmount;
    /// <summary>
    /// Cell5Cell4CanBeSet and Cell4IsAnOptionSet are separate string flags. Nothing in this class
    /// makes one depend on the other or keeps them consistent.
    /// </summary>
    string fCell5Cell4CanBeSet;
    string fCell4IsAnOptionSet;
    /// <summary>
    /// OptionRouting is a nullable int, so the absence of a routing value is null, not zero.
    /// </summary>
    int? fOptionRouting;
    /// <summary>
    /// Both group lists stay null until assigned, including after deserializing a message that
    /// omits them. Each entry carries its own DeploymentCellId, and nothing in this class keeps
    /// that id equal to this cell's DeploymentCellId.
    /// </summary>
    List<ECMDeploymentHistoryCellOptionGroups> fECMDeploymentHistoryCellOptionGroups;
    List<ECMDeploymentHistoryCellCouponGroups> fECMDeploymentHistoryCellCouponGroups;

    /// <summary>
    /// DeploymentCellId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site DeploymentCellId member value
    /// </summary>
    [DataMember]
    public Guid DeploymentCellId
    {
      // An unset DeploymentCellId is Guid.Empty. Links matched on this id would then pair every
      // unset cell with every unset link.
      get { return fDeploymentCellId; }
      set { fDeploymentCellId = value; }
    }

    /// <summary>
    /// ButtonId
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site ButtonId member value
    /// </summary>
    [DataMember]
    public Guid ButtonId
    {
      get { return fButtonId; }
      set { fButtonId = value; }
    }

    /// <summary>
    /// CellNumber
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CellNumber member value
    /// </summary>
    [DataMember]
    public int? CellNumber
    {
      get { return fCellNumber; }
      set { fCellNumber = value; }
    }

    /// <summary>
    /// CellName
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CellName member value
    /// </summary>
    [DataMember]
    public string CellName
    {
      get { return fCellName; }
      set { fCellName = value; }
    }

    /// <summary>
    /// InventoryNumber
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site InventoryNumber member value
    /// </summary>
    [DataMember]
    public int? InventoryNumber
    {
      get { return fInventoryNumber; }
      set { fInventoryNumber = value; }
    }

    /// <summary>
    /// MajorCategory
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site MajorCategory member value
    /// </summary>
    [DataMember]
    public int? MajorCategory
    {
      get { return fMajorCategory; }
      set { fMajorCategory = value; }
    }

    /// <summary>
    /// MinorCategory
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site MinorCategory member value
    /// </summary>
    [DataMember]
    public int? MinorCategory
    {
      get { return fMinorCategory; }
      set { fMinorCategory = value; }
    }

    /// <summary>
    /// CellType
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CellType member value
    /// </summary>
    [DataMember]
    public int? CellType
    {
      get { return fCellType; }
      set { fCellType = value; }
    }

    /// <summary>
    /// CellSize
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CellSize member value
    /// </summary>
    [DataMember]
    public int? CellSize
    {
      get { return fCellSize; }
      set { fCellSize = value; }
    }

    /// <summary>
    /// CellColor
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CellColor member value
    /// </summary>
    [DataMember]
    public int? CellColor
    {
      get { return fCellColor; }
      set { fCellColor = value; }
    }

    /// <summary>
    /// PrepCategory
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site PrepCategory member value
    /// </summary>
    [DataMember]
    public int? PrepCategory
    {
      get { return fPrepCategory; }
      set { fPrepCategory = value; }
    }

    /// <summary>
    /// PrepSequence
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site PrepSequence member value
    /// </summary>
    [DataMember]
    public int? PrepSequence
    {
      get { return fPrepSequence; }
      set { fPrepSequence = value; }
    }

    /// <summary>
    /// Quantity
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Quantity member value
    /// </summary>
    [DataMember]
    public int? Quantity
    {
      get { return fQuantity; }
      set { fQuantity = value; }
    }

    /// <summary>
    /// SpecialTaxes
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site SpecialTaxes member value
    /// </summary>
    [DataMember]
    public string SpecialTaxes
    {
      get { return fSpecialTaxes; }
      set { fSpecialTaxes = value; }
    }

    /// <summary>
    /// CompDiscount
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CompDiscount member value
    /// </summary>
    [DataMember]
    public string CompDiscount
    {
      get { return fCompDiscount; }
      set { fCompDiscount = value; }
    }

    /// <summary>
    /// PreOption
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site PreOption member value
    /// </summary>
    [DataMember]
    public string PreOption
    {
      get { return fPreOption; }
      set { fPreOption = value; }
    }

    /// <summary>
    /// ExcludeFromCheck
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site ExcludeFromCheck member value
    /// </summary>
    [DataMember]
    public string ExcludeFromCheck
    {
      get { return fExcludeFromCheck; }
      set { fExcludeFromCheck = value; }
    }

    /// <summary>
    /// Coupon
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Coupon member value
    /// </summary>
    [DataMember]
    public string Coupon
    {
      get { return fCoupon; }
      set { fCoupon = value; }
    }

    /// <summary>
    /// ExcludeFromCouponValue
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site ExcludeFromCouponValue member value
    /// </summary>
    [DataMember]
    public string ExcludeFromCouponValue
    {
      get { return fExcludeFromCouponValue; }
      set { fExcludeFromCouponValue = value; }
    }

    /// <summary>
    /// Modify
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Modify member value
    /// </summary>
    [DataMember]
    public string Modify
    {
      get { return fModify; }
      set { fModify = value; }
    }

    /// <summary>
    /// HandHeldData
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site HandHeldData member value
    /// </summary>
    [DataMember]
    public string HandHeldData
    {
      get { return fHandHeldData; }
      set { fHandHeldData = value; }
    }

    /// <summary>
    /// MainItem
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site MainItem member value
    /// </summary>
    [DataMember]
    public string MainItem
    {
      get { return fMainItem; }
      set { fMainItem = value; }
    }

    /// <summary>
    /// Manager
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Manager member value
    /// </summary>
    [DataMember]
    public string Manager
    {
      get { return fManager; }
      set { fManager = value; }
    }

    /// <summary>
    /// Reorder
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Reorder member value
    /// </summary>
    [DataMember]
    public string Reorder
    {
      get { return fReorder; }
      set { fReorder = value; }
    }

    /// <summary>
    /// EliminateFromGratuity
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site EliminateFromGratuity member value
    /// </summary>
    [DataMember]
    public string EliminateFromGratuity
    {
      get { return fEliminateFromGratuity; }
      set { fEliminateFromGratuity = value; }
    }

    /// <summary>
    /// EliminateFromServiceCharge
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site EliminateFromServiceCharge member value
    /// </summary>
    [DataMember]
    public string EliminateFromServiceCharge
    {
      get { return fEliminateFromServiceCharge; }
      set { fEliminateFromServiceCharge = value; }
    }

    /// <summary>
    /// EliminateFromServiceCharge2
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site EliminateFromServiceCharge2 member value
    /// </summary>
    [DataMember]
    public string EliminateFromServiceCharge2
    {
      get { return fEliminateFromServiceCharge2; }
      set { fEliminateFromServiceCharge2 = value; }
    }

    /// <summary>
    /// CannotCopyTo
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CannotCopyTo member value
    /// </summary>
    [DataMember]
    public string CannotCopyTo
    {
      get { return fCannotCopyTo; }
      set { fCannotCopyTo = value; }
    }

    /// <summary>
    /// Exclusive
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Exclusive member value
    /// </summary>
    [DataMember]
    public string Exclusive
    {
      get { return fExclusive; }
      set { fExclusive = value; }
    }

    /// <summary>
    /// RepeatFromQuantity
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site RepeatFromQuantity member value
    /// </summary>
    [DataMember]
    public string RepeatFromQuantity
    {
      get { return fRepeatFromQuantity; }
      set { fRepeatFromQuantity = value; }
    }

    /// <summary>
    /// Customers
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Customers member value
    /// </summary>
    [DataMember]
    public int? Customers
    {
      get { return fCustomers; }
      set { fCustomers = value; }
    }

    /// <summary>
    /// StartDate
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site StartDate member value
    /// </summary>
    [DataMember]
    public DateTime StartDate
    {
      get { return fStartDate; }
      set { fStartDate = value; }
    }

    /// <summary>
    /// EndDate
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site EndDate member value
    /// </summary>
    [DataMember]
    public DateTime EndDate
    {
      get { return fEndDate; }
      set { fEndDate = value; }
    }

    /// <summary>
    /// MustRepeat
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site MustRepeat member value
    /// </summary>
    [DataMember]
    public string MustRepeat
    {
      get { return fMustRepeat; }
      set { fMustRepeat = value; }
    }

    /// <summary>
    /// BitMapNumber
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site BitMapNumber member value
    /// </summary>
    [DataMember]
    public int? BitMapNumber
    {
      get { return fBitMapNumber; }
      set { fBitMapNumber = value; }
    }

    /// <summary>
    /// CouponHighestFree
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CouponHighestFree member value
    /// </summary>
    [DataMember]
    public string CouponHighestFree
    {
      get { return fCouponHighestFree; }
      set { fCouponHighestFree = value; }
    }

    /// <summary>
    /// MustDecreasePrice
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site MustDecreasePrice member value
    /// </summary>
    [DataMember]
    public string MustDecreasePrice
    {
      get { return fMustDecreasePrice; }
      set { fMustDecreasePrice = value; }
    }

    /// <summary>
    /// MustAskSeatNumber
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site MustAskSeatNumber member value
    /// </summary>
    [DataMember]
    public string MustAskSeatNumber
    {
      get { return fMustAskSeatNumber; }
      set { fMustAskSeatNumber = value; }
    }

    /// <summary>
    /// Price10IsPriceTableNumber
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Price10IsPriceTableNumber member value
    /// </summary>
    [DataMember]
    public string Price10IsPriceTableNumber
    {
      get { return fPrice10IsPriceTableNumber; }
      set { fPrice10IsPriceTableNumber = value; }
    }

    /// <summary>
    /// ModifyMays
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site ModifyMays member value
    /// </summary>
    [DataMember]
    public string ModifyMays
    {
      get { return fModifyMays; }
      set { fModifyMays = value; }
    }

    /// <summary>
    /// CheckFileOnly
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CheckFileOnly member value
    /// </summary>
    [DataMember]
    public string CheckFileOnly
    {
      get { return fCheckFileOnly; }
      set { fCheckFileOnly = value; }
    }

    /// <summary>
    /// PrintScaleLabel
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site PrintScaleLabel member value
    /// </summary>
    [DataMember]
    public string PrintScaleLabel
    {
      get { return fPrintScaleLabel; }
      set { fPrintScaleLabel = value; }
    }

    /// <summary>
    /// CoversFromAmount
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site CoversFromAmount member value
    /// </summary>
    [DataMember]
    public string CoversFromAmount
    {
      get { return fCoversFromAmount; }
      set { fCoversFromAmount = value; }
    }

    /// <summary>
    /// Cell5Cell4CanBeSet
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Cell5Cell4CanBeSet member value
    /// </summary>
    [DataMember]
    public string Cell5Cell4CanBeSet
    {
      get { return fCell5Cell4CanBeSet; }
      set { fCell5Cell4CanBeSet = value; }
    }

    /// <summary>
    /// Cell4IsAnOptionSet
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site Cell4IsAnOptionSet member value
    /// </summary>
    [DataMember]
    public string Cell4IsAnOptionSet
    {
      get { return fCell4IsAnOptionSet; }
      set { fCell4IsAnOptionSet = value; }
    }

    /// <summary>
    /// OptionRouting
    /// 
    /// The purpose of this data member is to set/get the 
    /// ECMDeploymentHistoryCell data container Site OptionRouting member value
    /// </summary>
    [DataMember]
    public int? OptionRouting
    {
      get { return fOptionRouting; }
      set { fOptionRouting = value; }
    }

    /// <summary>
    /// ECMDeploymentHistoryCellOptionGroups
    /// 
    /// The purpose of this data member is to provide a list of
    /// ECMDeploymentHistoryCellOptionGroups which is part of a
    /// ECMDeploymentHistoryCell container
    /// </summary>
    [DataMember]
    public List<ECMDeploymentHistoryCellOptionGroups> ECMDeploymentHistoryCellOptionGroups
    {
      // The getter returns the stored list itself rather than a copy, so callers that modify it
      // change this cell.
      get { return fECMDeploymentHistoryCellOptionGroups; }
      set { fECMDeploymentHistoryCellOptionGroups = value; }
    }

    /// <summary>
    /// ECMDeploymentHistoryCellCouponGroups
    /// 
    /// The purpose of this data member is to provide a list of
    /// ECMDeploymentHistoryCellCouponGroups which is part of a
    /// ECMDeploymentHistoryCell container
    /// </summary>
    [DataMember]
    public List<ECMDeploymentHistoryCellCouponGroups> ECMDeploymentHistoryCellCouponGroups
    {
      get { return fECMDeploymentHistoryCellCouponGroups; }
      set { fECMDeploymentHistoryCellCouponGroups = value; }
    }
  }
}
