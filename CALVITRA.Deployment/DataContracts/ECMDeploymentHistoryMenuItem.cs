/*
 * Holds a full snapshot of one menu item as recorded in deployment history: keys, descriptions,
 * category and tax settings, cost, fifteen discount flags, an optional date window and ten price
 * slots. Every property is a data contract member. Most values are nullable or strings, so an
 * absent value travels as null rather than as a default.
 */
namespace CALVITRA.Deployment.DataContracts
{
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// Members set no Order, and all but ReportSequence (sent as ReportSeq) set no Name, so property
    /// names are the contract names and the serializer orders them alphabetically. Renaming a
    /// property means older stored history no longer fills it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ECMDeploymentHistoryMenuItem
    {
        /// <summary>
        /// The two Guid keys are the only non-nullable members; every other member can carry null.
        /// </summary>
        [DataMember]
        public Guid DeploymentMenuItemId { get; set; }

        [DataMember]
        public Guid ItemId { get; set; }

        [DataMember]
        public Int32? ItemNumber { get; set; }

        [DataMember]
        public String Description { get; set; }


        [DataMember]
        public String ExtendedDescription { get; set; }

        /// <summary>
        /// Any reader must expect the element name ReportSeq. The ordinal sort places it after
        /// Price9 and before StartDate.
        /// </summary>
        [DataMember(Name = "ReportSeq")]
        public Int32? ReportSequence { get; set; }

        [DataMember]
        public Int32? AlternateItemNumber { get; set; }

        [DataMember]
        public Int32? MasterItem { get; set; }

        [DataMember]
        public Int32? MajorCategory { get; set; }

        [DataMember]
        public Int32? MinorCategory { get; set; }

        /// <summary>
        /// Tax and discount flags are strings, not booleans, so whatever text the sender sets is
        /// carried as it is, and null means no value was sent.
        /// </summary>
        [DataMember]
        public String TaxFlag1 { get; set; }

        [DataMember]
        public String TaxFlag2 { get; set; }

        [DataMember]
        public String TaxFlag3 { get; set; }

        [DataMember]
        public String TaxFlag4 { get; set; }

        [DataMember]
        public String Barcode { get; set; }

        [DataMember]
        public Int32? PrepMins { get; set; }

        [DataMember]
        public String CostFromRecipe { get; set; }

        [DataMember]
        public Decimal? Cost { get; set; }

        [DataMember]
        public Decimal? Covers { get; set; }

        [DataMember]
        public Int32? Points { get; set; }

        [DataMember]
        public String DiscountFlag1 { get; set; }

        [DataMember]
        public String DiscountFlag2 { get; set; }

        [DataMember]
        public String DiscountFlag3 { get; set; }

        [DataMember]
        public String DiscountFlag4 { get; set; }

        [DataMember]
        public String DiscountFlag5 { get; set; }

        [DataMember]
        public String DiscountFlag6 { get; set; }

        [DataMember]
        public String DiscountFlag7 { get; set; }

        [DataMember]
        public String DiscountFlag8 { get; set; }

        [DataMember]
        public String DiscountFlag9 { get; set; }

        /// <summary>
        /// In serialized order DiscountFlag10 to DiscountFlag15 fall between DiscountFlag1 and
        /// DiscountFlag2, since names compare character by character.
        /// </summary>
        [DataMember]
        public String DiscountFlag10 { get; set; }

        [DataMember]
        public String DiscountFlag11 { get; set; }

        [DataMember]
        public String DiscountFlag12 { get; set; }

        [DataMember]
        public String DiscountFlag13 { get; set; }

        [DataMember]
        public String DiscountFlag14 { get; set; }

        [DataMember]
        public String DiscountFlag15 { get; set; }

        /// <summary>
        /// The serializer writes a DateTime together with its Kind, so Utc and Local values keep
        /// that marking in the stored history.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }

        [DataMember]
        public DateTime? EndDate { get; set; }


        /// <summary>
        /// Price1 to Price10 share their names and types with the ten price slots of
        /// ECMDeploymentHistoryItemUpdate.
        /// </summary>
        [DataMember]
        public Decimal? Price1 { get; set; }

        [DataMember]
        public Decimal? Price2 { get; set; }

        [DataMember]
        public Decimal? Price3 { get; set; }

        [DataMember]
        public Decimal? Price4 { get; set; }

        [DataMember]
        public Decimal? Price5 { get; set; }

        [DataMember]
        public Decimal? Price6 { get; set; }

        [DataMember]
        public Decimal? Price7 { get; set; }

        [DataMember]
        public Decimal? Price8 { get; set; }

        [DataMember]
        public Decimal? Price9 { get; set; }

        [DataMember]
        public Decimal? Price10 { get; set; }

    }
}
