using System;
using System.Configuration;
using System.ComponentModel;

namespace CALVITRA.Deployment
{
	public class DeploymentHistoryMaintenance : Common
	{		
		/// <summary>
		/// A missing or unparsable setting gives 0. The unit and what 0 means are decided by
		/// DeploymentHistoryMaintenanceList.
		/// </summary>
		private double DeployAllRetentionPeriod
		{
			get
			{
				double interval = 0;
				double.TryParse(ConfigurationManager.AppSettings["DeployAllRetentionPeriod"], out interval);
				return interval;
			}
		}

		private double DeployItemsAndPricesRetentionPeriod
		{
			get
			{
				double interval = 0;
				double.TryParse(ConfigurationManager.AppSettings["DeployItemsAndPricesRetentionPeriod"], out interval);
				return interval;
			}
		}

		private double UpdatePricesOnlyRetentionPeriod
		{
			get
			{
				double interval = 0;
				double.TryParse(ConfigurationManager.AppSettings["UpdatePricesOnlyRetentionPeriod"], out interval);
				return interval;
			}
		}

		private double TaxRatesRetentionPeriod
		{
			get
			{
				double interval = 0;
				double.TryParse(ConfigurationManager.AppSettings["TaxRatesRetentionPeriod"], out interval);
				return interval;
			}
		}

		/// <summary>
		/// Deletes every history that the repository reports as past its type's retention. e.Result
		/// gets e.Argument only on success, and after an error it keeps its previous value.
		/// </summary>
		public void Maintenance(DoWorkEventArgs e)
		{
			try
			{
				_logger.Info("Running Database Maintenance.");

				var deploymentHistoryMaintenanceList = _DeploymentHistoryRepository.DeploymentHistoryMaintenanceList(
					DeployAllRetentionPeriod,
					DeployItemsAndPricesRetentionPeriod,
					UpdatePricesOnlyRetentionPeriod,
					TaxRatesRetentionPeriod);

				if (deploymentHistoryMaintenanceList != null)
				{
					foreach (var eCMDeploymentHistory in deploymentHistoryMaintenanceList)
					{
						_DeploymentHistoryRepository.DeleteDeploymentHistory(eCMDeploymentHistory.DeploymentId);
					}
				}
				e.Result = e.Argument;
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
		}
	}
}
