namespace CALVITRA.Deployment.DataContracts
{
    using System;
    using System.Runtime.Serialization;


    /// <summary>
    /// One tax rate as deployed; the rate is nullable, so a missing rate differs from a rate of 0.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ECMDeploymentHistoryTaxRate
    {
        [DataMember]
        public Guid DeploymentTaxRateId { get; set; }

        [DataMember]
        public Guid TaxRateId { get; set; }

        [DataMember]
        public Guid? TaxRateTierId { get; set; }

        [DataMember]
        public Int32? TaxRateNumber { get; set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public Decimal? Rate { get; set; }

    }
}
