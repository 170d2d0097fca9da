/*
 * Integration tests that run History, ChangeTracking, DeploymentHistoryMaintenance and
 * DeploymentHistoryProcessing against a fresh database file. Afterwards they check what
 * DeploymentHistoryRepository and the change-tracking table hold. Records come from
 * TestData.Record, and a test varies one SiteValues field per setting, so each expected change row
 * traces back to a single field. Deployments of one site are ordered by their dates relative to
 * today.
 */
using System;
using System.Linq;
using CALVITRA.Deployment;
using CALVITRA.Entities.Repositories;
using Xunit;

namespace CALVITRA.Tests
{
    public class HistoryTests
    {
        /// <summary>
        /// Midnight of the current day; every record is dated a number of days before it, so
        /// retention and ordering do not depend on a fixed calendar.
        /// </summary>
        static readonly DateTime Today = DateTime.Now.Date;

        public HistoryTests()
        {
            // xUnit makes a new instance for each test, so every test starts from empty tables.
            TestData.ResetDatabase();
        }

        [Fact]
        public void SavedRecordsOfOneDeploymentAreReadBackWhole()
        {
            // Two sites of one deployment, each record declaring a total of two sites.
            Guid deploymentId = Guid.NewGuid(), site1 = Guid.NewGuid(), site2 = Guid.NewGuid();
            TestData.Save(TestData.Record(deploymentId, Today, "DeployAll", site1, 2, new SiteValues()));
            TestData.Save(TestData.Record(deploymentId, Today, "DeployAll", site2, 2, new SiteValues { CellName = "Fish" }));

            var repository = new DeploymentHistoryRepository();
            Assert.Equal("DeployAll", repository.DeploymentById(deploymentId).DeploymentType);
            // Both sides are sorted because only membership is asserted, not the order the
            // repository returns.
            var sites = new[] { site1, site2 }.OrderBy(x => x);
            Assert.Equal(sites, repository.GetOrderScreenSitesList(deploymentId).OrderBy(x => x));
            Assert.Equal(sites, repository.GetMenuSitesList(deploymentId).OrderBy(x => x));
            Assert.Equal(sites, repository.GetMenuItemSitesList(deploymentId).OrderBy(x => x));
            Assert.Equal(sites, repository.GetItemUpdateSitesList(deploymentId).OrderBy(x => x));
            Assert.Equal(sites, repository.GetTaxRateSitesList(deploymentId).OrderBy(x => x));
            // Counts the sites already saved for the deployment; DeploymentHistoryProcessing takes
            // this as its starting count.
            Assert.Equal(2, repository.GetSiteDeploymentNumberOfTotal(deploymentId));

            // Walking from the site row through the screen to its one cell shows that the nested
            // snapshots were stored and linked, with site2's own cell name.
            var cell = repository.GetSiteOrderScreens(deploymentId, site2).Single().ECM_Deployment_History_OrderScreen.ECM_Deployment_History_Cell.Single();
            Assert.Equal("Fish", cell.CellName);
            // The expected values are the SiteValues defaults: OptionA, coupon type "A", tax code
            // 1, "Fries" for ItemA, report sequence 3, price 2 and rate 5.
            Assert.Equal(SiteValues.OptionA, cell.ECM_Deployment_History_OptionGroup.Single().ButtonModifierId);
            Assert.Equal("A", cell.ECM_Deployment_History_CouponGroup.Single().Type);
            Assert.Equal(1, repository.GetSiteMenus(deploymentId, site1).Single().ECM_Deployment_History_Menu.TaxCode);
            var menuItem = repository.GetSiteMenuItems(deploymentId, site1).Single().ECM_Deployment_History_MenuItem;
            Assert.Equal("Fries", menuItem.Description);
            Assert.Equal(3, menuItem.ReportSequence);
            Assert.Equal(2m, repository.GetSiteItemUpdates(deploymentId, site1).Single().ECM_Deployment_History_ItemUpdate.Price1);
            Assert.Equal(5m, repository.GetSiteTaxRates(deploymentId, site1).Single().ECM_Deployment_History_TaxRate.Rate);
        }

