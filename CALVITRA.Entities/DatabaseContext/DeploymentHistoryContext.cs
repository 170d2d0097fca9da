/*
 * Exposes the deployment-history tables as Entity Framework 6 sets and registers a mapping
 * configuration for each entity type when the model is built. It also sets the command timeout for
 * every query and save. The parameterless constructor reads the timeout from the app settings
 * through DatabaseTimeout and passes it to the int constructor. The int constructor clamps the
 * value again, so a caller passing a number directly gets the same lower bound.
 */
using System.Data.Entity;
using System.Configuration;
using CALVITRA.Entities.Models.Mapping;

namespace CALVITRA.Entities.DatabaseContext
{
    public class DeploymentHistoryContext : DbContext
    {
        /// <summary>
        /// Lower bound, in seconds, for ObjectContext.CommandTimeout. Both the config path and the
        /// explicit constructor raise any smaller value to this one.
        /// </summary>
        private const int MinCommandTimeout = 30;

        public DbSet<Models.ECM_Deployment_History> ECM_Deployment_History { get; set; }

        public DbSet<Models.ECM_Deployment_History_Cell> ECM_Deployment_History_Cell { get; set; }

        public DbSet<Models.ECM_Deployment_History_CouponGroup> ECM_Deployment_History_CouponGroup { get; set; }

        public DbSet<Models.ECM_Deployment_History_ItemUpdate> ECM_Deployment_History_ItemUpdate { get; set; }

        public DbSet<Models.ECM_Deployment_History_TaxRate> ECM_Deployment_History_TaxRate { get; set; }

        public DbSet<Models.ECM_Deployment_History_MenuItem> ECM_Deployment_History_MenuItem { get; set; }

        public DbSet<Models.ECM_Deployment_History_Menu> ECM_Deployment_History_Menu { get; set; }

        public DbSet<Models.ECM_Deployment_History_OptionGroup> ECM_Deployment_History_OptionGroup { get; set; }

        public DbSet<Models.ECM_Deployment_History_OrderScreen> ECM_Deployment_History_OrderScreen { get; set; }

        public DbSet<Models.ECM_Deployment_History_Site_ItemUpdates> ECM_Deployment_History_Site_ItemUpdates { get; set; }

        public DbSet<Models.ECM_Deployment_History_Site_TaxRates> ECM_Deployment_History_Site_TaxRates { get; set; }

        public DbSet<Models.ECM_Deployment_History_Site_MenuItems> ECM_Deployment_History_Site_MenuItems { get; set; }

        public DbSet<Models.ECM_Deployment_History_Site_Menus> ECM_Deployment_History_Site_Menus { get; set; }

        public DbSet<Models.ECM_Deployment_History_Site_OrderScreens> ECM_Deployment_History_Site_OrderScreens { get; set; }

        /// <summary>
        /// With the base DbContext parameterless constructor, EF picks the connection by convention
        /// from the context's name. Only the timeout comes from configuration here.
        /// </summary>
        public DeploymentHistoryContext() : this(DatabaseTimeout)
        {            
        }

        public DeploymentHistoryContext(int commandTimeout)
        {
            // DbContext has no timeout property of its own, so the timeout is set on the
            // ObjectContext underneath it, reached through the adapter interface.
            var objectContext = ((System.Data.Entity.Infrastructure.IObjectContextAdapter)this).ObjectContext;
            // Examples: 10 becomes 30, 0 or -5 becomes 30, and 120 stays 120.
            objectContext.CommandTimeout = commandTimeout < MinCommandTimeout ? MinCommandTimeout : commandTimeout;
        }

        private static int DatabaseTimeout
        {
            get
            {
                int timeout;
                // If the key is missing or the value is not a whole number, TryParse returns false
                // and leaves timeout at 0. The check below then turns that into 30.
                int.TryParse(ConfigurationManager.AppSettings["DatabaseConnectionTimeout"], out timeout);
                return timeout < MinCommandTimeout ? MinCommandTimeout : timeout;
            }
        }

        public DbSet<Models.ECM_Deployment_History_ChangeTracking> ECM_Deployment_History_ChangeTracking { get; set; }

        /// <summary>
        /// EF runs this while building the model and caches the result per context type, so changes
        /// here take effect on the next application start. Each entity, including the
        /// change-tracking one declared separately above, gets its own map class.
        /// </summary>
        protected override void OnModelCreating(System.Data.Entity.DbModelBuilder modelBuilder)
        {
            modelBuilder.Configurations.Add(new ECM_Deployment_HistoryMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_CellMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_CouponGroupMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_ItemUpdateMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_TaxRateMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_MenuItemMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_MenuMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_OptionGroupMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_OrderScreenMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_Site_ItemUpdatesMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_Site_TaxRatesMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_Site_MenuItemsMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_Site_MenusMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_Site_OrderScreensMap());

            modelBuilder.Configurations.Add(new ECM_Deployment_History_ChangeTrackingMap());
        }
    }
}
