/*
 * Deletes the deployment-history records that the repository selects using four per-type retention
 * periods from app settings, and is meant to run as a BackgroundWorker DoWork step. The four
 * periods are parsed on every read and passed together to the repository query. Each record
 * returned is deleted by its DeploymentId, one after another. Any exception is logged and
 * swallowed, so the caller sees no failure other than an unchanged Result.
 */
using System;
using System.Configuration;
using System.ComponentModel;

namespace CALVITRA.Deployment
{
	public class DeploymentHistoryMaintenance : Common
	{		
		/// <summary>
		/// Like the three properties below, this is read from AppSettings on each access. An absent
		/// or non-numeric value makes TryParse write 0, so the repository then receives 0 for that
		/// deployment type.
		/// </summary>
		private double DeployAllRetentionPeriod
		{
			get
			{
				double retentionPeriod = 0;
				double.TryParse(ConfigurationManager.AppSettings["DeployAllRetentionPeriod"], out retentionPeriod);
				return retentionPeriod;
			}
		}

		private double DeployItemsAndPricesRetentionPeriod
		{
			get
			{
				double retentionPeriod = 0;
				double.TryParse(ConfigurationManager.AppSettings["DeployItemsAndPricesRetentionPeriod"], out retentionPeriod);
				return retentionPeriod;
			}
		}

		private double UpdatePricesOnlyRetentionPeriod
		{
			get
			{
				double retentionPeriod = 0;
				double.TryParse(ConfigurationManager.AppSettings["UpdatePricesOnlyRetentionPeriod"], out retentionPeriod);
				return retentionPeriod;
			}
		}

		private double TaxRatesRetentionPeriod
		{
			get
			{
				double retentionPeriod = 0;
				double.TryParse(ConfigurationManager.AppSettings["TaxRatesRetentionPeriod"], out retentionPeriod);
				return retentionPeriod;
			}
		}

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

				// A null list means there is nothing to purge and is not an error.
				if (deploymentHistoryMaintenanceList != null)
				{
					foreach (var eCMDeploymentHistory in deploymentHistoryMaintenanceList)
					{
						// Deletes run one record at a time, so if one throws, the records already
						// deleted stay deleted and the rest are skipped.
						_DeploymentHistoryRepository.DeleteDeploymentHistory(eCMDeploymentHistory.DeploymentId);
					}
				}
				// Result echoes the Argument only when every step above succeeded; if anything
				// throws, the catch logs it and leaves Result as it was.
				e.Result = e.Argument;
			}
			catch (Exception ex)
			{
				_logger.Error(ex);
			}
		}
	}
}
