/*
 * For one deployment, the code works through five kinds of change in a fixed order: order screens,
 * menus, item updates, menu items and tax rates. For each kind, it asks the repository which sites
 * the deployment touched. For each such site it looks up that site's earlier deployment of the
 * same kind. It then hands the current deployment, the earlier one and the site id to a worker
 * class for that kind. All stages share the _CurrentDeployment field, which the entry method sets
 * before any stage runs. Every method catches and logs its own exceptions, so one failure does not
 * stop later sites or stages.
 */
using log4net;
using CALVITRA.Entities.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVITRA.Deployment
{
    /// <summary>
    /// The repository and logger used throughout are inherited from Common rather than declared
    /// here.
    /// </summary>
    public class ChangeTracking : Common
    {
        /// <summary>
        /// Holds the deployment for the run in progress, and every private method reads it. Outside
        /// ProcessChangeTrackingData it is null, and the stage methods would then fail on
        /// dereference. Two overlapping calls on one instance would overwrite each other's value.
        /// </summary>
        ECM_Deployment_History _CurrentDeployment = null;

        /// <summary>
        /// Entry point for the class. It loads the deployment, then runs the stages in sequence,
        /// reloading the deployment between them. It returns nothing, and failures show up only in
        /// the log.
        /// </summary>
        public void ProcessChangeTrackingData(Guid deploymentId)
        {
            try
            {
               
                #region validations

                _CurrentDeployment = _DeploymentHistoryRepository.DeploymentById(deploymentId);
                // An unknown id ends the run quietly, with nothing logged and no stage run.
                if (_CurrentDeployment == null) { return; }

                #endregion

                #region order screens

                ProcessOrderScreens();

                // The deployment is reloaded after each stage, so the next stage reads it as the
                // repository now returns it rather than the copy loaded before the previous stage
                // ran.
                _CurrentDeployment = _DeploymentHistoryRepository.DeploymentById(deploymentId);

                #endregion

                #region menus

                ProcessMenus();

                _CurrentDeployment = _DeploymentHistoryRepository.DeploymentById(deploymentId);

                #endregion               

                #region item updates

                ProcessItemUpdates();

                _CurrentDeployment = _DeploymentHistoryRepository.DeploymentById(deploymentId);

                #endregion

                #region menu items

                ProcessMenuItems();

                _CurrentDeployment = _DeploymentHistoryRepository.DeploymentById(deploymentId);

                #endregion

                #region tax rates

                ProcessTaxRates();

                // No reload follows the last stage; the field is cleared so the instance keeps no
                // deployment once the run finishes normally.
                _CurrentDeployment = null;

                #endregion

            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed, so the caller cannot tell a failed run from
                // a successful one.
                _logger.Error(exception);
            }

        }

        private void ProcessOrderScreens()
        {
            try
            {
                // The cheap existence check comes first, and the site list is fetched only when
                // the deployment has order screen records.
                if (_DeploymentHistoryRepository.SiteOrderScreensAny(_CurrentDeployment.DeploymentId) == true)
                {
                    IEnumerable<Guid> siteIds = _DeploymentHistoryRepository.GetOrderScreenSitesList(_CurrentDeployment.DeploymentId);
                    // A null or empty site list is treated like no records, and the stage does
                    // nothing.
                    if (siteIds != null && siteIds.Any() == true)
                    {
                        ECM_Deployment_History previousDeployment;
                        foreach (Guid siteId in siteIds)
                        {
                            _logger.DebugFormat("Processing order screens changes for site '{0}'", siteId);

                            #region previous deployment of a site; which is not the current one

                            // The earlier deployment is chosen by site and by the current
                            // deployment's date. A site with no earlier order screen deployment
                            // gets null and is skipped, so a site's first deployment produces no
                            // order screen change tracking.
                            previousDeployment = _DeploymentHistoryRepository.PreviousSiteOrderScreensDeployment(siteId, _CurrentDeployment.DeploymentDate);
                            if (previousDeployment != null)
                            {
                                ProcessOrderScreens(previousDeployment, siteId);
                                previousDeployment = null;
                            }

                            #endregion
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Reaching here from the repository calls abandons the remaining sites of this
                // stage, but ProcessChangeTrackingData still goes on to menus.
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Per-site step: a new worker is created for each site. Because its errors are caught
        /// here, one failing site does not stop the loop from reaching the next site.
        /// </summary>
        private void ProcessOrderScreens(ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                ChangeTrackingOrderScreens changeTrackingOrderScreens = new ChangeTrackingOrderScreens();
                changeTrackingOrderScreens.ProcessOrderScreens(_CurrentDeployment, previousDeployment, siteId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Same pattern as the order screen stage, using the repository's menu queries.
        /// </summary>
        private void ProcessMenus()
        {
            try
            {
                if (_DeploymentHistoryRepository.SiteMenusAny(_CurrentDeployment.DeploymentId) == true)
                {
                    IEnumerable<Guid> siteIds = _DeploymentHistoryRepository.GetMenuSitesList(_CurrentDeployment.DeploymentId);
                    if (siteIds != null && siteIds.Any() == true)
                    {
                        ECM_Deployment_History previousDeployment;
                        foreach (Guid siteId in siteIds)
                        {
                            _logger.DebugFormat("Processing menu changes for site '{0}'", siteId);

                            #region previous deployment of a site; which is not the current one

                            // Sites with no earlier menu deployment before the current date are
                            // skipped.
                            previousDeployment = _DeploymentHistoryRepository.PreviousSiteMenusDeployment(siteId, _CurrentDeployment.DeploymentDate);
                            if (previousDeployment != null)
                            {
                                ProcessMenus(previousDeployment, siteId);
                                previousDeployment = null;
                            }

                            #endregion
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A repository failure ends the menu stage only; item updates still run.
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Per-site menu step, with errors contained to this site.
        /// </summary>
        private void ProcessMenus(ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                ChangeTrackingMenus changeTrackingMenus = new ChangeTrackingMenus();
                changeTrackingMenus.ProcessMenus(_CurrentDeployment, previousDeployment, siteId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Same pattern as the stages before it, using the item update queries. Its log text speaks
        /// of menu item updates, which is separate from the menu item stage that follows.
        /// </summary>
        private void ProcessItemUpdates()
        {
            try
            {
                if (_DeploymentHistoryRepository.SiteItemUpdatesAny(_CurrentDeployment.DeploymentId) == true)
                {
                    IEnumerable<Guid> siteIds = _DeploymentHistoryRepository.GetItemUpdateSitesList(_CurrentDeployment.DeploymentId);
                    if (siteIds != null && siteIds.Any() == true)
                    {
                        ECM_Deployment_History previousDeployment;
                        foreach (Guid siteId in siteIds)
                        {
                            _logger.DebugFormat("Processing menu item update changes for site '{0}'", siteId);

                            #region previous deployment of a site; which is not the current one

                            // Sites with no earlier item update deployment are skipped.
                            previousDeployment = _DeploymentHistoryRepository.PreviousSiteItemUpdatesDeployment(siteId, _CurrentDeployment.DeploymentDate);
                            if (previousDeployment != null)
                            {
                                ProcessItemUpdates(previousDeployment, siteId);
                                previousDeployment = null;
                            }

                            #endregion
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A repository failure ends this stage only; menu items still run.
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Per-site item update step, with errors contained to this site.
        /// </summary>
        private void ProcessItemUpdates(ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                ChangeTrackingItemUpdates changeTrackingItemUpdates = new ChangeTrackingItemUpdates();
                changeTrackingItemUpdates.ProcessItemUpdates(_CurrentDeployment, previousDeployment, siteId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Same pattern again, using the menu item queries. It runs after item updates because
        /// ProcessChangeTrackingData calls the stages in that sequence.
        /// </summary>
        private void ProcessMenuItems()
        {
            try
            {
                if (_DeploymentHistoryRepository.SiteMenuItemsAny(_CurrentDeployment.DeploymentId) == true)
                {
                    IEnumerable<Guid> siteIds = _DeploymentHistoryRepository.GetMenuItemSitesList(_CurrentDeployment.DeploymentId);
                    if (siteIds != null && siteIds.Any() == true)
                    {
                        ECM_Deployment_History previousDeployment;
                        foreach (Guid siteId in siteIds)
                        {
                            _logger.DebugFormat("Processing menu item changes for site '{0}'", siteId);

                            #region previous deployment of a site; which is not the current one

                            // Sites with no earlier menu item deployment are skipped.
                            previousDeployment = _DeploymentHistoryRepository.PreviousSiteMenuItemsDeployment(siteId, _CurrentDeployment.DeploymentDate);
                            if (previousDeployment != null)
                            {
                                ProcessMenuItems(previousDeployment, siteId);
                                previousDeployment = null;
                            }

                            #endregion
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A repository failure ends this stage only; tax rates still run.
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Per-site menu item step, with errors contained to this site.
        /// </summary>
        private void ProcessMenuItems(ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                ChangeTrackingMenuItems changeTrackingMenuItems = new ChangeTrackingMenuItems();
                changeTrackingMenuItems.ProcessMenuItems(_CurrentDeployment, previousDeployment, siteId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Last stage, using the tax rate queries. No reload of the deployment follows it.
        /// </summary>
        private void ProcessTaxRates()
        {
            try
            {
                if (_DeploymentHistoryRepository.SiteTaxRatesAny(_CurrentDeployment.DeploymentId) == true)
                {
                    IEnumerable<Guid> siteIds = _DeploymentHistoryRepository.GetTaxRateSitesList(_CurrentDeployment.DeploymentId);
                    if (siteIds != null && siteIds.Any() == true)
                    {
                        ECM_Deployment_History previousDeployment;
                        foreach (Guid siteId in siteIds)
                        {
                            _logger.DebugFormat("Processing tax rate changes for site '{0}'", siteId);

                            #region previous deployment of a site; which is not the current one

                            // Sites with no earlier tax rate deployment are skipped.
                            previousDeployment = _DeploymentHistoryRepository.PreviousSiteTaxRatesDeployment(siteId, _CurrentDeployment.DeploymentDate);
                            if (previousDeployment != null)
                            {
                                ProcessTaxRates(previousDeployment, siteId);
                                previousDeployment = null;
                            }

                            #endregion
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A repository failure here ends the run's work, since no stage follows.
                _logger.Error(exception);
            }
        }

        /// <summary>
        /// Per-site tax rate step, with errors contained to this site.
        /// </summary>
        private void ProcessTaxRates(ECM_Deployment_History previousDeployment, Guid siteId)
        {
            try
            {
                ChangeTrackingTaxRates changeTrackingTaxRates = new ChangeTrackingTaxRates();
                changeTrackingTaxRates.ProcessTaxRates(_CurrentDeployment, previousDeployment, siteId);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

    }
}
