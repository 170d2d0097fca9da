/*
 * Compares a site's tax rates between two deployment history snapshots and writes a
 * change-tracking record for each tax rate that was added, removed or altered. ProcessTaxRates
 * loads both sets of site tax rate links from the repository and, when the current set is
 * non-empty, runs the added, removed and changed passes in that order over the same two
 * collections. Added and removed rates are found by TaxRateId membership alone. Changed rates are
 * found by pooling both sets, keeping rows with no identical partner, and then diffing each
 * against its previous-deployment counterpart. Every record takes its deployment, concept and site
 * details from the first current link.
 */
using CALVITRA.Entities.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// Holds no state of its own; it works through the repository, logger, LogChangeTrackingInfo
    /// and CompareObjects members reached through Common.
    /// </summary>
    public class ChangeTrackingTaxRates : Common
    {
        /// <summary>
        /// siteId selects which site's links are read from each deployment, and previousDeployment
        /// is passed on so changed rates can be looked up in its own link collection.
        /// </summary>
        public void ProcessTaxRates(ECM_Deployment_History currentDeployment,
            ECM_Deployment_History previousDeployment, Guid siteId)
        {
            // Any exception, including one from a null deployment argument, is logged and
            // swallowed, so callers get no signal that tracking failed.
            try
            {
                //get the tax rates for both deployments
                IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates =
                    _DeploymentHistoryRepository.GetSiteTaxRates(currentDeployment.DeploymentId, siteId);

                // The previous set is not checked here. When it is empty, every current rate is
                // reported as added and none as removed or changed.
                IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates =
                    _DeploymentHistoryRepository.GetSiteTaxRates(previousDeployment.DeploymentId, siteId);

                // if it returns null for the current site, then there is no need to find out any changes.
                if (currentSiteTaxRates != null && currentSiteTaxRates.Any())
                {
                    // Each pass enumerates both sequences again, and First() is read once for
                    // every field of every logged record, so the repository results are enumerated
                    // many times.
                    ProcessNewTaxRates(currentSiteTaxRates, previousSiteTaxRates);
                    ProcessRemovedTaxRates(currentSiteTaxRates, previousSiteTaxRates);
                    ProcessChangedTaxRates(previousDeployment, currentSiteTaxRates, previousSiteTaxRates);
                }
                // else just return
                return;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        private void ProcessNewTaxRates(IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates,
            IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates)
        {
            try
            {
                // get the tax rates that exist in the current deployment only
                IEnumerable<ECM_Deployment_History_TaxRate> addedTaxRates =
                    GetNewTaxRates(currentSiteTaxRates, previousSiteTaxRates);

                // if the current deployment contains tax rates that the previous deployment doesn't
                //process these as new or added tax rates
                if (addedTaxRates != null && addedTaxRates.Any())
                {
                    // The links were requested for one deployment and one site, so the first
                    // current link stands for all of them. The tax rate's Name goes in as the new
                    // value, with no old value.
                    foreach (ECM_Deployment_History_TaxRate addedTaxRate in addedTaxRates)
                    {
                        // capture the tracking information
                        LogChangeTrackingInfo(
                            currentSiteTaxRates.First().DeploymentId,
                            currentSiteTaxRates.First().ConceptId,
                            currentSiteTaxRates.First().ConceptName,
                            currentSiteTaxRates.First().SiteId,
                            currentSiteTaxRates.First().SiteName,
                            currentSiteTaxRates.First().SiteNumber,
                            currentSiteTaxRates.First().ECM_Deployment_History.DeploymentDate,
                            currentSiteTaxRates.First().ECM_Deployment_History.DeploymentReason,
                            currentSiteTaxRates.First().ECM_Deployment_History.DeploymentUserName,
                            currentSiteTaxRates.First().ECM_Deployment_History.EffectiveDate,
                            "Tax Rate Added",
                            addedTaxRate.TaxRateId,
                            addedTaxRate.TaxRateNumber,
                            null,
                            addedTaxRate.Name,
                            null,
                            "Description",
                            "ECM_Deployment_History_TaxRates");
                    }
                }
                // else just return
                return;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Compares by TaxRateId only. Example: current ids {1, 2, 3} and previous ids {1, 2} give
        /// rate 3, even if rates 1 or 2 changed in other fields.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_TaxRate> GetNewTaxRates(
            IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates,
            IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates)
        {
            try
            {
                // ToList runs the query inside the try, so a null argument or a link without a tax
                // rate throws here and yields null, which the caller treats as nothing added.
                return currentSiteTaxRates.Where(x1 => !previousSiteTaxRates.Any(x2 => x2.ECM_Deployment_History_TaxRate.TaxRateId == x1.ECM_Deployment_History_TaxRate.TaxRateId))
                .Select(x => x.ECM_Deployment_History_TaxRate)
                .ToList();
            }
            catch { return null; }
        }

        private void ProcessRemovedTaxRates(IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates,
            IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates)
        {
            try
            {
                // get the tax rates that exist in previous deployment only
                IEnumerable<ECM_Deployment_History_TaxRate> removedTaxRates
                    = GetRemovedTaxRates(currentSiteTaxRates, previousSiteTaxRates);

                // if the previous deployment contains tax rates that the current deployment doesn't
                //process these as removed tax rates
                if (removedTaxRates != null && removedTaxRates.Any())
                {
                    // Removed rates are still logged with the current deployment's details,
                    // carrying the removed rate's id, number and Name as the new value.
                    foreach (ECM_Deployment_History_TaxRate removedTaxRate in removedTaxRates)
                    {
                        // capture the tracking information
                        LogChangeTrackingInfo(
                            currentSiteTaxRates.First().DeploymentId,
                            currentSiteTaxRates.First().ConceptId,
                            currentSiteTaxRates.First().ConceptName,
                            currentSiteTaxRates.First().SiteId,
                            currentSiteTaxRates.First().SiteName,
                            currentSiteTaxRates.First().SiteNumber,
                            currentSiteTaxRates.First().ECM_Deployment_History.DeploymentDate,
                            currentSiteTaxRates.First().ECM_Deployment_History.DeploymentReason,
                            currentSiteTaxRates.First().ECM_Deployment_History.DeploymentUserName,
                            currentSiteTaxRates.First().ECM_Deployment_History.EffectiveDate,
                            "Tax Rate Removed",
                            removedTaxRate.TaxRateId,
                            removedTaxRate.TaxRateNumber,
                            null,
                            removedTaxRate.Name,
                            null,
                            "Description",
                            "ECM_Deployment_History_TaxRates");
                    }
                }
                // else just return
                return;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Mirror of GetNewTaxRates with the roles swapped. Example: previous ids {1, 2, 4} and
        /// current ids {1, 2, 3} give rate 4.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_TaxRate> GetRemovedTaxRates(
            IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates,
            IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates)
        {
            try
            {
                return previousSiteTaxRates.Where(x1 => !currentSiteTaxRates.
                Any(x2 => x2.ECM_Deployment_History_TaxRate.TaxRateId == x1.ECM_Deployment_History_TaxRate.TaxRateId))
                .Select(x => x.ECM_Deployment_History_TaxRate)
                .ToList();
            }
            catch { return null; }
        }

        /// <summary>
        /// Reports field-level differences for rates present in both deployments, one record per
        /// differing field.
        /// </summary>
        private void ProcessChangedTaxRates(ECM_Deployment_History previousDeployment,
            IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates,
            IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates)
        {
            try
            {
                // get the tax rates of the current deployment that differ from the previous deployment
                IEnumerable<ECM_Deployment_History_TaxRate> changedTaxRates =
                    GetChangedTaxRates(currentSiteTaxRates, previousSiteTaxRates);

                // if there are any changed tax rates then cycle through them
                if (changedTaxRates != null && changedTaxRates.Any())
                {
                    ECM_Deployment_History_TaxRate previousTaxRate = null;
                    IEnumerable<ChangeTrackingInfo> resultSet = null;

                    // changedTaxRates also holds rates newly added in this deployment, since they
                    // have no identical partner either. GetPreviousTaxRate returns null for them,
                    // so they are skipped here and reported only by the added pass.
                    foreach (ECM_Deployment_History_TaxRate currentTaxRate in changedTaxRates)
                    {
                        // get previous tax rate from previous deployment
                        previousTaxRate = GetPreviousTaxRate(previousDeployment, currentTaxRate);

                        // if the previous tax rate is found then get the changes
                        if (previousTaxRate != null)
                        {
                            // compare the two tax rates and get a list of changed elements
                            resultSet = this.CompareObjects<ECM_Deployment_History_TaxRate>(
                                currentTaxRate, previousTaxRate);

                            // if there are any changes get the list populated
                            if (resultSet != null && resultSet.Any())
                            {
                                // Each item names the source column and carries the new and old
                                // values produced by CompareObjects for this pair.
                                foreach (var item in resultSet)
                                {
                                    // capture the tracking information
                                    LogChangeTrackingInfo(
                                        currentSiteTaxRates.First().DeploymentId,
                                        currentSiteTaxRates.First().ConceptId,
                                        currentSiteTaxRates.First().ConceptName,
                                        currentSiteTaxRates.First().SiteId,
                                        currentSiteTaxRates.First().SiteName,
                                        currentSiteTaxRates.First().SiteNumber,
                                        currentSiteTaxRates.First().ECM_Deployment_History.DeploymentDate,
                                        currentSiteTaxRates.First().ECM_Deployment_History.DeploymentReason,
                                        currentSiteTaxRates.First().ECM_Deployment_History.DeploymentUserName,
                                        currentSiteTaxRates.First().ECM_Deployment_History.EffectiveDate,
                                        "Tax Rate Change",
                                        currentTaxRate.TaxRateId,
                                        currentTaxRate.TaxRateNumber,
                                        null,
                                        item.NewValue,
                                        item.OldValue,
                                        item.SourceColumn,
                                        "ECM_Deployment_History_TaxRates");
                                }
                            }
                        }
                    }
                }
                // else just return
                return;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when nothing is unmatched; ProcessChangedTaxRates
        /// handles both the same way.
        /// </summary>
        private IEnumerable<ECM_Deployment_History_TaxRate> GetChangedTaxRates(
            IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates,
            IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates)
        {
            try
            {
                IEnumerable<Guid> unmatchedItemIds = GetUnmatchedItemIds(currentSiteTaxRates, previousSiteTaxRates);

                // Check to see if there are any unmatched tax rates otherwise return null
                if (unmatchedItemIds != null && unmatchedItemIds.Any())
                {
                    // Keeps only the unmatched ids that belong to current-deployment rows, so each
                    // changed rate is listed once, in its current form.
                    return currentSiteTaxRates
                        .Where(x => unmatchedItemIds.Contains(x.DeploymentTaxRateId))
                        .Select(x => x.ECM_Deployment_History_TaxRate)
                        .ToList();
                }
                else { return null; }
            }
            catch { return null; }
        }

        private IEnumerable<Guid> GetUnmatchedItemIds(
           IEnumerable<ECM_Deployment_History_Site_TaxRates> currentSiteTaxRates,
           IEnumerable<ECM_Deployment_History_Site_TaxRates> previousSiteTaxRates)
        {
            try
            {
                // Projects each link to its tax rate so that rows from both deployments can be
                // pooled in one sequence.
                IEnumerable<ECM_Deployment_History_TaxRate> currentSiteTaxRatesList =
                    currentSiteTaxRates.Select(x => x.ECM_Deployment_History_TaxRate);

                IEnumerable<ECM_Deployment_History_TaxRate> previousSiteTaxRatesList =
                    previousSiteTaxRates.Select(x => x.ECM_Deployment_History_TaxRate);

                IEnumerable<ECM_Deployment_History_TaxRate> concatedSiteTaxRates =
                    currentSiteTaxRatesList.Concat(previousSiteTaxRatesList);

                // Rows that agree on TaxRateId, TaxRateNumber, Name, Description and Rate fall
                // into one group of two and drop out; a group of one means the row has no
                // identical partner. Example: current A(id 1, Rate 5) and B(id 2, Rate 7) against
                // previous A(id 1, Rate 5) and B(id 2, Rate 8) give the groups {A, A}, {B7} and
                // {B8}, so the DeploymentTaxRateIds of both B rows are returned. Two identical
                // rows within one deployment also pair up and count as matched.
                return concatedSiteTaxRates
                    .GroupBy(g => new { g.TaxRateId, g.TaxRateNumber, g.Name, g.Description, g.Rate })
                    .Where(g => g.Count().Equals(1))
                    .Select(g => g.First().DeploymentTaxRateId)
                    .Distinct().ToList();
            }
            catch { return null; }
        }

        /// <summary>
        /// Takes the site from the current rate's first site link, then finds the previous
        /// deployment's link for that site and TaxRateId.
        /// </summary>
        private ECM_Deployment_History_TaxRate GetPreviousTaxRate(
            ECM_Deployment_History previousDeployment, ECM_Deployment_History_TaxRate currentTaxRate)
        {
            try
            {
                // ToList loads the previous deployment's whole link collection before filtering in
                // memory. When no link matches, FirstOrDefault yields null and reading its tax
                // rate throws. The catch then returns null, which the caller treats as having no
                // counterpart.
                return previousDeployment.ECM_Deployment_History_Site_TaxRates.ToList()
                    .Where(x => x.SiteId == currentTaxRate.ECM_Deployment_History_Site_TaxRates.First().SiteId)
                    .Where(x => x.ECM_Deployment_History_TaxRate.TaxRateId == currentTaxRate.TaxRateId)
                    .FirstOrDefault().ECM_Deployment_History_TaxRate;
            }
            catch { return null; }
        }
    }
}
