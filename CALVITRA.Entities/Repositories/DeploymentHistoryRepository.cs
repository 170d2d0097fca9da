/*
 * Reads and maintains deployment history rows through one Entity Framework context that each
 * repository instance creates and owns. Query methods filter one of five per-site detail sets by
 * deployment, and sometimes also by site. Depending on the method, they test whether rows exist,
 * list the distinct site ids, or load the rows. Other methods select expired deployments using
 * per-type retention cutoffs, find the latest earlier deployment that touched a site, and add or
 * remove history rows. Every method except the constructor and Dispose catches its own exceptions,
 * logs them and returns a default rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using log4net;
using CALVITRA.Entities.DatabaseContext;
using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Repositories
{
    /// <summary>
    /// Each instance holds its own context for its whole lifetime, so callers should dispose the
    /// repository when done. Tracked entities and any failed changes stay with that instance until
    /// it is disposed.
    /// </summary>
    public class DeploymentHistoryRepository : IDeploymentHistoryRepository, IDisposable
    {
        /// <summary>
        /// Created with the instance and shared by every method. Rows loaded by one call stay
        /// tracked, and a later Find or query in the same instance returns those same objects.
        /// </summary>
        readonly DeploymentHistoryContext _deploymentHistoryContext = new DeploymentHistoryContext();
        /// <summary>
        /// One logger is shared by all instances. It is keyed to this class's type, which is
        /// resolved through reflection at type initialisation.
        /// </summary>
        private static readonly ILog _logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public DeploymentHistoryRepository()
        {
            // With automatic change detection off, edits to already tracked objects are not
            // noticed by SaveChanges unless an entry's state is set explicitly. The save retry
            // sets Modified for this reason. Add and Remove still mark their entities directly.
            _deploymentHistoryContext.Configuration.AutoDetectChangesEnabled = false;
            // SaveChanges skips Entity Framework's entity validation, so invalid values only
            // surface as database errors inside the try blocks.
            _deploymentHistoryContext.Configuration.ValidateOnSaveEnabled = false;
            // Command timeout is set to the largest int, so a long maintenance or history query is
            // not cut off by the default timeout.
            _deploymentHistoryContext.Database.CommandTimeout = Int32.MaxValue;
        }

        public ECM_Deployment_History DeploymentById(Guid deploymentId)
        {
            try
            {
                // Returns the first row whose key matches, or null when none exists. A failed
                // query also yields null through the catch, so callers cannot tell a missing row
                // from an error.
                var value = _deploymentHistoryContext.ECM_Deployment_History.Where(x => x.DeploymentId == deploymentId).FirstOrDefault();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // The null here is the same value a missing row gives, which keeps the method from
                // throwing.
                return null;
            }
        }

        public bool SiteOrderScreensAny(Guid deploymentId)
        {
            try
            {
                // Any is translated to an existence test, so no rows are loaded. A false result
                // means either no order screen rows for the deployment or a failed query.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_OrderScreens.Where(x => x.DeploymentId == deploymentId).Any();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }

        public bool SiteMenusAny(Guid deploymentId)
        {
            try
            {
                // Same existence test as the order screen check, applied to the menu rows of the
                // deployment.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_Menus.Where(x => x.DeploymentId == deploymentId).Any();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }

        public bool SiteItemUpdatesAny(Guid deploymentId)
        {
            try
            {
                // Same existence test, over item update rows. Errors are reported as false.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_ItemUpdates.Where(x => x.DeploymentId == deploymentId).Any();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }

        public bool SiteMenuItemsAny(Guid deploymentId)
        {
            try
            {
                // Same existence test, over menu item rows. Errors are reported as false.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_MenuItems.Where(x => x.DeploymentId == deploymentId).Any();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }

        public bool SiteTaxRatesAny(Guid deploymentId)
        {
            try
            {
                // Same existence test, over tax rate rows. Errors are reported as false.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_TaxRates.Where(x => x.DeploymentId == deploymentId).Any();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }

        public IEnumerable<Guid> GetOrderScreenSitesList(Guid deploymentId)
        {
            try
            {
                // Projects to site ids and removes duplicates in the query. For example, rows for
                // sites A, A and B give [A, B]. ToList runs the query inside the try, so database
                // errors reach the catch instead of surfacing later when the caller enumerates.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_OrderScreens.Where(x => x.DeploymentId == deploymentId).Select(x => x.SiteId).Distinct().ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // A failure returns null, while a deployment with no rows returns an empty list.
                // Callers can tell the two apart only by checking for null.
                return null;
            }
        }

        public IEnumerable<Guid> GetMenuSitesList(Guid deploymentId)
        {
            try
            {
                // Same distinct-site projection, over menu rows.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_Menus.Where(x => x.DeploymentId == deploymentId).Select(x => x.SiteId).Distinct().ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Guid> GetItemUpdateSitesList(Guid deploymentId)
        {
            try
            {
                // Same distinct-site projection, over item update rows.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_ItemUpdates.Where(x => x.DeploymentId == deploymentId).Select(x => x.SiteId).Distinct().ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Guid> GetMenuItemSitesList(Guid deploymentId)
        {
            try
            {
                // Same distinct-site projection, over menu item rows.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_MenuItems.Where(x => x.DeploymentId == deploymentId).Select(x => x.SiteId).Distinct().ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<Guid> GetTaxRateSitesList(Guid deploymentId)
        {
            try
            {
                // Same distinct-site projection, over tax rate rows.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_TaxRates.Where(x => x.DeploymentId == deploymentId).Select(x => x.SiteId).Distinct().ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ECM_Deployment_History_Site_OrderScreens> GetSiteOrderScreens(Guid deploymentId, Guid siteId)
        {
            try
            {
                // The two Where calls combine into one AND filter, returning every order screen
                // row for that deployment and site pair. The result is empty when the pair has
                // none, and null only on failure.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_OrderScreens.Where(x => x.DeploymentId == deploymentId).Where(x => x.SiteId == siteId).ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ECM_Deployment_History_Site_Menus> GetSiteMenus(Guid deploymentId, Guid siteId)
        {
            try
            {
                // Loads all menu rows for the deployment and site pair. The rows stay tracked by
                // this repository's context.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_Menus.Where(x => x.DeploymentId == deploymentId).Where(x => x.SiteId == siteId).ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ECM_Deployment_History_Site_ItemUpdates> GetSiteItemUpdates(Guid deploymentId, Guid siteId)
        {
            try
            {
                // Loads all item update rows for the deployment and site pair.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_ItemUpdates.Where(x => x.DeploymentId == deploymentId).Where(x => x.SiteId == siteId).ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ECM_Deployment_History_Site_MenuItems> GetSiteMenuItems(Guid deploymentId, Guid siteId)
        {
            try
            {
                // Loads all menu item rows for the deployment and site pair.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_MenuItems.Where(x => x.DeploymentId == deploymentId).Where(x => x.SiteId == siteId).ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public IEnumerable<ECM_Deployment_History_Site_TaxRates> GetSiteTaxRates(Guid deploymentId, Guid siteId)
        {
            try
            {
                // Loads all tax rate rows for the deployment and site pair.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_TaxRates.Where(x => x.DeploymentId == deploymentId).Where(x => x.SiteId == siteId).ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public int GetSiteDeploymentNumberOfTotal(Guid deploymentId)
        {
            try
            {
                // Counts distinct sites in the menu item rows of the deployment. For example, rows
                // for sites A, A and B give 2. The count runs in the database without loading
                // rows.
                var value = _deploymentHistoryContext.ECM_Deployment_History_Site_MenuItems.Where(x => x.DeploymentId == deploymentId).Select(x => x.SiteId).Distinct().Count();

                // Only when no menu item sites are found does the count fall back to distinct
                // sites in the tax rate rows. A deployment with menu items is never counted by its
                // tax rates.
                if (value == 0)
                    value = _deploymentHistoryContext.ECM_Deployment_History_Site_TaxRates.Where(x => x.DeploymentId == deploymentId).Select(x => x.SiteId).Distinct().Count();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // Zero is returned on failure, which matches the result for a deployment that has
                // no rows in either set.
                return 0;
            }
        }

        public List<ECM_Deployment_History> DeploymentHistoryMaintenanceList(double deployAllRetentionPeriod, double deployItemsAndPricesRetentionPeriod, double updatePricesOnlyRetentionPeriod, double taxRatesRetentionPeriod)
        {
            try
            {
                // Each cutoff is today's midnight shifted by the given number of days. For
                // example, a period of -30 gives midnight thirty days before today, and a positive
                // period moves the cutoff into the future. The time of day is dropped before the
                // shift.
                var deployAllTargetDate = DateTime.Now.Date.AddDays(deployAllRetentionPeriod);
                var deployItemsAndPricesTargetDate = DateTime.Now.Date.AddDays(deployItemsAndPricesRetentionPeriod);
                var updatePricesOnlyTargetDate = DateTime.Now.Date.AddDays(updatePricesOnlyRetentionPeriod);
                var taxRatesTargetDate = DateTime.Now.Date.AddDays(taxRatesRetentionPeriod);

                // Each of the four queries keeps rows strictly earlier than its own cutoff and of
                // one exact deployment type string. A type matching none of the four strings is
                // never returned.
                var deployAll = _deploymentHistoryContext.ECM_Deployment_History.Where(x => x.DeploymentDate < deployAllTargetDate).Where(x => x.DeploymentType.Equals("DeployAll")).ToList();
                var deployItemsAndPrices = _deploymentHistoryContext.ECM_Deployment_History.Where(x => x.DeploymentDate < deployItemsAndPricesTargetDate).Where(x => x.DeploymentType.Equals("DeployItemsAndPrices")).ToList();
                var updatePricesOnly = _deploymentHistoryContext.ECM_Deployment_History.Where(x => x.DeploymentDate < updatePricesOnlyTargetDate).Where(x => x.DeploymentType.Equals("UpdatePricesOnly")).ToList();
                var taxRates = _deploymentHistoryContext.ECM_Deployment_History.Where(x => x.DeploymentDate < taxRatesTargetDate).Where(x => x.DeploymentType.Equals("TaxRates")).ToList();

                // The four types are disjoint, so Union only merges the lists. The result is then
                // sorted oldest first. Within one context, the same key maps to the same tracked
                // object.
                var value = deployAll.Union(deployItemsAndPrices).Union(updatePricesOnly).Union(taxRates).OrderBy(x => x.DeploymentDate).ToList();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // On failure the whole list is null, even if some of the four queries had already
                // succeeded.
                return null;
            }
        }

        public ECM_Deployment_History PreviousSiteOrderScreensDeployment(Guid siteId, DateTime deploymentDate)
        {
            try
            {
                // SelectMany pairs each deployment with each of its order screen rows for the
                // site, so only deployments that touched the site remain. Of those strictly
                // earlier than the given date, the latest is returned. For example, with
                // deployments on the 1st and 5th and a date of the 5th, the one from the 1st is
                // returned. The result is null when none exists.
                var value = _deploymentHistoryContext.ECM_Deployment_History.SelectMany(d => d.ECM_Deployment_History_Site_OrderScreens.Where(x => x.SiteId == siteId), (d, m) => new { d, m }).Where(x => x.d.DeploymentDate < deploymentDate).OrderByDescending(x => x.d.DeploymentDate).Select(x => x.d).FirstOrDefault();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public ECM_Deployment_History PreviousSiteMenuItemsDeployment(Guid siteId, DateTime deploymentDate)
        {
            try
            {
                // Same search for the latest earlier deployment, driven by menu item rows for the
                // site.
                var value = _deploymentHistoryContext.ECM_Deployment_History.SelectMany(d => d.ECM_Deployment_History_Site_MenuItems.Where(x => x.SiteId == siteId), (d, m) => new { d, m }).Where(x => x.d.DeploymentDate < deploymentDate).OrderByDescending(x => x.d.DeploymentDate).Select(x => x.d).FirstOrDefault();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public ECM_Deployment_History PreviousSiteMenusDeployment(Guid siteId, DateTime deploymentDate)
        {
            try
            {
                // Same search for the latest earlier deployment, driven by menu rows for the site.
                var value = _deploymentHistoryContext.ECM_Deployment_History.SelectMany(d => d.ECM_Deployment_History_Site_Menus.Where(x => x.SiteId == siteId), (d, m) => new { d, m }).Where(x => x.d.DeploymentDate < deploymentDate).OrderByDescending(x => x.d.DeploymentDate).Select(x => x.d).FirstOrDefault();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public ECM_Deployment_History PreviousSiteItemUpdatesDeployment(Guid siteId, DateTime deploymentDate)
        {
            try
            {
                // Same search for the latest earlier deployment, driven by item update rows for
                // the site.
                var value = _deploymentHistoryContext.ECM_Deployment_History.SelectMany(d => d.ECM_Deployment_History_Site_ItemUpdates.Where(x => x.SiteId == siteId), (d, m) => new { d, m }).Where(x => x.d.DeploymentDate < deploymentDate).OrderByDescending(x => x.d.DeploymentDate).Select(x => x.d).FirstOrDefault();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public ECM_Deployment_History PreviousSiteTaxRatesDeployment(Guid siteId, DateTime deploymentDate)
        {
            try
            {
                // Same search for the latest earlier deployment, driven by tax rate rows for the
                // site.
                var value = _deploymentHistoryContext.ECM_Deployment_History.SelectMany(d => d.ECM_Deployment_History_Site_TaxRates.Where(x => x.SiteId == siteId), (d, m) => new { d, m }).Where(x => x.d.DeploymentDate < deploymentDate).OrderByDescending(x => x.d.DeploymentDate).Select(x => x.d).FirstOrDefault();

                return value;
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return null;
            }
        }

        public void DeleteDeploymentHistory(Guid deploymentId)
        {
            try
            {
                // Find looks for a tracked entity first and queries the database only when none is
                // tracked. When no row has the key it returns null, and the removal then throws
                // into the catch.
                ECM_Deployment_History value = _deploymentHistoryContext.ECM_Deployment_History.Find(deploymentId);
                _deploymentHistoryContext.ECM_Deployment_History.Remove(value);
                // The save issues the delete. Whether related detail rows are removed depends on
                // the model's cascade rules, which are not set here.
                _deploymentHistoryContext.SaveChanges();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // A failed delete is no longer tracked, so later saves don't retry it.
                foreach (var entry in _deploymentHistoryContext.ChangeTracker.Entries().Where(x => x.State != EntityState.Unchanged).ToList())
                    entry.State = EntityState.Detached;
            }
        }

        public void SaveDeploymentHistory(ECM_Deployment_History entity)
        {
            try
            {
                // Add marks the entity, and any untracked related objects reachable from it, as
                // Added. SaveChanges then inserts them in one call.
                _deploymentHistoryContext.ECM_Deployment_History.Add(entity);
                _deploymentHistoryContext.SaveChanges();
            }
            catch (Exception first)
            {
                try
                {
                    // The second attempt is made on the same context, which may still be tracking
                    // the entity in the Added state from the first attempt. Setting the state
                    // replaces that. When this attempt fails too, both errors are logged.
                    _deploymentHistoryContext.Entry(entity).State = EntityState.Modified;
                    _deploymentHistoryContext.SaveChanges();
                }
                catch (Exception ex)
                {
                    // If the retry succeeds, the first exception is dropped without being logged.
                    _logger.Error(first);
                    _logger.Error(ex);
                    // The failed graph is no longer tracked, so later saves on this context don't
                    // retry it.
                    foreach (var entry in _deploymentHistoryContext.ChangeTracker.Entries().Where(x => x.State != EntityState.Unchanged).ToList())
                        entry.State = EntityState.Detached;
                }
            }
        }

        public void SaveChangeTrackingData(ECM_Deployment_History_ChangeTracking entity)
        {
            try
            {
                _deploymentHistoryContext.ECM_Deployment_History_ChangeTracking.Add(entity);
                _deploymentHistoryContext.SaveChanges();
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                // Only this entity's entry is detached, unlike the other failure paths, which
                // detach every changed entry. The next save therefore does not try this insert
                // again.
                _deploymentHistoryContext.Entry(entity).State = EntityState.Detached;
            }
        }

        /// <summary>
        /// Disposes the context, which releases its connection.
        /// </summary>
        public void Dispose()
        {
            _deploymentHistoryContext.Dispose();
        }
    }
}
