/*
 * Records, for one order screen, how its cells differ between the previous and current deployment,
 * writing one change-tracking row per difference through the inherited LogChangeTrackingInfo.
 * ProcessCells runs three passes in turn: cells whose ButtonId appears only in the current screen,
 * cells whose ButtonId appears only in the previous screen, and cells present in both. The cells
 * present in both are compared property by property and then handed to the option-group and
 * coupon-group trackers. Every row takes its deployment, concept and site details from the first
 * site link of the current screen. Each pass catches and logs its own exceptions, so a failure in
 * one pass still lets the later passes run.
 */
using CALVITRA.Entities.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// Derives from Common for its logger, LogChangeTrackingInfo and CompareObjects; each instance
    /// creates its own repository, which is released when the instance is disposed.
    /// </summary>
    public class ChangeTrackingCells : Common
    {
        /// <summary>
        /// Both screens and their cell collections must be non-null; a null here throws at the
        /// count check and is only logged, so no pass runs.
        /// </summary>
        public void ProcessCells(ECM_Deployment_History_OrderScreen currentOrderScreen, ECM_Deployment_History_OrderScreen previousOrderScreen)
        {
            try
            {
                // Nothing is logged only when neither screen has cells, so removing every cell
                // from a screen still records its "Cell Removed" rows.
                if (currentOrderScreen.ECM_Deployment_History_Cell.Count > 0 || previousOrderScreen.ECM_Deployment_History_Cell.Count > 0)
                {
                    ProcessNewCells(currentOrderScreen, previousOrderScreen);
                    ProcessRemovedCells(currentOrderScreen, previousOrderScreen);
                    ProcessChangedCells(currentOrderScreen, previousOrderScreen);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }

        }

        private void ProcessNewCells(ECM_Deployment_History_OrderScreen currentOrderScreen, ECM_Deployment_History_OrderScreen previousOrderScreen)
        {

            try
            {
                // GetNewCells returns null when its query throws, and the check below treats that
                // like an empty list, so no rows are written.
                var newCells = GetNewCells(currentOrderScreen, previousOrderScreen);
                if (newCells != null && newCells.Any())
                {
                    // If the current screen has no site link, First throws on the first cell; the
                    // catch below logs it and no further new cells are recorded.
                    foreach (var cell in newCells)
                    {
                        //Create Tracking Records
                        LogChangeTrackingInfo(currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().DeploymentId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ConceptId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ConceptName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                            currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                            "New Cell Added", cell.ButtonId, cell.CellNumber, null, cell.CellName, null, "CellName", "ECM_Deployment_History_Cells");
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }
        /// <summary>
        /// Selects the current cells whose ButtonId matches no previous cell; since only ButtonId
        /// is matched, a button moved to another cell number is not new. ToList runs the query
        /// here, so a throw lands in this catch and the caller's Any and foreach do not run it
        /// again.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_Cell> GetNewCells(ECM_Deployment_History_OrderScreen currentOrderScreen, ECM_Deployment_History_OrderScreen previousOrderScreen)
        {
            try
            {
                var result = (from x in currentOrderScreen.ECM_Deployment_History_Cell
                              where !previousOrderScreen.ECM_Deployment_History_Cell.Any(x2 => x2.ButtonId == x.ButtonId)
                              select x).ToList();
                return result;
            }
            catch
            {
                return null;
            }
        }

        private void ProcessRemovedCells(ECM_Deployment_History_OrderScreen currentOrderScreen, ECM_Deployment_History_OrderScreen previousOrderScreen)
        {
            try
            {
                var removedCells = GetRemovedCells(currentOrderScreen, previousOrderScreen);
                if (removedCells != null && removedCells.Any())
                {
                    // Removed cells are logged with the current screen's site and deployment
                    // details, with the old CellName as the original value and no new value.
                    foreach (var cell in removedCells)
                    {
                        //Create Tracking Records
                        LogChangeTrackingInfo(currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().DeploymentId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ConceptId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ConceptName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                            currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                            "Cell Removed", cell.ButtonId, cell.CellNumber, null, null, cell.CellName, "CellName", "ECM_Deployment_History_Cells");
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Mirror of GetNewCells: the previous cells whose ButtonId matches no current cell, or
        /// null if the query throws.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_Cell> GetRemovedCells(ECM_Deployment_History_OrderScreen currentOrderScreen, ECM_Deployment_History_OrderScreen previousOrderScreen)
        {
            try
            {
                var result = (from x in previousOrderScreen.ECM_Deployment_History_Cell
                              where !currentOrderScreen.ECM_Deployment_History_Cell.Any(x2 => x2.ButtonId == x.ButtonId)
                              select x).ToList();
                return result;
            }
            catch
            {
                return null;
            }
        }

        private void ProcessChangedCells(ECM_Deployment_History_OrderScreen currentOrderScreen, ECM_Deployment_History_OrderScreen previousOrderScreen)
        {
            try
            {
                // Only cells found in both screens are compared here; a current cell whose
                // ButtonId is absent from the previous screen gets null from GetPreviousCell and
                // is skipped, being the concern of ProcessNewCells.
                foreach (var cCell in currentOrderScreen.ECM_Deployment_History_Cell)
                {
                    // Cells match on ButtonId and CellNumber, else on ButtonId alone, so a button
                    // that moved to another cell number is compared and its move is recorded.
                    var pCell = GetPreviousCell(previousOrderScreen, cCell.ButtonId, cCell.CellNumber);
                    if (pCell != null)
                    {
                        // CompareObjects skips Guid properties such as ButtonId and compares the
                        // rest; for example, if button B sat in cell 3 before and sits in cell 5
                        // now, GetPreviousCell falls back to the old cell and this yields
                        // CellNumber with old value "3" and new value "5".
                        var result = CompareObjects<ECM_Deployment_History_Cell>(cCell, pCell);

                        // A null result means the comparison threw and was logged; then no Cell
                        // Change rows are written, but the option and coupon groups below are
                        // still processed.
                        if (result != null && result.Any())
                        {
                            foreach (var c in result)
                            {
                                //Create Tracking Records
                                LogChangeTrackingInfo(currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().DeploymentId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ConceptId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ConceptName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteId, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().SiteNumber,
                         currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentDate, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentReason, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.DeploymentUserName, currentOrderScreen.ECM_Deployment_History_Site_OrderScreens.First().ECM_Deployment_History.EffectiveDate,
                         "Cell Change", cCell.ButtonId, cCell.CellNumber, null, c.NewValue, c.OldValue, c.SourceColumn, "ECM_Deployment_History_Cells");
                            }
                        }

                        // A fresh tracker is created for each matched pair and given the current
                        // cell first and the previous cell second, the same order used for the
                        // cell comparison.
                        var optionGroup = new ChangeTrackingOptionGroups();
                        optionGroup.ProcessOptionGroups(cCell, pCell);

                        var couponGroup = new ChangeTrackingCouponGroups();
                        couponGroup.ProcessCouponGroups(cCell, pCell);
                    }
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

   
        /// <summary>
        /// Returns the first match when several previous cells share ButtonId and CellNumber, else
        /// the first previous cell with the ButtonId, and null when none match or the query throws.
        /// </summary>
        private ECM_Deployment_History_Cell GetPreviousCell(ECM_Deployment_History_OrderScreen previousOrderScreen, Guid buttonId, int? cellNumber)
        {
            try
            {
                // cellNumber is an int?, so a current cell with no number first looks for a
                // previous cell with the same ButtonId whose number is also null.
                var previousCell = previousOrderScreen.ECM_Deployment_History_Cell.Where(x => (x.ButtonId == buttonId)).Where(x => x.CellNumber == cellNumber).FirstOrDefault()
                    ?? previousOrderScreen.ECM_Deployment_History_Cell.FirstOrDefault(x => x.ButtonId == buttonId);
                return previousCell;
            }
            catch
            {
                return null;
            }
        }

    }
}
