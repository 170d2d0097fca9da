/*
 * Shared helpers for the integration tests. They rebuild the database file from its SQL script,
 * save records through History, and build a one-site record holding one of each snapshot kind from
 * a SiteValues. They also read change-tracking rows back as sortable strings and poll until a
 * condition holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CALVITRA.Deployment.DataContracts;
using CALVITRA.Entities.DatabaseContext;
using Xunit;

// The service's singletons (engine, scheduler, session) and the one database file are shared.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALVITRA.Tests
{
    /// <summary>
    /// What one site's record holds; two records that differ in one value differ in that setting.
    /// The ids of the menu, item, tax rate, screen, button and coupon stay the same across records.
    /// </summary>
    public class SiteValues
    {
        /// <summary>
        /// Static, so they are the same for every record of a test run; this lets the snapshots of
        /// different deployments pair up.
        /// </summary>
        public static readonly Guid MenuId = Guid.NewGuid(), ItemId = Guid.NewGuid(), TaxRateId = Guid.NewGuid(),
            ScreenId = Guid.NewGuid(), ButtonId = Guid.NewGuid(), CouponId = Guid.NewGuid();
        /// <summary>
        /// Defaults of a baseline record; a test overrides just the fields whose change it expects.
        /// </summary>
        public string ScreenTitle = "Main";
        public int MenuTaxCode = 1;
        /// <summary>
        /// Switching to ItemB changes both the item id and its description, from "Fries" to
        /// "Salad".
        /// </summary>
        public Guid MenuItemId = ItemA;
        public decimal Price = 2;
        public decimal Rate = 5;
        public string CellName = "Burger";
        public Guid OptionGroupId = OptionA;
        public string CouponType = "A";
        /// <summary>
        /// The cell number alone can change while the cell keeps its ButtonId.
        /// </summary>
        public int CellNumber = 1;
        /// <summary>
        /// WithCell false leaves the screen with a null cell list; WithGroups false leaves the cell
        /// with null option and coupon group lists.
        /// </summary>
        public bool WithCell = true, WithGroups = true;

        /// <summary>
        /// Static fields are initialized before any instance exists, so the instance defaults above
        /// can use these even though they are declared later.
        /// </summary>
        public static readonly Guid ItemA = Guid.NewGuid(), ItemB = Guid.NewGuid(), OptionA = Guid.NewGuid(), OptionB = Guid.NewGuid();
    }

    public static class TestData
    {
        /// <summary>
        /// Makes the service's database file anew from the schema shipped with 003.
        /// </summary>
        public static void ResetDatabase()
        {
            // File.Delete does not throw when the file is missing, so a first run works too.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeploymentHistory.db"));
            using (var context = new DeploymentHistoryContext())
            {
                // Runs the whole schema script, copied next to the test binaries, in one command.
                context.Database.ExecuteSqlCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeploymentHistory.sql")));
            }
        }

        /// <summary>
        /// Saves a record with a History of its own, as the service does for each record.
        /// </summary>
        public static void Save(ECMDeploymentHistory record)
        {
            // A new History for each save, disposed right after it.
            using (var history = new CALVITRA.Deployment.History())
            {
                history.ProcessHistory(record);
            }
        }

        public static ECMDeploymentHistory Record(Guid deploymentId, DateTime date, string type, Guid siteId, int totalSites, SiteValues v)
        {
            // Derived from the site id, so records of one site share a site number within a run.
            string siteNumber = siteId.GetHashCode().ToString();
            var cell = new ECMDeploymentHistoryCell
            {
                DeploymentCellId = Guid.NewGuid(), ButtonId = SiteValues.ButtonId, CellNumber = v.CellNumber, CellName = v.CellName,
                StartDate = new DateTime(2026, 1, 1), EndDate = new DateTime(2026, 12, 31),
                ECMDeploymentHistoryCellOptionGroups = !v.WithGroups ? null : new List<ECMDeploymentHistoryCellOptionGroups> { new ECMDeploymentHistoryCellOptionGroups {
                    // DeploymentOptionGroupId is new in every record; the tests vary
                    // ButtonModifierId to make a group be removed and added.
                    ECMDeploymentHistoryOptionGroup = new ECMDeploymentHistoryOptionGroup { DeploymentOptionGroupId = Guid.NewGuid(), ButtonModifierId = v.OptionGroupId, Type = 1 } } },
                ECMDeploymentHistoryCellCouponGroups = !v.WithGroups ? null : new List<ECMDeploymentHistoryCellCouponGroups> { new ECMDeploymentHistoryCellCouponGroups {
                    // The CouponId stays fixed, so a different Type reads as a change of the same
                    // coupon group.
                    ECMDeploymentHistoryCouponGroup = new ECMDeploymentHistoryCouponGroup { DeploymentCouponGroupId = Guid.NewGuid(), CouponId = SiteValues.CouponId, Type = v.CouponType } } }
            };
            var screen = new ECMDeploymentHistoryOrderScreen
            {
                DeploymentOrderScreenId = Guid.NewGuid(), ScreenId = SiteValues.ScreenId, ScreenNumber = 1, Title = v.ScreenTitle,
                ECMDeploymentHistoryOrderScreenCells = !v.WithCell ? null : new List<ECMDeploymentHistoryOrderScreenCells> { new ECMDeploymentHistoryOrderScreenCells { ECMDeploymentHistoryCell = cell } }
            };
            // The menu title stays "Lunch"; only its tax code varies.
            var menu = new ECMDeploymentHistoryMenu { DeploymentMenuId = Guid.NewGuid(), MenuId = SiteValues.MenuId, MenuNumber = 1, MenuTitle = "Lunch", TaxCode = v.MenuTaxCode };
            var menuItem = new ECMDeploymentHistoryMenuItem { DeploymentMenuItemId = Guid.NewGuid(), ItemId = v.MenuItemId, ItemNumber = 7, Description = v.MenuItemId == SiteValues.ItemA ? "Fries" : "Salad", ReportSequence = 3 };
            // Only Price1 is set; the other nine prices stay null.
            var itemUpdate = new ECMDeploymentHistoryItemUpdate { DeploymentItemUpdateId = Guid.NewGuid(), ItemId = SiteValues.ItemId, ItemNumber = 8, Price1 = v.Price };
            var taxRate = new ECMDeploymentHistoryTaxRate { DeploymentTaxRateId = Guid.NewGuid(), TaxRateId = SiteValues.TaxRateId, TaxRateNumber = 1, Name = "VAT", Rate = v.Rate };
            // Every site category holds exactly one link row for this site. SiteNumber matches the
            // record's own, and ConceptId is left at its default.
            return new ECMDeploymentHistory
            {
                DeploymentId = deploymentId, DeploymentDate = date, EffectiveDate = date, DeploymentType = type,
                DeploymentUserName = "tester", DeploymentReason = "test", SiteNumber = siteNumber, TotalSitesDeployed = totalSites,
                ECMDeploymentHistorySiteOrderScreens = new List<ECMDeploymentHistorySiteOrderScreens> { new ECMDeploymentHistorySiteOrderScreens {
                    // The link row repeats the screen's own DeploymentOrderScreenId. Unlike the
                    // other categories, the screen is nested as a one-element list rather than as
                    // a single object.
                    DeploymentId = deploymentId, DeploymentOrderScreenId = screen.DeploymentOrderScreenId, SiteId = siteId, SiteNumber = siteNumber, SiteName = "Site",
                    ECMDeploymentHistoryOrderScreens = new List<ECMDeploymentHistoryOrderScreen> { screen } } },
                ECMDeploymentHistorySiteMenus = new List<ECMDeploymentHistorySiteMenus> { new ECMDeploymentHistorySiteMenus {
                    // Each link row carries the same Deployment*Id as the snapshot nested in it.
                    DeploymentId = deploymentId, DeploymentMenuId = menu.DeploymentMenuId, SiteId = siteId, SiteNumber = siteNumber, SiteName = "Site", ECMDeploymentHistoryMenu = menu } },
                ECMDeploymentHistorySiteMenuItems = new List<ECMDeploymentHistorySiteMenuItems> { new ECMDeploymentHistorySiteMenuItems {
                    DeploymentId = deploymentId, DeploymentMenuItemId = menuItem.DeploymentMenuItemId, SiteId = siteId, SiteNumber = siteNumber, SiteName = "Site", ECMDeploymentHistoryMenuItem = menuItem } },
                ECMDeploymentHistorySiteItemUpdates = new List<ECMDeploymentHistorySiteItemUpdates> { new ECMDeploymentHistorySiteItemUpdates {
                    DeploymentId = deploymentId, DeploymentItemUpdateId = itemUpdate.DeploymentItemUpdateId, SiteId = siteId, SiteNumber = siteNumber, SiteName = "Site", ECMDeploymentHistoryItemUpdate = itemUpdate } },
                ECMDeploymentHistorySiteTaxRates = new List<ECMDeploymentHistorySiteTaxRates> { new ECMDeploymentHistorySiteTaxRates {
                    DeploymentId = deploymentId, DeploymentTaxRateId = taxRate.DeploymentTaxRateId, SiteId = siteId, SiteNumber = siteNumber, SiteName = "Site", ECMDeploymentHistoryTaxRate = taxRate } }
            };
        }

        /// <summary>
        /// The change-tracking rows of one deployment as "description|column|old|new", sorted.
        /// </summary>
        public static List<string> ChangeRows(Guid deploymentId)
        {
            using (var context = new DeploymentHistoryContext())
            {
                // ToList brings the rows into memory first, so string.Join runs in .NET rather
                // than being translated into a query; null values join as empty fields.
                return context.ECM_Deployment_History_ChangeTracking.Where(x => x.DeploymentId == deploymentId).ToList()
                    .Select(x => string.Join("|", x.Description, x.SourceColumn, x.OriginalValue, x.NewValue)).OrderBy(x => x).ToList();
            }
        }

        public static void WaitFor(Func<bool> condition, int seconds = 60)
        {
            var watch = Stopwatch.StartNew();
            // The condition is checked before the first sleep, so one that already holds returns
            // at once; otherwise it polls every 200 ms.
            while (!condition())
            {
                // Fails the test with "timed out" once the limit, 60 seconds by default, has
                // passed.
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Thread.Sleep(200);
            }
        }
    }
}
