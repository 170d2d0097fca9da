/*
 * Links an order screen to one cell. DeploymentOrderScreenId matches the owning
 * ECMDeploymentHistoryOrderScreen, DeploymentCellId names the cell, and the cell is nested
 * alongside.
 */
using System;
using System.Runtime.Serialization;

namespace CALVITRA.Deployment.DataContracts
{
    [DataContract]
    [Serializable]
    public class ECMDeploymentHistoryOrderScreenCells
    {
        [DataMember]
        public Guid DeploymentOrderScreenId { get; set; }
        [DataMember]
        public Guid DeploymentCellId { get; set; }
        [DataMember]
        public ECMDeploymentHistoryCell ECMDeploymentHistoryCell { get; set; }
    }
}
