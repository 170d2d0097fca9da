/*
 * WCF contract with one one-way operation, so clients send a record without waiting for a reply.
 */
using CALVITRA.Deployment.DataContracts;
using System.ServiceModel;

namespace CALVITRA.Deployment.Service
{
    [ServiceContract()]
    public interface IDeploymentHistory
    {
        [OperationContract(IsOneWay = true)]
        void ProcessDeploymentHistory(ECMDeploymentHistory DeploymentHistoryData);
    }
}
