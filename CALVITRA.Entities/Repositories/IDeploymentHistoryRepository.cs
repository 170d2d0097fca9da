/*
 * Declares the data-access contract for deployment history: lookup by id, site-id lists and
 * per-site rows for five content kinds (order screens, menus, item updates, menu items, tax
 * rates), earlier-deployment lookups by site and date, existence checks, a maintenance listing,
 * and save and delete. Implementations are disposable, so the caller owns and releases each
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;

using CALVITRA.Entities.Models;

namespace CALVITRA.Entities.Repositories
{
    public interface IDeploymentHistoryRepository : IDisposable
    {
        ECM_Deployment_History DeploymentById(Guid deploymentId);
        /// <summary>
        /// Each site-id list pairs with the GetSite method of the same kind, which takes the same
        /// deployment id plus one of these site ids.
        /// </summary>
        IEnumerable<Guid> GetOrderScreenSitesList(Guid deploymentId);
        IEnumerable<Guid> GetMenuSitesList(Guid deploymentId);
        IEnumerable<Guid> GetItemUpdateSitesList(Guid deploymentId);
        IEnumerable<Guid> GetMenuItemSitesList(Guid deploymentId);
        IEnumerable<Guid> GetTaxRateSitesList(Guid deploymentId);
        IEnumerable<ECM_Deployment_History_Site_OrderScreens> GetSiteOrderScreens(Guid deploymentId, Guid siteId);
        IEnumerable<ECM_Deployment_History_Site_Menus> GetSiteMenus(Guid deploymentId, Guid siteId);
        IEnumerable<ECM_Deployment_History_Site_ItemUpdates> GetSiteItemUpdates(Guid deploymentId, Guid siteId);
        IEnumerable<ECM_Deployment_History_Site_MenuItems> GetSiteMenuItems(Guid deploymentId, Guid siteId);
        IEnumerable<ECM_Deployment_History_Site_TaxRates> GetSiteTaxRates(Guid deploymentId, Guid siteId);
        int GetSiteDeploymentNumberOfTotal(Guid deploymentId);
        /// <summary>
        /// Takes separate retention periods for general, item, price and tax history and returns a
        /// materialised List rather than a lazy sequence.
        /// </summary>
        List<ECM_Deployment_History> DeploymentHistoryMaintenanceList(double retentionPeriod, double itemRetentionPeriod, double priceRetentionPeriod, double taxRetentionPeriod);
        /// <summary>
        /// Keyed by site and date rather than deployment id, one method per content kind.
        /// </summary>
        ECM_Deployment_History PreviousSiteOrderScreensDeployment(Guid siteId, DateTime deploymentDate);
        ECM_Deployment_History PreviousSiteMenuItemsDeployment(Guid siteId, DateTime deploymentDate);
        ECM_Deployment_History PreviousSiteMenusDeployment(Guid siteId, DateTime deploymentDate);
        ECM_Deployment_History PreviousSiteItemUpdatesDeployment(Guid siteId, DateTime deploymentDate);
        ECM_Deployment_History PreviousSiteTaxRatesDeployment(Guid siteId, DateTime deploymentDate);
        bool SiteOrderScreensAny(Guid deploymentId);
        bool SiteMenusAny(Guid deploymentId);
        bool SiteItemUpdatesAny(Guid deploymentId);
        bool SiteMenuItemsAny(Guid deploymentId);
        bool SiteTaxRatesAny(Guid deploymentId);
        void SaveChangeTrackingData(ECM_Deployment_History_ChangeTracking entity);
        void DeleteDeploymentHistory(Guid deploymentId);
        void SaveDeploymentHistory(ECM_Deployment_History entity);
    }
}
