/*
 * Compares the coupon groups of a current and a previous deployment history cell by CouponId and
 * logs each difference through LogChangeTrackingInfo. Groups only in the current cell are logged
 * as added, and groups only in the previous cell as removed. Groups in both are passed to
 * CompareObjects, and each returned entry is logged as a change. Every log row takes its
 * deployment and site context from the current cell's first order screen and that screen's first
 * site order screen. Each step catches its own exceptions, so a failure in one step does not stop
 * the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVITRA.Entities;
using CALVITRA.Entities.Models;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// Uses _logger, LogChangeTrackingInfo and CompareObjects from Common.
    /// </summary>
    public class ChangeTrackingCouponGroups : Common
    {
        //Process Entity to check for changes and log them
        public void ProcessCouponGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // Nothing is logged only when neither cell has coupon groups, so groups present
                // only in the previous snapshot are reported as removed.
                if (currentCell.ECM_Deployment_History_CouponGroup.Count > 0 || previousCell.ECM_Deployment_History_CouponGroup.Count > 0)
                {
                    // The three steps run in this order, each with its own try block. An exception
                    // in one step is logged there, and the next step still runs.
                    ProcessNewCouponGroups(currentCell, previousCell);
                    ProcessRemovedCouponGroups(currentCell, previousCell);
                    ProcessChangedCouponGroups(currentCell, previousCell);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller never learns that tracking
                // failed. For example, a null coupon group collection on either cell throws at the
                // Count check.
                _logger.Error(ex);
            }
        }

        private void ProcessNewCouponGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // A null result means the lookup itself threw. It is treated the same as having no
                // new groups.
                var newCouponGroups = this.GetNewCouponGroups(currentCell, previousCell);
                if (newCouponGroups != null && newCouponGroups.Any())
                {
                    foreach (var couponGroup in newCouponGroups)
                    {
                        // If the current cell has no order screen, or its first order screen has
                        // no site order screen, First throws. The catch below then logs it, and no
                        // additions are recorded.
                        LogChangeTrackingInfo(
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().DeploymentId,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ConceptId,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ConceptName,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteId,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteName,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                        "Coupon Group Added",
                        couponGroup.CouponId,
                        null,
                        null,
                        couponGroup.Type,
                        null,
                        "Type",
                        "ECM_Deployment_History_CouponGroups");

                    }

                }
            }
            catch (Exception ex)
            {
                // A throw here ends the loop, so groups after the failing one are not logged.
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Example: current {A, B} and previous {B, C} give {A}. Each current group is checked
        /// against the whole previous list, which is n times m comparisons. A CouponId repeated in
        /// the current cell is returned once for each copy.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_CouponGroup> GetNewCouponGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // ToList evaluates the query now, inside the try. An exception therefore reaches
                // the catch here rather than surfacing later in the caller's foreach.
                return
                (from x in currentCell.ECM_Deployment_History_CouponGroup
                 where previousCell.ECM_Deployment_History_CouponGroup.Any(x2 => x2.CouponId == x.CouponId) == false
                 select x).ToList();

            }
            catch { return null; }
        }

        private void ProcessRemovedCouponGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // As with additions, null means the lookup threw and nothing is logged.
                var removedCouponGroups = this.GetRemovedCouponGroups(currentCell, previousCell);
                if (removedCouponGroups != null && removedCouponGroups.Any())
                {
                    foreach (var couponGroup in removedCouponGroups)
                    {
                        // Removed groups exist only in the previous cell, but the context fields
                        // still come from the current cell's order screen. Logging a removal
                        // therefore also depends on the current cell having one.
                        LogChangeTrackingInfo(
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().DeploymentId,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ConceptId,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ConceptName,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteId,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteName,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName,
                        currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                        "Coupon Group Removed",
                        couponGroup.CouponId,
                        null,
                        null,
                        null,
                        couponGroup.Type.ToString(),
                        "Type",
                        "ECM_Deployment_History_CouponGroups");

                    }

                }
            }
            catch (Exception ex)
            {
                // A throw here ends the loop, so later removals go unlogged.
                _logger.Error(ex);
            }
        }
        
        /// <summary>
        /// This mirrors GetNewCouponGroups with the cells swapped. With current {A, B} and previous
        /// {B, C}, it gives {C}.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_CouponGroup> GetRemovedCouponGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                // ToList makes the query run within this try block.
                return
                (from x in previousCell.ECM_Deployment_History_CouponGroup
                 where currentCell.ECM_Deployment_History_CouponGroup.Any(x2 => x2.CouponId == x.CouponId) == false
                 select x).ToList();

            }
            catch { return null; }
        }

        /// <summary>
        /// Only groups whose CouponId appears in both cells reach CompareObjects. Additions and
        /// removals were already logged by the earlier steps.
        /// </summary>
        private void ProcessChangedCouponGroups(ECM_Deployment_History_Cell currentCell, ECM_Deployment_History_Cell previousCell)
        {
            try
            {
                foreach (var currentCouponGroup in currentCell.ECM_Deployment_History_CouponGroup)
                {
                    //Get the matched records from the previousCell's CouponGroup, based on the CouponGroup.Id
                    var previousCouponGroup = this.GetPreviousCouponGroup(previousCell, currentCouponGroup.CouponId);
                    // A null previous group means the group is new, or the lookup threw. Either
                    // way it is skipped here, because additions are handled by
                    // ProcessNewCouponGroups.
                    if (previousCouponGroup != null)
                    {
                        // The arguments go current first and previous second. Each returned entry
                        // is then logged with its NewValue as the new value and its OldValue as
                        // the old value, so swapping the arguments would reverse them in the log.
                        var changeInfo = this.CompareObjects(currentCouponGroup, previousCouponGroup);
                        // Null or empty means no differences to log for this group.
                        if (changeInfo != null && changeInfo.Any())
                        {
                            foreach (var info in changeInfo)
                            {
                                // Each entry returned by CompareObjects becomes its own log row,
                                // carrying the column name from SourceColumn.
                                LogChangeTrackingInfo(
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().DeploymentId,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ConceptId,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ConceptName,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteId,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteName,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName,
                                    currentCell.ECM_Deployment_History_OrderScreen.First().ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                                    "Coupon Group change",
                                    currentCouponGroup.CouponId,
                                    null,
                                    null,
                                    info.NewValue,
                                    info.OldValue,
                                    info.SourceColumn,
                                    "ECM_Deployment_History_CouponGroups");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // One exception stops the foreach. Coupon groups after the failing one are not
                // compared.
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the first previous group with the given CouponId, or null if there is none. If
        /// the previous cell holds duplicate CouponIds, only the first is compared.
        /// </summary>
        private ECM_Deployment_History_CouponGroup GetPreviousCouponGroup(ECM_Deployment_History_Cell previousCell, Guid couponId)
        {

            try
            {
                // The whole collection is copied to a list on every call, once for each current
                // coupon group.
                var previousList = previousCell.ECM_Deployment_History_CouponGroup.ToList();

                // FirstOrDefault returns null when there is no match. ProcessChangedCouponGroups
                // relies on that null to skip new groups.
                return previousList.Where(x => x.CouponId == couponId).FirstOrDefault();
            }
            catch { return null; }
        }
    }
}
