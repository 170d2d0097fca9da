/*
 * Compares the menu items recorded for one site in two deployments and writes a change-tracking
 * entry for each item added, removed or altered. ProcessMenuItems loads both lists through the
 * repository inherited from Common. Only when the current list has rows does it run the added,
 * removed and changed passes, in that order. Added and removed items are matched by ItemId alone.
 * Changed items are found by grouping both lists on a fixed set of fields, then pairing each with
 * its previous copy for a field-by-field comparison. Each pass catches and logs its own
 * exceptions, so a failure in one does not stop the passes after it.
 */
using CALVITRA.Entities.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// Uses the repository, logger, CompareObjects and LogChangeTrackingInfo from Common and
    /// declares no fields of its own.
    /// </summary>
    public class ChangeTrackingMenuItems : Common
    {
        /// <summary>
        /// Both queries use the same siteId, so every comparison below covers that one site. A null
        /// or empty current list ends processing with no entries, so removals are not reported in
        /// that case.
        /// </summary>
        public void ProcessMenuItems(ECM_Deployment_History currentDeployment, ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                //Get current list of site menu items
                var currentMenuItems = _DeploymentHistoryRepository.GetSiteMenuItems(currentDeployment.DeploymentId, siteId);

                //Get previous menu items
                var previousMenuItems = _DeploymentHistoryRepository.GetSiteMenuItems(previousDeployment.DeploymentId, siteId);


                //Continue processing if menu items obtained
                if (currentMenuItems != null && currentMenuItems.Any())
                {
                    //Find new menu items
                    ProcessNewMenuItems(currentMenuItems, previousMenuItems);

                    //Find removed menu items
                    ProcessRemovedMenuItems(currentMenuItems, previousMenuItems);

                    //Find changed MenuItems
                    ProcessChangedMenuItems(previousDeployment, currentMenuItems, previousMenuItems);
                }
            }
            catch (Exception e)
            {
                // Any failure here, such as a null deployment argument, is logged and swallowed,
                // and the caller gets no return value signalling it.
                _logger.Error(e);
            }
        }

        #region New Items
        /// <summary>
        /// Writes one "Menu Item Added" entry per new item, with the description as the new value
        /// and a null old value.
        /// </summary>
        private void ProcessNewMenuItems(IEnumerable<ECM_Deployment_History_Site_MenuItems> currentSiteMenuItems, IEnumerable<ECM_Deployment_History_Site_MenuItems> previousSiteMenuItems)
        {
            try
            {
                var newMenuItems = GetNewMenuItems(currentSiteMenuItems, previousSiteMenuItems);
                // A null result means GetNewMenuItems caught and logged an exception.
                if (newMenuItems != null && newMenuItems.Any())
                {
                    foreach (var menuItem in newMenuItems)
                    {
                        // The deployment, concept and site header fields always come from the
                        // first current row, so every entry shares that row's context. This relies
                        // on ProcessMenuItems having checked that the current list is non-empty.
                        LogChangeTrackingInfo(currentSiteMenuItems.First().DeploymentId, currentSiteMenuItems.First().ConceptId,
                                                currentSiteMenuItems.First().ConceptName, currentSiteMenuItems.First().SiteId,
                                                currentSiteMenuItems.First().SiteName, currentSiteMenuItems.First().SiteNumber,
                                                currentSiteMenuItems.First().ECM_Deployment_History.DeploymentDate,
                                                currentSiteMenuItems.First().ECM_Deployment_History.DeploymentReason,
                                                currentSiteMenuItems.First().ECM_Deployment_History.DeploymentUserName,
                                                currentSiteMenuItems.First().ECM_Deployment_History.EffectiveDate, "Menu Item Added", menuItem.ItemId, menuItem.ItemNumber,
                                                null, menuItem.Description, null, "Description", "ECM_Deployment_History_MenuItems");
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        /// <summary>
        /// Returns, in current order, the menu items whose ItemId does not appear in the previous
        /// list. For example, current ItemIds {1,2,3} and previous {2,3,4} give item 1. ToList
        /// fixes the result so the caller's Any and foreach do not re-run the scan.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_MenuItem> GetNewMenuItems(IEnumerable<ECM_Deployment_History_Site_MenuItems> currentSiteMenuItems, IEnumerable<ECM_Deployment_History_Site_MenuItems> previousSiteMenuItems)
        {
            try
            {
                return currentSiteMenuItems.Where
                   (x1 => !previousSiteMenuItems.Any(x2 => x2.ECM_Deployment_History_MenuItem.ItemId == x1.ECM_Deployment_History_MenuItem.ItemId)).Select(x => x.ECM_Deployment_History_MenuItem).ToList();
            }
            catch (Exception e) { _logger.Error(e); return null; }
        }
        #endregion

        #region Removed Items

        /// <summary>
        /// Mirrors the added pass, writing "Menu Item Removed" with the description as the old
        /// value and a null new value.
        /// </summary>
        private void ProcessRemovedMenuItems(IEnumerable<ECM_Deployment_History_Site_MenuItems> currentSiteMenuItems, IEnumerable<ECM_Deployment_History_Site_MenuItems> previousSiteMenuItems)
        {
            try
            {
                var removedMenuItems = GetRemovedMenuItems(currentSiteMenuItems, previousSiteMenuItems);
                if (removedMenuItems != null && removedMenuItems.Any())
                {
                    foreach (var menuItem in removedMenuItems)
                    {
                        // The items come from the previous deployment, but the header fields still
                        // come from the current list, so each removal is recorded under the
                        // current deployment.
                        LogChangeTrackingInfo(currentSiteMenuItems.First().DeploymentId, currentSiteMenuItems.First().ConceptId,
                                                currentSiteMenuItems.First().ConceptName, currentSiteMenuItems.First().SiteId,
                                                currentSiteMenuItems.First().SiteName, currentSiteMenuItems.First().SiteNumber,
                                                currentSiteMenuItems.First().ECM_Deployment_History.DeploymentDate,
                                                currentSiteMenuItems.First().ECM_Deployment_History.DeploymentReason,
                                                currentSiteMenuItems.First().ECM_Deployment_History.DeploymentUserName,
                                                currentSiteMenuItems.First().ECM_Deployment_History.EffectiveDate, "Menu Item Removed", menuItem.ItemId, menuItem.ItemNumber,
                                                null, null, menuItem.Description, "Description", "ECM_Deployment_History_MenuItems");
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        /// <summary>
        /// Same ItemId test as GetNewMenuItems with the lists swapped: current {1,2,3} and previous
        /// {2,3,4} give item 4.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_MenuItem> GetRemovedMenuItems(IEnumerable<ECM_Deployment_History_Site_MenuItems> currentSiteMenuItems, IEnumerable<ECM_Deployment_History_Site_MenuItems> previousSiteMenuItems)
        {
            try
            {
                return previousSiteMenuItems.Where
               (x1 => !currentSiteMenuItems.Any(x2 => x2.ECM_Deployment_History_MenuItem.ItemId == x1.ECM_Deployment_History_MenuItem.ItemId)).Select(x => x.ECM_Deployment_History_MenuItem).ToList();
            }
            catch (Exception e) { _logger.Error(e); return null; }
        }

        #endregion

        #region Changed Items
        /// <summary>
        /// For each candidate, finds the same ItemId in the previous deployment and logs one entry
        /// per difference from CompareObjects. The current item is passed first and the previous
        /// one second.
        /// </summary>
        private void ProcessChangedMenuItems(ECM_Deployment_History previousDeployment, IEnumerable<ECM_Deployment_History_Site_MenuItems> currentSiteMenuItems, IEnumerable<ECM_Deployment_History_Site_MenuItems> previousSiteMenuItems)
        {
            try
            {
                var changedMenuItems = GetChangedMenuItems(currentSiteMenuItems, previousSiteMenuItems);
                if (changedMenuItems != null && changedMenuItems.Any())
                {
                    foreach (var item in changedMenuItems)
                    {
                        // Newly added items also reach this loop, because they form single groups
                        // too. They have no previous copy, so they are skipped here.
                        var previousMenuItem = GetPreviousMenuItem(previousDeployment, item);
                        if (previousMenuItem != null)
                        {
                            // Each change supplies its own NewValue, OldValue and SourceColumn.
                            // The entry title embeds the current item's description, e.g. "Menu
                            // Item Change : 'Burger'".
                            var result = CompareObjects(item, previousMenuItem);
                            if (result != null && result.Any())
                            {
                                foreach (var change in result)
                                {
                                    LogChangeTrackingInfo(currentSiteMenuItems.First().DeploymentId, currentSiteMenuItems.First().ConceptId,
                                                       currentSiteMenuItems.First().ConceptName, currentSiteMenuItems.First().SiteId,
                                                       currentSiteMenuItems.First().SiteName, currentSiteMenuItems.First().SiteNumber,
                                                       currentSiteMenuItems.First().ECM_Deployment_History.DeploymentDate,
                                                       currentSiteMenuItems.First().ECM_Deployment_History.DeploymentReason,
                                                       currentSiteMenuItems.First().ECM_Deployment_History.DeploymentUserName,
                                                       currentSiteMenuItems.First().ECM_Deployment_History.EffectiveDate, string.Format("Menu Item Change : '{0}'", item.Description), item.ItemId,
                                                       item.ItemNumber, item.AlternateItemNumber, change.NewValue, change.OldValue, change.SourceColumn, "ECM_Deployment_History_MenuItems");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        /// <summary>
        /// Keeps only current rows whose DeploymentMenuItemId is in the unmatched set, which
        /// discards the previous-side IDs that GetUnmatchedItemIds also returns. Null is returned
        /// both when nothing is unmatched and on an exception, and this catch does not log.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_MenuItem> GetChangedMenuItems(IEnumerable<ECM_Deployment_History_Site_MenuItems> currentSiteMenuItems,
            IEnumerable<ECM_Deployment_History_Site_MenuItems> previousSiteMenuItems)
        {
            try
            {
                var unmatchedItemIds = GetUnmatchedItemIds(currentSiteMenuItems, previousSiteMenuItems);
                if (unmatchedItemIds != null && unmatchedItemIds.Any())
                {
                    return currentSiteMenuItems.Where(x => unmatchedItemIds.Contains(x.DeploymentMenuItemId)).Select(x => x.ECM_Deployment_History_MenuItem).ToList();
                }
            }
            catch { return null; }

            // Reached when the unmatched set is null or empty.
            return null;
        }

        /// <summary>
        /// Finds items whose full key appears only once across both lists. Anonymous-type keys
        /// compare every listed property by value, so an unchanged item's current and previous
        /// copies share one group of two and drop out. For example, ItemId 7 with Price1 10.00
        /// before and 12.00 now forms two groups of one, so both copies' DeploymentMenuItemIds are
        /// returned. Fields missing from the key are never compared, so a difference only in such a
        /// field goes undetected.
        /// </summary>
        private IEnumerable<Guid> GetUnmatchedItemIds(IEnumerable<ECM_Deployment_History_Site_MenuItems> currentSiteMenuItems,
            IEnumerable<ECM_Deployment_History_Site_MenuItems> previousSiteMenuItems)
        {
            try
            {
                var currentItems = currentSiteMenuItems.Select(x => x.ECM_Deployment_History_MenuItem);
                var previousItems = previousSiteMenuItems.Select(x => x.ECM_Deployment_History_MenuItem);
                var allItems = currentItems.Concat(previousItems);

                return allItems.GroupBy(g => new
                {
                    g.ItemId,
                    g.ItemNumber,
                    g.Description,
                    g.ExtendedDescription,
                    g.ReportSequence,
                    g.AlternateItemNumber,
                    g.MasterItem,
                    g.MajorCategory,
                    g.MinorCategory,
                    g.TaxFlag1,
                    g.TaxFlag2,
                    g.TaxFlag3,
                    g.TaxFlag4,
                    g.Barcode,
                    g.PrepMins,
                    g.CostFromRecipe,
                    g.Cost,
                    g.Covers,
                    g.Points,
                    g.DiscountFlag1,
                    g.DiscountFlag2,
                    g.DiscountFlag3,
                    g.DiscountFlag4,
                    g.DiscountFlag5,
                    g.DiscountFlag6,
                    g.DiscountFlag7,
                    g.DiscountFlag8,
                    g.DiscountFlag9,
                    g.DiscountFlag10,
                    g.DiscountFlag11,
                    g.DiscountFlag12,
                    g.DiscountFlag13,
                    g.DiscountFlag14,
                    g.DiscountFlag15,
                    g.StartDate,
                    g.EndDate,
                    g.Price1,
                    g.Price2,
                    g.Price3,
                    g.Price4,
                    g.Price5,
                    g.Price6,
                    g.Price7,
                    g.Price8,
                    g.Price9,
                    g.Price10
                })
                  .Where(g => g.Count().Equals(1))
                  .Select(g => g.First().DeploymentMenuItemId)
                  .Distinct().ToList();
            }
            catch (Exception e) { _logger.Error(e); return null; }
        }

        /// <summary>
        /// Finds the previous deployment's copy of an item by site and ItemId. The site comes from
        /// the first site row linked to the current item, not from the siteId given to
        /// ProcessMenuItems. ToList loads the whole collection before filtering in memory.
        /// </summary>
        private ECM_Deployment_History_MenuItem GetPreviousMenuItem(ECM_Deployment_History previousDeployment, ECM_Deployment_History_MenuItem currentMenuItem)
        {
            try
            {
                // When no row matches, FirstOrDefault yields null and reading its
                // ECM_Deployment_History_MenuItem throws. The bare catch turns that into a null
                // return, which the caller treats as having no previous copy.
                return previousDeployment.ECM_Deployment_History_Site_MenuItems.ToList().Where(x => x.SiteId == currentMenuItem.ECM_Deployment_History_Site_MenuItems.First().SiteId)
                    .Where(x => x.ECM_Deployment_History_MenuItem.ItemId == currentMenuItem.ItemId).FirstOrDefault().ECM_Deployment_History_MenuItem;
            }
            catch { return null; }
        }
        #endregion
    }
}
