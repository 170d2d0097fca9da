/*
 * Records the menu-level differences between two deployments of one site as change-tracking
 * entries for added, removed and changed menus. ProcessMenus loads the site's menu rows for both
 * deployments and passes both lists to three passes. Each pass finds its own set and writes one
 * LogChangeTrackingInfo entry per finding. Additions and removals match menus across deployments
 * by MenuId. Changes are found by grouping both lists on a wide tuple of menu fields and are then
 * diffed field by field through CompareObjects. Each pass catches its own exceptions, so a failure
 * in one does not stop the others.
 */
using CALVITRA.Entities.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// The repository, logger, LogChangeTrackingInfo and CompareObjects used here are not declared
    /// in this class and come from the Common base.
    /// </summary>
    public class ChangeTrackingMenus : Common
    {
        #region "Change Tracking for Menus"

        /// <summary>
        /// Diffs the menus of siteId between previousDeployment and currentDeployment. The three
        /// passes only run when the current deployment has menu rows, so if the current deployment
        /// has none, nothing is logged, removals included.
        /// </summary>
        public void ProcessMenus(ECM_Deployment_History currentDeployment, ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                var currentSiteMenus = _DeploymentHistoryRepository.GetSiteMenus(currentDeployment.DeploymentId, siteId);
                var previousSiteMenus = _DeploymentHistoryRepository.GetSiteMenus(previousDeployment.DeploymentId, siteId);

                // The guard also matters because every entry takes its deployment and site header
                // values from currentSiteMenus.First(), which throws on an empty sequence.
                if (currentSiteMenus != null && currentSiteMenus.Any())
                {
                    // The passes only read the two lists and do not depend on each other's
                    // results, so their order affects only the order in which entries are written.
                    ProcessNewMenus(currentSiteMenus, previousSiteMenus);
                    ProcessRemovedMenus(currentSiteMenus, previousSiteMenus);
                    ProcessChangedMenus(previousDeployment, currentSiteMenus, previousSiteMenus);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so the caller carries on with the next
                // site or deployment.
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Writes one "Menu Added" entry per new menu. The title goes in the new-value slot and the
        /// old-value slot is null.
        /// </summary>
        void ProcessNewMenus(IEnumerable<ECM_Deployment_History_Site_Menus> currentSiteMenus, IEnumerable<ECM_Deployment_History_Site_Menus> previousSiteMenus)
        {
            try
            {
                var newMenus = GetNewMenus(currentSiteMenus, previousSiteMenus);
                if (newMenus != null && newMenus.Any())
                {
                    foreach (var item in newMenus)
                    {
                        // Header fields such as deployment, concept, site and dates are copied
                        // from the first current row and are the same for every entry. Only the
                        // menu id, number and title come from the menu being reported.
                        LogChangeTrackingInfo(currentSiteMenus.First().DeploymentId,
                                             currentSiteMenus.First().ConceptId,
                                             currentSiteMenus.First().ConceptName,
                                             currentSiteMenus.First().SiteId,
                                             currentSiteMenus.First().SiteName,
                                             currentSiteMenus.First().SiteNumber,
                                             currentSiteMenus.First().ECM_Deployment_History.DeploymentDate,
                                             currentSiteMenus.First().ECM_Deployment_History.DeploymentReason,
                                             currentSiteMenus.First().ECM_Deployment_History.DeploymentUserName,
                                             currentSiteMenus.First().ECM_Deployment_History.EffectiveDate,
                                             "Menu Added",
                                             item.MenuId,
                                             item.MenuNumber,
                                             null,
                                             item.MenuTitle,
                                             null,
                                             "MenuTitle",
                                             "ECM_Deployment_History_Menus");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// For each current row this scans every previous row, so the cost grows with the product
        /// of the two list sizes. If previousSiteMenus is null, the lambda throws, and the catch
        /// turns that into a null result that the caller treats as no new menus.
        /// </summary>
        IEnumerable<ECM_Deployment_History_Menu> GetNewMenus(IEnumerable<ECM_Deployment_History_Site_Menus> currentSiteMenus, IEnumerable<ECM_Deployment_History_Site_Menus> previousSiteMenus)
        {
            try
            {
                return currentSiteMenus.Where(x1 => !previousSiteMenus.Any(x2 => x2.ECM_Deployment_History_Menu.MenuId == x1.ECM_Deployment_History_Menu.MenuId)).Select(x => x.ECM_Deployment_History_Menu).ToList();
            }
            catch
            {
                // A null result here and in the other Get methods is read by the callers' null
                // checks as "nothing found".
                return null;
            }
        }

        /// <summary>
        /// Mirrors ProcessNewMenus, but the title goes in the old-value slot and the new value is
        /// null. The entry is still stamped with the current deployment's header.
        /// </summary>
        void ProcessRemovedMenus(IEnumerable<ECM_Deployment_History_Site_Menus> currentSiteMenus, IEnumerable<ECM_Deployment_History_Site_Menus> previousSiteMenus)
        {
            try
            {
                var deletedMenus = GetRemovedMenus(currentSiteMenus, previousSiteMenus);
                if (deletedMenus != null && deletedMenus.Any())
                {
                    foreach (var item in deletedMenus)
                    {
                        LogChangeTrackingInfo(currentSiteMenus.First().DeploymentId,
                                             currentSiteMenus.First().ConceptId,
                                             currentSiteMenus.First().ConceptName,
                                             currentSiteMenus.First().SiteId,
                                             currentSiteMenus.First().SiteName,
                                             currentSiteMenus.First().SiteNumber,
                                             currentSiteMenus.First().ECM_Deployment_History.DeploymentDate,
                                             currentSiteMenus.First().ECM_Deployment_History.DeploymentReason,
                                             currentSiteMenus.First().ECM_Deployment_History.DeploymentUserName,
                                             currentSiteMenus.First().ECM_Deployment_History.EffectiveDate,
                                             "Menu Removed",
                                             item.MenuId,
                                             item.MenuNumber,
                                             null,
                                             null,
                                             item.MenuTitle,
                                             "MenuTitle",
                                             "ECM_Deployment_History_Menus");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Finds previous rows whose MenuId has no match among the current rows. It returns the
        /// menu entities rather than the site rows.
        /// </summary>
        IEnumerable<ECM_Deployment_History_Menu> GetRemovedMenus(IEnumerable<ECM_Deployment_History_Site_Menus> currentSiteMenus, IEnumerable<ECM_Deployment_History_Site_Menus> previousSiteMenus)
        {
            try
            {
                return previousSiteMenus.Where(x1 => !currentSiteMenus.Any(x2 => x2.ECM_Deployment_History_Menu.MenuId == x1.ECM_Deployment_History_Menu.MenuId)).Select(x => x.ECM_Deployment_History_Menu).ToList();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// For each changed current menu, this looks up its counterpart in the previous deployment
        /// and diffs the two. It writes one entry per differing field, with an action text of "Menu
        /// Change : '&lt;title&gt;'". Menus with no counterpart produce no entries.
        /// </summary>
        void ProcessChangedMenus(ECM_Deployment_History previousDeployment, IEnumerable<ECM_Deployment_History_Site_Menus> currentSiteMenus, IEnumerable<ECM_Deployment_History_Site_Menus> previousSiteMenus)
        {
            try
            {
                var changedMenus = GetChangedMenus(currentSiteMenus, previousSiteMenus);
                if (changedMenus != null && changedMenus.Any())
                {
                    foreach (var item in changedMenus)
                    {
                        // Menus that are new in this deployment also reach this loop, because
                        // their field tuple is unmatched too. GetPreviousMenu returns null for
                        // them, so they are not logged a second time as changes.
                        var previousMenu = GetPreviousMenu(previousDeployment, item);
                        if (previousMenu != null)
                        {
                            // The current menu is passed first and the previous one second. Each
                            // change's NewValue, OldValue and SourceColumn fill the matching
                            // arguments of the entry.
                            var changes = CompareObjects<ECM_Deployment_History_Menu>(item, previousMenu);
                            if (changes != null && changes.Any())
                            {
                                foreach (var change in changes)
                                {
                                    LogChangeTrackingInfo(currentSiteMenus.First().DeploymentId,
                                        currentSiteMenus.First().ConceptId,
                                        currentSiteMenus.First().ConceptName,
                                        currentSiteMenus.First().SiteId,
                                        currentSiteMenus.First().SiteName,
                                        currentSiteMenus.First().SiteNumber,
                                        currentSiteMenus.First().ECM_Deployment_History.DeploymentDate,
                                        currentSiteMenus.First().ECM_Deployment_History.DeploymentReason,
                                        currentSiteMenus.First().ECM_Deployment_History.DeploymentUserName,
                                        currentSiteMenus.First().ECM_Deployment_History.EffectiveDate,
                                        string.Format("Menu Change : '{0}'", item.MenuTitle),
                                        item.MenuId,
                                        item.MenuNumber,
                                        null,
                                        change.NewValue,
                                        change.OldValue,
                                        change.SourceColumn,
                                        "ECM_Deployment_History_Menus");
                                }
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
        /// Returns null rather than an empty list when no menu has unmatched field values; the
        /// caller's null check covers both.
        /// </summary>
        IEnumerable<ECM_Deployment_History_Menu> GetChangedMenus(IEnumerable<ECM_Deployment_History_Site_Menus> currentSiteMenus, IEnumerable<ECM_Deployment_History_Site_Menus> previousSiteMenus)
        {
            try
            {
                var unmatchedItemIds = GetUnmatchedItemIds(currentSiteMenus, previousSiteMenus);
                if (unmatchedItemIds != null && unmatchedItemIds.Any())
                {
                    // The unmatched ids include rows from the previous deployment. This filter
                    // keeps only ids that belong to current rows.
                    return currentSiteMenus.Where(x => unmatchedItemIds.Contains(x.DeploymentMenuId)).Select(x => x.ECM_Deployment_History_Menu).ToList();
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the DeploymentMenuId of every menu whose full field tuple appears exactly once
        /// across both deployments. For example, if menu 5 is titled "Lunch" in both deployments,
        /// its two rows form one group of 2 and are skipped. If the title changes to "Brunch", the
        /// rows form two groups of 1, and both ids are returned.
        /// </summary>
        IEnumerable<Guid> GetUnmatchedItemIds(IEnumerable<ECM_Deployment_History_Site_Menus> currentSiteMenus, IEnumerable<ECM_Deployment_History_Site_Menus> previousSiteMenus)
        {
            try
            {
                var currentMenus = currentSiteMenus.Select(x => x.ECM_Deployment_History_Menu);
                var previousMenus = previousSiteMenus.Select(x => x.ECM_Deployment_History_Menu);
                var allMenus = currentMenus.Concat(previousMenus);
                // Anonymous-type keys compare every listed property by value. A difference in a
                // field left out of this list therefore never makes a menu count as changed. Two
                // identical rows within the same deployment also form a group of 2 and are
                // skipped.
                return allMenus.GroupBy(g => new
                {
                    g.MenuId,
                    g.MenuNumber,
                    g.MenuTitle,
                    g.TaxCode,
                    g.CheckPrinter,
                    g.FastOrderCostCenter,
                    g.MiscTableCostCenter,
                    g.NumberOfCheckCopies,
                    g.AutoReprintCopies,
                    g.AlternateMenu,
                    g.ContinuationMenu,
                    g.StationNumber,
                    g.JumpToScreen1,
                    g.NoModifyFunction,
                    g.TaxesThatApply,
                    g.PriceForShifts,
                    g.FastFoodOrderType,
                    g.DefaultHHTSendOption,
                    g.SuperFastOrder,
                    g.MiscTablePrepHeld,
                    g.NoConditionalRouting,
                    g.NoForcedSeatSelection,
                    g.NoClubLookup,
                    g.HandHeldMenu,
                    g.NoAutoComboDetect,
                    g.NoCompareParty,
                    g.NoTent,
                    g.NoPointsOnCheck,
                    g.NoTipLine,
                    g.NoTipPoolContributions,
                    g.UseAltTipLabel,
                    g.VDUBannerBackground,
                    g.VDUBannerForeground,
                    g.CostCenterTaxCodes,
                    g.OrderScreen,
                    g.RegularTableCostCenter,
                    g.SetRegularTableCostCenterFromMenu,
                    g.OrderScreens
                })
                    .Where(g => g.Count().Equals(1))
                    .Select(g => g.First().DeploymentMenuId)
                    .Distinct()
                    .ToList();
            }
            catch
            {
                // Any exception during grouping yields null, which GetChangedMenus treats as no
                // changes.
                return null;
            }
        }

        /// <summary>
        /// Searches the previous deployment's own site-menu collection rather than the list loaded
        /// in ProcessMenus. It matches on the site of the current menu's first site row and on
        /// MenuId. When nothing matches, FirstOrDefault returns null, the member access throws, and
        /// the catch returns null.
        /// </summary>
        ECM_Deployment_History_Menu GetPreviousMenu(ECM_Deployment_History previousDeployment, ECM_Deployment_History_Menu currentMenu)
        {
            try
            {
                // ToList materializes the whole collection before the two filters run in memory.
                return previousDeployment.ECM_Deployment_History_Site_Menus.ToList().Where(x => x.SiteId.Equals(currentMenu.ECM_Deployment_History_Site_Menus.First().SiteId)).Where(x => x.ECM_Deployment_History_Menu.MenuId.Equals(currentMenu.MenuId)).FirstOrDefault().ECM_Deployment_History_Menu;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
