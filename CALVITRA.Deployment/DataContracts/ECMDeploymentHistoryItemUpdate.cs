/*
 * Carries one item's price changes in deployment history as a data contract: two Guid keys, an
 * optional item number and ten optional price slots.
 */
namespace CALVITRA.Deployment.DataContracts
{
    using System;
    using System.Runtime.Serialization;


    [Serializable]
    [DataContract]
    public class ECMDeploymentHistoryItemUpdate
    {
        /// <summary>
        /// No Name is set, so the contract names are the property names. Members are sorted by
        /// ordinal name, so in serialized order Price10 lands between Price1 and Price2.
        /// </summary>
        [DataMember]
        public Guid DeploymentItemUpdateId { get; set; }

        [DataMember]
        public Guid ItemId { get; set; }

        [DataMember]
        public Int32? ItemNumber { get; set; }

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
