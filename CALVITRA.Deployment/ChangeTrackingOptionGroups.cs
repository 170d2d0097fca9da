/*
 * Records option-group differences between a cell's current deployment history and the same cell's
 * previous one, matching groups by ButtonModifierId. ProcessOptionGroups is the single entry
 * point: it runs the added, removed and changed passes in that order. Each pass computes its set
 * with a Get helper and writes one change-tracking row per difference through
 * LogChangeTrackingInfo. Every row carries deployment, concept and site context read from the
 * current cell's first order screen and that screen's first site order screen. Failures are logged
 * or turned into null results, so one failing pass does not stop the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVITRA;
using CALVITRA.Entities.Models;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// Holds no fields of its own; the logger, LogChangeTrackingInfo and CompareObjects used below
    /// come from the Common base.
    /// </summary>
    public class ChangeTrackingOptionGroups : Common
    {
        /// <summary>
        /// Compares one cell's option groups with the same cell's previous deployment and records
        /// added, removed and changed groups. Errors are logged, not rethrown, so a failure here never stops
        /// the caller's deployment processing.
        /// </summary>
        public void ProcessOptionGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // Nothing is recorded only when neither cell has option groups, so groups the
                // previous cell had are recorded as removed.
                if (currentCell.ECM_Deployment_History_OptionGroup.Count > 0 || previousCell.ECM_Deployment_History_OptionGroup.Count > 0)
                {
                    ProcessNewOptionGroups(currentCell, previousCell);
                    // Each call below has its own try block, so a failure while recording
                    // additions still lets removals and changes be recorded.
                    ProcessRemovedOptionGroups(currentCell, previousCell);
                    ProcessChangedOptionGroups(currentCell, previousCell);
                }
            }
            catch (Exception ex)
            {
                // Each pass catches its own errors, so this mainly sees a null cell or a null
                // option-group collection hit by the Count checks above.
                _logger.Error(ex);
            }
        }

        private void ProcessNewOptionGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {

            try
            {
                // Null and an empty list both mean nothing was added; null comes from the helper
                // swallowing an error.
                IEnumerable<ECM_Deployment_History_OptionGroup> newOptionGroups = GetNewOptionGroups(currentCell, previousCell);

                if (newOptionGroups != null && newOptionGroups.Any())
                {
                    foreach (var optionGroup in newOptionGroups)
                    {
                        // Every argument up to EffectiveDate is context from the first order
                        // screen's first site order screen. If either collection is empty, First
                        // throws, the catch below logs it, and no further added groups are
                        // recorded. An added group has no old value, so its Type goes in the
                        // new-value position and the row names Type as the source column.
                        LogChangeTrackingInfo(
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().DeploymentId,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().ConceptId,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().ConceptName,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().SiteId,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().SiteName,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName,
                                            currentCell.ECM_Deployment_History_OrderScreen.First()
                                            .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                                            "Option Group Added",
                                            optionGroup.ButtonModifierId,
                                            optionGroup.ScreenNumber,
                                            null,
                                            optionGroup.Type.ToString(),
                                            null,
                                            "Type",
                                            "ECM_Deployment_History_OptionGroups");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure partway through the loop skips only the remaining added groups, not
                // those already passed to LogChangeTrackingInfo.
                _logger.Error(ex);
            }
        }

        private IEnumerable<ECM_Deployment_History_OptionGroup> GetNewOptionGroups(
            ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // A current group counts as new when no previous group shares its
                // ButtonModifierId; other fields are ignored here. For current ids {A, B} and
                // previous ids {B, C}, the result is [A]; B goes to the changed pass and C to the
                // removed pass. Duplicated ids in the current cell are each returned, and ToList
                // forces evaluation inside the try so a deferred failure cannot escape later.
                return currentCell.ECM_Deployment_History_OptionGroup
                    .Where(x => !previousCell.ECM_Deployment_History_OptionGroup.Any(x2 => x2.ButtonModifierId == x.ButtonModifierId))
                    .ToList();
            }
            catch
            {
                // Returns null rather than an empty list; the caller checks for both.
                return null;
            }
        }

        private void ProcessRemovedOptionGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {

            try
            {
                IEnumerable<ECM_Deployment_History_OptionGroup> removedOptionGroups = GetRemovedOptionGroups(currentCell, previousCell);

                if (removedOptionGroups != null && removedOptionGroups.Any())
                {
                    foreach (var optionGroup in removedOptionGroups)
                    {
                        // Mirror of the added row: the Type goes in the old-value position with a
                        // null new value. It uses the same first-screen context and stops the same
                        // way on an empty collection.
                        LogChangeTrackingInfo(
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().DeploymentId,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().ConceptId,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().ConceptName,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().SiteId,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().SiteName,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName,
                                             currentCell.ECM_Deployment_History_OrderScreen.First()
                                             .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                                             "Option Group Removed",
                                             optionGroup.ButtonModifierId,
                                             optionGroup.ScreenNumber,
                                             null,
                                             null,
                                             optionGroup.Type.ToString(),
                                             "Type",
                                             "ECM_Deployment_History_OptionGroups");
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private IEnumerable<ECM_Deployment_History_OptionGroup> GetRemovedOptionGroups(
            ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // Same matching with the cells swapped: with current {A, B} and previous {B, C},
                // only C is returned. Every previous group is checked against the whole current
                // list, so cost grows with the product of both counts.
                return previousCell.ECM_Deployment_History_OptionGroup
                    .Where(x => !currentCell.ECM_Deployment_History_OptionGroup.Any(x2 => x2.ButtonModifierId == x.ButtonModifierId))
                    .ToList();
            }
            catch
            {
                return null;
            }
        }

        private void ProcessChangedOptionGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            // Groups are visited sorted by Cells, with ties broken by ScreenNumber and then Type.
            // Each later OrderBy is a stable re-sort that overrides the earlier key. The order
            // only affects the sequence of logged rows.
            try
            {
                // "Changed" Hooks
                // Option Group: Changed
                foreach (ECM_Deployment_History_OptionGroup optionGroupRecord in currentCell.ECM_Deployment_History_OptionGroup.OrderBy(x => x.Type).OrderBy(x => x.ScreenNumber).OrderBy(x => x.Cells))
                {
                    // Only groups present in both cells are compared. A current group with no
                    // previous match gets null and is skipped, since the added pass already
                    // recorded it.
                    ECM_Deployment_History_OptionGroup previousOptionGroupRecord = GetPreviousOptionGroup(previousCell, optionGroupRecord.ButtonModifierId);

                    if (previousOptionGroupRecord != null)
                    {
                        
                        // Each ChangeTrackingInfo returned becomes its own row carrying its
                        // NewValue, OldValue and SourceColumn; a null or empty result means
                        // nothing to record for this group.
                        IEnumerable<ChangeTrackingInfo> optionGroupChanges = CompareObjects<ECM_Deployment_History_OptionGroup>(optionGroupRecord, previousOptionGroupRecord);

                        if (optionGroupChanges != null && optionGroupChanges.Any())
                        {
                            foreach (var change in optionGroupChanges)
                            {
                                // Rows use the current group's ButtonModifierId and ScreenNumber,
                                // so a group whose ScreenNumber changed is reported under the new
                                // screen number.
                                LogChangeTrackingInfo(
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().DeploymentId,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().ConceptId,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().ConceptName,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().SiteId,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().SiteName,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName,
                                                       currentCell.ECM_Deployment_History_OrderScreen.First()
                                                       .ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                                                       "Option Group change",
                                                       optionGroupRecord.ButtonModifierId,
                                                       optionGroupRecord.ScreenNumber,
                                                       null,
                                                       change.NewValue,
                                                       change.OldValue,
                                                       change.SourceColumn,
                                                       "ECM_Deployment_History_OptionGroups");

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // One exception here, such as an empty order-screen collection, stops comparison
                // of all remaining groups in the cell.
                _logger.Error(ex);
            }
        }

        private ECM_Deployment_History_OptionGroup GetPreviousOptionGroup(
            ECM_Deployment_History_Cell previousCell, Guid buttonModifierId)
        {
            try
            {
                // When the previous cell holds several groups with the same ButtonModifierId, the
                // sort picks the one with the lowest Cells, then ScreenNumber, then Type. Only
                // that one is compared and the others are ignored.
                return previousCell.ECM_Deployment_History_OptionGroup.ToList()
                    .OrderBy(x => x.Type).OrderBy(x => x.ScreenNumber).OrderBy(x => x.Cells)
                    .Where(x => x.ButtonModifierId == buttonModifierId).FirstOrDefault();
            }
            catch
            {
                // Null makes the caller treat the group as unmatched, so an error here silently
                // skips its comparison.
                return null;
            }
        }
    }
}