        [Fact]
        public void ChangeTrackingRecordsEachDifferenceFromTheSitesPreviousDeployment()
        {
            Guid previousId = Guid.NewGuid(), currentId = Guid.NewGuid(), site = Guid.NewGuid();
            // Baseline from yesterday with defaults; today's record changes one value per setting.
            TestData.Save(TestData.Record(previousId, Today.AddDays(-1), "DeployAll", site, 1, new SiteValues()));
            TestData.Save(TestData.Record(currentId, Today, "DeployAll", site, 1, new SiteValues
            {
                ScreenTitle = "Drinks", MenuTaxCode = 2, MenuItemId = SiteValues.ItemB, Price = 3, Rate = 6, CellName = "Fish", OptionGroupId = SiteValues.OptionB, CouponType = "B"
            }));

            using (var changeTracking = new ChangeTracking())
            {
                changeTracking.ProcessChangeTrackingData(currentId);
            }

            // Sorted strings, so the order in which rows were written does not matter.
            var rows = TestData.ChangeRows(currentId);
            // A new MenuItemId or OptionGroupId shows up as a removal plus an addition, not a
            // change. A new coupon type under the same CouponId is a change. Null values join as
            // empty fields, so "Menu Item Added|Description||Salad" has no original.
            Assert.Equal(new[]
            {
                "Cell Change|CellName|Burger|Fish",
                "Coupon Group change|Type|A|B",
                "Item Update Change|Price1|2|3",
                "Menu Change : 'Lunch'|TaxCode|1|2",
                "Menu Item Added|Description||Salad",
                "Menu Item Removed|Description|Fries|",
                "Option Group Added|Type||1",
                "Option Group Removed|Type|1|",
                "Order Screen Change : 'Drinks'|Title|Main|Drinks",
                "Tax Rate Change|Rate|5|6",
            }, rows);
            // Rows are filed under the deployment being tracked only, never under its baseline.
            Assert.Empty(TestData.ChangeRows(previousId));
        }

        [Fact]
        public void ChangeTrackingFollowsAMovedCellAndRecordsClearedValuesAndRemovalOfAll()
        {
            Guid first = Guid.NewGuid(), moved = Guid.NewGuid(), emptied = Guid.NewGuid(), site = Guid.NewGuid();
            TestData.Save(TestData.Record(first, Today.AddDays(-2), "DeployAll", site, 1, new SiteValues()));
            // The middle deployment moves the cell to number 2, clears its name and drops both
            // groups.
            TestData.Save(TestData.Record(moved, Today.AddDays(-1), "DeployAll", site, 1, new SiteValues { CellNumber = 2, CellName = null, WithGroups = false }));
            // The last deployment has no cell at all.
            TestData.Save(TestData.Record(emptied, Today, "DeployAll", site, 1, new SiteValues { WithCell = false }));

            // Tracks the middle deployment against the first, then the last against the middle.
            foreach (var deploymentId in new[] { moved, emptied })
            {
                using (var changeTracking = new ChangeTracking())
                {
                    changeTracking.ProcessChangeTrackingData(deploymentId);
                }
            }

            // The cell is still paired across its new number, so the move reads as a CellNumber
            // change, and the cleared name is a change with an empty new value.
            Assert.Equal(new[]
            {
                "Cell Change|CellName|Burger|",
                "Cell Change|CellNumber|1|2",
                "Coupon Group Removed|Type|A|",
                "Option Group Removed|Type|1|",
            }, TestData.ChangeRows(moved));
            // The removed cell is the middle one, whose name was null, so both values of the row
            // are empty.
            Assert.Equal(new[] { "Cell Removed|CellName||" }, TestData.ChangeRows(emptied));
        }

        [Fact]
        public void ChangeTrackingComparesWithTheLatestEarlierDeploymentOfTheSiteOnly()
        {
            Guid first = Guid.NewGuid(), second = Guid.NewGuid(), third = Guid.NewGuid(), site = Guid.NewGuid();
            // Rates 5, 6 and 6 on three consecutive days for the same site.
            TestData.Save(TestData.Record(first, Today.AddDays(-3), "TaxRates", site, 1, new SiteValues { Rate = 5 }));
            TestData.Save(TestData.Record(second, Today.AddDays(-2), "TaxRates", site, 1, new SiteValues { Rate = 6 }));
            TestData.Save(TestData.Record(third, Today.AddDays(-1), "TaxRates", site, 1, new SiteValues { Rate = 6 }));
            // Another site's later deployment is no baseline for this one.
            TestData.Save(TestData.Record(Guid.NewGuid(), Today.AddDays(-1.5), "TaxRates", Guid.NewGuid(), 1, new SiteValues { Rate = 9 }));

            // The first deployment has no earlier one and gets no rows. The third is compared with
            // the second (6 against 6), not with the first (5) or the other site's rate of 9, so
            // it also gets none.
            foreach (var deploymentId in new[] { first, third })
            {
                using (var changeTracking = new ChangeTracking())
                {
                    changeTracking.ProcessChangeTrackingData(deploymentId);
                }
                Assert.Empty(TestData.ChangeRows(deploymentId));
            }
        }

