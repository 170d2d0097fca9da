/*
 * Records one option group in deployment history, linked to a button modifier by ButtonModifierId.
 * Type and ScreenNumber are nullable, and Cells is an unparsed string.
 */
using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistoryOptionGroup
    {
        [DataMember]
        public Guid DeploymentOptionGroupId { get; set; }
        [DataMember]
        public Guid ButtonModifierId { get; set; }
        [DataMember]
        public int? Type { get; set; }
        [DataMember]
        public int? ScreenNumber { get; set; }
        [DataMember]
        public string Cells { get; set; }
    }
}
