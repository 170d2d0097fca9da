/*
 * Diffs one site's order screens between two deployment snapshots and writes a change-tracking row
 * for each difference. Screens are paired by ScreenId. A current screen with no partner is logged
 * as added, and a previous one with no partner as removed. Each pair is compared through
 * CompareObjects before its cells go to ChangeTrackingCells. The rollout and site details of every
 * row come from the first current site row.
 */
using CALVITRA.Entities.Models;
using System;
using System.Linq;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// Gets the repository, the logger, CompareObjects and LogChangeTrackingInfo from Common.
    /// </summary>
    public class ChangeTrackingOrderScreens : Common
    {
        /// <summary>
        /// Compares one site's order screens between two deployments and logs additions, removals
        /// and setting changes, matched on ScreenId; then compares the cells of each screen present
        /// in both. Nothing is logged when the current deployment has no order screens for the site.
        /// </summary>
        public void ProcessOrderScreens(ECM_Deployment_History currentDeployment, ECM_Deployment_History previousDeployment, Guid siteId)
        {
            // Any exception is logged and goes no further, so a failure ends this site's order
            // screen comparison without reaching the caller.
            try
            {
                var currentSiteOrderScreens = _DeploymentHistoryRepository.GetSiteOrderScreens(currentDeployment.DeploymentId, siteId);
                var previousSiteOrderScreens = _DeploymentHistoryRepository.GetSiteOrderScreens(previousDeployment.DeploymentId, siteId);

                if (currentSiteOrderScreens != null && currentSiteOrderScreens.Any())
                {
                    var site = currentSiteOrderScreens.First();
                    var currentScreens = currentSiteOrderScreens.Select(x => x.ECM_Deployment_History_OrderScreen).ToList();
                    var previousScreens = previousSiteOrderScreens.Select(x => x.ECM_Deployment_History_OrderScreen).ToList();

                    // With current screens {A, B} and previous {B, C}, A is logged as added, C as
                    // removed, and only B reaches the pairwise comparison below.
                    foreach (var screen in currentScreens.Where(x => !previousScreens.Any(p => p.ScreenId == x.ScreenId)))
                    {
                        // An added screen records its title as the new value with no original; a
                        // removal below does the reverse.
                        LogOrderScreenChange(site, "Order Screen Added", screen, screen.Title, null, "Title");
                    }

                    foreach (var screen in previousScreens.Where(x => !currentScreens.Any(c => c.ScreenId == x.ScreenId)))
                    {
                        LogOrderScreenChange(site, "Order Screen Removed", screen, null, screen.Title, "Title");
                    }

                    foreach (var screen in currentScreens)
                    {
                        var previousScreen = previousScreens.FirstOrDefault(x => x.ScreenId == screen.ScreenId);
                        if (previousScreen != null)
                        {
                            // Changes come back as NewValue, OldValue and SourceColumn; a null
                            // result logs nothing.
                            var changes = CompareObjects<ECM_Deployment_History_OrderScreen>(screen, previousScreen);
                            if (changes != null)
                            {
                                foreach (var change in changes)
                                {
                                    // The description carries the current title, so a title change
                                    // from 'Main' to 'Drinks' reads "Order Screen Change :
                                    // 'Drinks'".
                                    LogOrderScreenChange(site, string.Format("Order Screen Change : '{0}'", screen.Title), screen, change.NewValue, change.OldValue, change.SourceColumn);
                                }
                            }

                            using (var changeTrackingCells = new ChangeTrackingCells())
                            {
                                // Cells are compared only for screens present in both deployments;
                                // the cells of an added or removed screen get no rows of their
                                // own.
                                changeTrackingCells.ProcessCells(screen, previousScreen);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Rollout and site details come from the current site row, also for removed screens.
        /// </summary>
        void LogOrderScreenChange(ECM_Deployment_History_Site_OrderScreens site, string description, ECM_Deployment_History_OrderScreen screen, string newValue, string originalValue, string sourceColumn)
        {
            // All order screen rows, removals included, name the same source table.
            LogChangeTrackingInfo(site.DeploymentId, site.ConceptId, site.ConceptName, site.SiteId, site.SiteName, site.SiteNumber,
                site.ECM_Deployment_History.DeploymentDate, site.ECM_Deployment_History.DeploymentReason,
                site.ECM_Deployment_History.DeploymentUserName, site.ECM_Deployment_History.EffectiveDate,
                description, screen.ScreenId, screen.ScreenNumber, null, newValue, originalValue, sourceColumn,
                "ECM_Deployment_History_OrderScreens");
        }
    }
}
