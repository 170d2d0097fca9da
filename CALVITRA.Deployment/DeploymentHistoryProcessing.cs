using System;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using System.Threading;
using log4net;
using CALVITRA.Deployment.DataContracts;

namespace CALVITRA.Deployment
{
	/// <summary>
	/// Saves one cached deployment record on a background worker. When every site of a deployment
	/// has been saved, it runs change tracking for the deployment once, then the maintenance.
	/// </summary>
	public class DeploymentHistoryProcessing
	{
		private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private static int _scheduledTaskCount = 0;

		/// <summary>
		/// How many records may be in processing at once. A missing, unparsable or too small
		/// setting gives 1.
		/// </summary>
		public static int MaxThreadsAllowed
		{
			get
			{
				int maxThreads;
				Int32.TryParse(ConfigurationManager.AppSettings["MaxThreadsAllowed"], out maxThreads);
				return maxThreads < 1 ? 1 : maxThreads;
			}
		}

		public static int GetCurrentScheduledTaskCount()
		{
			return _scheduledTaskCount;
		}

		/// <summary>
		/// Returns at once; the record counts as in processing until its worker ends.
		/// </summary>
		public void ProcessDeploymentHistory(ECMDeploymentHistory deploymentHistory)
		{
			Interlocked.Increment(ref _scheduledTaskCount);
			var worker = new BackgroundWorker();
			worker.DoWork += DoWork;
			worker.RunWorkerAsync(deploymentHistory);
		}

		private void DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				var deploymentHistory = (ECMDeploymentHistory)e.Argument;
				DeploymentState state;
				using (var history = new History())
				{
					state = Common._DeploymentSession.GetOrAdd(deploymentHistory.DeploymentId, id => new DeploymentState
					{
						DeploymentId = id,
						DeploymentDate = deploymentHistory.DeploymentDate,
						DeploymentType = deploymentHistory.DeploymentType,
						TotalSitesDeployed = deploymentHistory.TotalSitesDeployed,
						SiteDeploymentNumberOfTotalStart = history._DeploymentHistoryRepository.GetSiteDeploymentNumberOfTotal(id)
					});

					e.Result = deploymentHistory;
					history.ProcessHistory(e);
				}

				bool deploymentComplete;
				DeploymentState removed;
				lock (state)
				{
					state.SiteDeploymentNumberOfTotal++;
					deploymentComplete = state.SiteDeploymentNumberOfTotalStart + state.SiteDeploymentNumberOfTotal >= state.TotalSitesDeployed
						&& Common._DeploymentSession.TryRemove(state.DeploymentId, out removed);
				}

				if (deploymentComplete)
				{
					using (var changeTracking = new ChangeTracking())
					{
						changeTracking.ProcessChangeTrackingData((Guid)e.Result);
					}
					using (var maintenance = new DeploymentHistoryMaintenance())
					{
						maintenance.Maintenance(e);
					}
				}
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
			finally
			{
				Interlocked.Decrement(ref _scheduledTaskCount);
			}
		}
	}
}