        [Fact]
        public void MaintenanceDeletesHistoryPastItsTypesRetention()
        {
            Guid old = Guid.NewGuid(), recent = Guid.NewGuid(), otherType = Guid.NewGuid(), site = Guid.NewGuid();
            // UpdatePricesOnly keeps 90 days and DeployAll 365 (App.config).
            TestData.Save(TestData.Record(old, Today.AddDays(-100), "UpdatePricesOnly", site, 1, new SiteValues()));
            // Ten days old, well within the 90-day retention of its type.
            TestData.Save(TestData.Record(recent, Today.AddDays(-10), "UpdatePricesOnly", site, 1, new SiteValues()));
            // As old as the deleted one, but DeployAll keeps 365 days, so it must survive.
            TestData.Save(TestData.Record(otherType, Today.AddDays(-100), "DeployAll", site, 1, new SiteValues()));

            using (var maintenance = new DeploymentHistoryMaintenance())
            {
                // No record is passed; the deletions asserted below happen without one.
                maintenance.Maintenance(new System.ComponentModel.DoWorkEventArgs(null));
            }

            var repository = new DeploymentHistoryRepository();
            // Both the deployment row and its site rows are gone for the expired record.
            Assert.Null(repository.DeploymentById(old));
            Assert.False(repository.SiteMenuItemsAny(old));
            Assert.False(repository.SiteOrderScreensAny(old));
            Assert.NotNull(repository.DeploymentById(recent));
            Assert.NotNull(repository.DeploymentById(otherType));
            Assert.True(repository.SiteMenuItemsAny(otherType));
        }

        [Fact]
        public void QueuedRecordsAreSavedAndTrackedOnceTheLastSiteIsIn()
        {
            Guid previousId = Guid.NewGuid(), currentId = Guid.NewGuid(), site1 = Guid.NewGuid(), site2 = Guid.NewGuid();
            // Baseline with rate 5 for both sites of a two-site deployment.
            TestData.Save(TestData.Record(previousId, Today.AddDays(-1), "DeployAll", site1, 2, new SiteValues()));
            TestData.Save(TestData.Record(previousId, Today.AddDays(-1), "DeployAll", site2, 2, new SiteValues()));
            var changed = new SiteValues { Rate = 6 };

            // First of two sites: the worker creates the session state with a start count of 0,
            // saves the site and raises its count to 1, which is short of the total of 2.
            new DeploymentHistoryProcessing().ProcessDeploymentHistory(TestData.Record(currentId, Today, "DeployAll", site1, 2, changed));
            // Waits until the worker has ended, whatever its outcome.
            TestData.WaitFor(() => DeploymentHistoryProcessing.GetCurrentScheduledTaskCount() == 0);
            Assert.True(new DeploymentHistoryRepository().SiteTaxRatesAny(currentId));
            // Saved, but with only one of two sites in, change tracking has not run.
            Assert.Empty(TestData.ChangeRows(currentId));

            // The state still in the session reaches 0 + 2 >= 2, so this worker removes it and
            // runs change tracking once for the whole deployment.
            new DeploymentHistoryProcessing().ProcessDeploymentHistory(TestData.Record(currentId, Today, "DeployAll", site2, 2, changed));
            TestData.WaitFor(() => DeploymentHistoryProcessing.GetCurrentScheduledTaskCount() == 0);
            Assert.Equal(2, new DeploymentHistoryRepository().GetTaxRateSitesList(currentId).Count());
            // One rate change per site, from both sites' comparisons in that single run.
            Assert.Equal(new[] { "Tax Rate Change|Rate|5|6", "Tax Rate Change|Rate|5|6" }, TestData.ChangeRows(currentId));
        }

        [Fact]
        public void ASaveThatFailedIsNotTriedAgainByTheNextSave()
        {
            Guid deploymentId = Guid.NewGuid(), site = Guid.NewGuid();
            // Saved once here, so resending the same record collides with its own rows.
            var record = TestData.Record(deploymentId, Today, "TaxRates", site, 1, new SiteValues());
            TestData.Save(record);

            using (var history = new History())
            {
                // Sent again: its rows are in already, so the insert and the update both fail.
                history.ProcessHistory(record);
                // Writes a change row after the failed resend, through the same History.
                history.LogChangeTrackingInfo(deploymentId, Guid.Empty, null, site, null, null, Today, null, null, Today, "saved");
            }

            // Only the logged row is present: the later write succeeded and the failed rows were
            // not retried with it.
            Assert.Equal(new[] { "saved|||" }, TestData.ChangeRows(deploymentId));
        }

        [Fact]
        public void ProcessingCountFallsBackAfterARecordWhoseSaveFails()
        {
            // A database without tables: the save, the change tracking and the maintenance fail.
            System.IO.File.WriteAllBytes(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeploymentHistory.db"), new byte[0]);

            // The worker's save throws into an empty database, and ChangeTracking and maintenance
            // run for this one-site deployment and fail too.
            new DeploymentHistoryProcessing().ProcessDeploymentHistory(TestData.Record(Guid.NewGuid(), Today, "DeployAll", Guid.NewGuid(), 1, new SiteValues()));

            // The count returns to 0 only because DoWork decrements in its finally block;
            // otherwise this wait fails with "timed out" after 60 seconds.
            TestData.WaitFor(() => DeploymentHistoryProcessing.GetCurrentScheduledTaskCount() == 0);
        }
    }
}
