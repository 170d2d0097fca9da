/*
 * Plain mutable holder for one deployment's id, date, type and site counters, defaulting to an
 * empty Guid, the creation time, an empty string and zeros.
 */
using System;

namespace CALVITRA.Deployment
{
	public class DeploymentState
	{
		public Guid DeploymentId = Guid.Empty;
		public DateTime DeploymentDate = DateTime.Now;
		public string DeploymentType = string.Empty;
		public int TotalSitesDeployed = 0;
		public int SiteDeploymentNumberOfTotalStart = 0;
		public int SiteDeploymentNumberOfTotal = 0;
	}
}
