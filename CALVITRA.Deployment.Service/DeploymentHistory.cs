/*
 * Receives deployment history records through the one-way service operation and writes each one to
 * its own binary file in the engine's cache directory. ProcessDeploymentHistory logs the call,
 * queues the write on a background task and returns at once, so the caller does not wait for disk
 * I/O. SaveDeploymentHistoryDataToCache creates the directory when it is absent, names the file
 * after the site number plus a fresh GUID, and serializes the whole record into it.
 */
using log4net;
using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.Threading.Tasks;

namespace CALVITRA.Deployment.Service
{
    public class DeploymentHistory : IDeploymentHistory
    {
        public void ProcessDeploymentHistory(DataContracts.ECMDeploymentHistory deploymentHistoryData)
        {
            _logger.Debug("==>ProcessDeploymentHistory with Siteid:" + deploymentHistoryData.SiteNumber);

            try
            {
                Task.Factory.StartNew(() =>
                {
                    SaveDeploymentHistoryDataToCache(deploymentHistoryData);
                });
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

            _logger.Debug("<==ProcessDeploymentHistory with Siteid:" + deploymentHistoryData.SiteNumber);

        }

        private static object _lock = new object();

        private static ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private void SaveDeploymentHistoryDataToCache(DataContracts.ECMDeploymentHistory deploymentHistoryData)
        {
            try
            {
                _logger.DebugFormat("Saving deployment to cache. Id:{0} Num:{1} type:{2} user:{3}",
                    deploymentHistoryData.DeploymentId, deploymentHistoryData.SiteNumber,
                    deploymentHistoryData.DeploymentType, deploymentHistoryData.DeploymentUserName);

                string directoryName = ProcessDeploymentEngine.CacheDirectory;

                if (!Directory.Exists(directoryName)) { Directory.CreateDirectory(directoryName); }

                // The GUID keeps two records for the same site from overwriting each other; for
                // example, site 42 gives a name like cache\42-<guid>.bin.
                var fileName = string.Format(@"{0}\{1}-{2}.bin", directoryName, deploymentHistoryData.SiteNumber.ToString(), Guid.NewGuid().ToString());

                using (var stream = File.Open(fileName, FileMode.Create))
                {
                    var binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    binaryFormatter.Serialize(stream, deploymentHistoryData);
                }
            }
            catch (Exception ex)
            {
                // Nothing is rethrown, so a failed write loses that record apart from this log
                // entry.
                _logger.Error(ex);
            }
        }
    }
}
