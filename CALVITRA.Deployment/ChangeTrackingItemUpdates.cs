/*
 * Compares the item updates recorded for one site in two deployments and writes a change-tracking
 * entry for each difference. ProcessItemUpdates loads both deployments' site-item rows from the
 * repository and, when the current deployment has any, runs three passes in turn. Items whose
 * ItemId appears only in the current rows are logged as added, and items only in the previous rows
 * as removed. Current items whose identifying and price columns differ from every previous row are
 * logged as changed, one entry per difference reported by CompareObjects. Every entry carries the
 * deployment, concept and site details of the first current row, and each method catches its own
 * exceptions so one failing pass does not stop the later ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVITRA.Entities.Models;

namespace CALVITRA.Deployment
{
    public class ChangeTrackingItemUpdates: Common
    {
        /// <summary>
        /// Entry point for one site. When the current deployment has no rows for the site, nothing
        /// is logged, not even removals of items the previous deployment had. The passes run in the
        /// order added, removed, changed, and all three read the same two loaded sequences.
        /// </summary>
        public void ProcessItemUpdates(ECM_Deployment_History currentDeployment, ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                var currentSiteItemUpdates = _DeploymentHistoryRepository.GetSiteItemUpdates(currentDeployment.DeploymentId, siteId);
                var previousSiteItemUpdates = _DeploymentHistoryRepository.GetSiteItemUpdates(previousDeployment.DeploymentId, siteId);

                // The guard also protects the log calls, which read their header fields from
                // currentSiteItemUpdates.First() and would throw on an empty sequence.
                if (currentSiteItemUpdates != null && currentSiteItemUpdates.Any())
                {
                    ProcessNewItemUpdates(currentSiteItemUpdates, previousSiteItemUpdates);
                    ProcessRemovedItemUpdates(currentSiteItemUpdates, previousSiteItemUpdates);
                    ProcessChangedItemUpdates(previousDeployment, currentSiteItemUpdates, previousSiteItemUpdates);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        #region New ItemUpdates

        /// <summary>
        /// Logs one "Item Update Added" entry per new item. The value slots are null, and the
        /// literal "Description" sits in the position that carries the source column name for
        /// changed items.
        /// </summary>
        private void ProcessNewItemUpdates(IEnumerable<ECM_Deployment_History_Site_ItemUpdates> currentSiteItemUpdates, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> previousSiteItemUpdates)
        {
            try
            {
                var newItemUpdates = GetNewItemUpdates(currentSiteItemUpdates, previousSiteItemUpdates);

                if (newItemUpdates != null && newItemUpdates.Any())
                {
                    foreach (var itemUpdate in newItemUpdates)
                    {
                        // Log Change Tracking Info
                        LogChangeTrackingInfo(currentSiteItemUpdates.First().DeploymentId,
                            currentSiteItemUpdates.First().ConceptId,
                            currentSiteItemUpdates.First().ConceptName,
                            currentSiteItemUpdates.First().SiteId,
                            currentSiteItemUpdates.First().SiteName,
                            currentSiteItemUpdates.First().SiteNumber,
                            // Deployment
                            currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentDate,
                            currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentReason,
                            currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentUserName,
                            currentSiteItemUpdates.First().ECM_Deployment_History.EffectiveDate,
                            // specific
                            "Item Update Added",
                            itemUpdate.ItemId,
                            itemUpdate.ItemNumber,
                            null,
                            null,
                            null,
                            "Description",
                            "ECM_Deployment_History_ItemUpdates");
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private IEnumerable<ECM_Deployment_History_ItemUpdate> GetNewItemUpdates(IEnumerable<ECM_Deployment_History_Site_ItemUpdates> currentSiteItemUpdates, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> previousSiteItemUpdates)
        {
            try
            {
                // An item counts as new when no previous row has the same ItemId; prices are not
                // compared here. Example: current items {A, B} and previous {A} give [B]. ToList
                // runs the query inside the try, so if either sequence is null the exception is
                // caught here, null is returned and the caller logs nothing.
                return currentSiteItemUpdates.Where(x1 => !previousSiteItemUpdates.Any(x2 => x2.ECM_Deployment_History_ItemUpdate.ItemId == x1.ECM_Deployment_History_ItemUpdate.ItemId)).Select(x => x.ECM_Deployment_History_ItemUpdate).ToList();
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Removed SiteItemUpdates

        /// <summary>
        /// Logs one "Item Update Removed" entry per item that exists only in the previous
        /// deployment.
        /// </summary>
        private void ProcessRemovedItemUpdates(IEnumerable<ECM_Deployment_History_Site_ItemUpdates> currentSiteItemUpdates, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> previousSiteItemUpdates)
        {
            try
            {
                var removedItemUpdates = GetRemovedItemUpdates(currentSiteItemUpdates, previousSiteItemUpdates);

                if (removedItemUpdates != null && removedItemUpdates.Any())
                {
                    // Removed items come from the previous rows but are logged with the ids, names
                    // and dates of the first current row, that is, under the current deployment.
                    foreach (var itemUpdate in removedItemUpdates)
                    {
                        // Log Change Tracking Info
                        LogChangeTrackingInfo(currentSiteItemUpdates.First().DeploymentId,
                            currentSiteItemUpdates.First().ConceptId,
                            currentSiteItemUpdates.First().ConceptName,
                            currentSiteItemUpdates.First().SiteId,
                            currentSiteItemUpdates.First().SiteName,
                            currentSiteItemUpdates.First().SiteNumber,
                            // Deployment
                            currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentDate,
                            currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentReason,
                            currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentUserName,
                            currentSiteItemUpdates.First().ECM_Deployment_History.EffectiveDate,
                            // specific
                            "Item Update Removed",
                            itemUpdate.ItemId,
                            itemUpdate.ItemNumber,
                            null,
                            null,
                            null,
                            "Description",
                            "ECM_Deployment_History_ItemUpdates");
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private IEnumerable<ECM_Deployment_History_ItemUpdate> GetRemovedItemUpdates(IEnumerable<ECM_Deployment_History_Site_ItemUpdates> currentSiteItemUpdates, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> previousSiteItemUpdates)
        {
            try
            {
                // Mirrors GetNewItemUpdates with the roles swapped: previous {A, B} and current
                // {A} give [B].
                return previousSiteItemUpdates.Where(x1 => !currentSiteItemUpdates.Any(x2 => x2.ECM_Deployment_History_ItemUpdate.ItemId == x1.ECM_Deployment_History_ItemUpdate.ItemId)).Select(x => x.ECM_Deployment_History_ItemUpdate).ToList();
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Changed SiteItemUpdates

        /// <summary>
        /// For each changed current item, looks up the row for the same site and ItemId in the
        /// previous deployment and passes both to CompareObjects, current item first and previous
        /// second.
        /// </summary>
        private void ProcessChangedItemUpdates(ECM_Deployment_History previousDeployment, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> currentSiteItemUpdates, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> previousSiteItemUpdates)
        {
            try
            {
                var changedItemUpdates = GetChangedItemUpdates(currentSiteItemUpdates, previousSiteItemUpdates);

                if (changedItemUpdates != null && changedItemUpdates.Any())
                {
                    foreach (var currentItemUpdate in changedItemUpdates)
                    {
                        var previousItemUpdate = GetPreviousItemUpdate(previousDeployment, currentItemUpdate);

                        // Items with no previous counterpart, such as ones already logged as
                        // added, arrive here as null and are skipped, so they are not logged a
                        // second time as changes.
                        if (previousItemUpdate != null)
                        {
                            var changedColumnValues = this.CompareObjects<ECM_Deployment_History_ItemUpdate>(currentItemUpdate, previousItemUpdate);
                            if (changedColumnValues != null && changedColumnValues.Any())
                            {
                                // Each reported difference becomes its own log entry with its new
                                // value, old value and source column name.
                                foreach (var changedColumnValue in changedColumnValues)
                                {
                                    // Log Change Tracking Info
                                    LogChangeTrackingInfo(currentSiteItemUpdates.First().DeploymentId,
                                        currentSiteItemUpdates.First().ConceptId,
                                        currentSiteItemUpdates.First().ConceptName,
                                        currentSiteItemUpdates.First().SiteId,
                                        currentSiteItemUpdates.First().SiteName,
                                        currentSiteItemUpdates.First().SiteNumber,
                                        // Deployment
                                        currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentDate,
                                        currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentReason,
                                        currentSiteItemUpdates.First().ECM_Deployment_History.DeploymentUserName,
                                        currentSiteItemUpdates.First().ECM_Deployment_History.EffectiveDate,
                                        // specific
                                        "Item Update Change",
                                        currentItemUpdate.ItemId,
                                        currentItemUpdate.ItemNumber,
                                        null,
                                        changedColumnValue.NewValue,
                                        changedColumnValue.OldValue,
                                        changedColumnValue.SourceColumn,
                                        "ECM_Deployment_History_ItemUpdates");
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

        private IEnumerable<ECM_Deployment_History_ItemUpdate> GetChangedItemUpdates(IEnumerable<ECM_Deployment_History_Site_ItemUpdates> currentSiteItemUpdates, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> previousSiteItemUpdates)
        {
            try
            {
                var unmatchedItemIds = GetUnmatchedItemIds(currentSiteItemUpdates, previousSiteItemUpdates);

                if (unmatchedItemIds != null && unmatchedItemIds.Any())
                {
                    // The unmatched ids can include previous-deployment rows; matching them
                    // against each current link row's DeploymentItemUpdateId keeps only current
                    // ones. When nothing is unmatched the method returns null rather than an empty
                    // list, and the caller treats both the same way.
                    return currentSiteItemUpdates.Where(x => unmatchedItemIds.Contains(x.DeploymentItemUpdateId)).Select(x => x.ECM_Deployment_History_ItemUpdate).ToList();
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        private IEnumerable<Guid> GetUnmatchedItemIds(IEnumerable<ECM_Deployment_History_Site_ItemUpdates> currentSiteItemUpdates, IEnumerable<ECM_Deployment_History_Site_ItemUpdates> previousSiteItemUpdates)
        {
            try
            {
                // Get all itemupdates that do not appear to have a corresponding match based on specific details / columns
                // We don't need to compare itemupdate IDs for this as they will be different - tracking by each deployment, so we have to default to the columns
                var currentItems = currentSiteItemUpdates.Select(x => x.ECM_Deployment_History_ItemUpdate);
                var previousItems = previousSiteItemUpdates.Select(x => x.ECM_Deployment_History_ItemUpdate);
                var allItems = currentItems.Concat(previousItems);

                // The grouping key is ItemId, ItemNumber and Price1 through Price10, so a group of
                // size one means that exact combination appears only once across both deployments.
                // Example: item A with Price1 5 before and 6 now forms two singleton groups, so
                // both row ids are returned; if all twelve values match, the group holds two rows
                // and A is dropped. Columns outside the key are ignored, and a combination
                // repeated within a single deployment also counts as matched.
                return allItems.GroupBy(g => new
                {
                    g.ItemId,
                    g.ItemNumber, g.Price1, g.Price2, g.Price3, g.Price4, g.Price5, g.Price6, g.Price7, g.Price8, g.Price9, g.Price10
                })
                    .Where(g => g.Count().Equals(1)).Select(g => g.First().DeploymentItemUpdateId).Distinct().ToList();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Searches the previous deployment's own navigation collection, not the rows loaded in
        /// ProcessItemUpdates. It keeps rows for the site of the current item's first site link
        /// with the same ItemId and takes the first one. When nothing matches, reading the property
        /// of the null result throws, and the catch returns null.
        /// </summary>
        private ECM_Deployment_History_ItemUpdate GetPreviousItemUpdate(ECM_Deployment_History previousDeployment, ECM_Deployment_History_ItemUpdate currentItemUpdate)
        {
            try
            {
                return previousDeployment.ECM_Deployment_History_Site_ItemUpdates.ToList().Where(x => x.SiteId == currentItemUpdate.ECM_Deployment_History_Site_ItemUpdates.First().SiteId).Where(x => x.ECM_Deployment_History_ItemUpdate.ItemId == currentItemUpdate.ItemId).FirstOrDefault().ECM_Deployment_History_ItemUpdate;
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
