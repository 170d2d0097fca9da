/*
 * End-to-end tests of the hosted service. Records are sent over a BasicHttpBinding channel and
 * cached by ProcessDeploymentEngine as binary files in its cache directory.
 * DeploymentQueueScheduler picks them up, and DeploymentHistoryProcessing saves them. The tests
 * cover pausing and resuming the scheduler, stopping and restarting the endpoint, setting aside
 * cache files that hold no record, and the installer's service name. Each test starts from a fresh
 * database.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using CALVITRA.Deployment;
using CALVITRA.Deployment.DataContracts;
using CALVITRA.Deployment.Service;
using CALVITRA.Entities.Repositories;
using Xunit;

namespace CALVITRA.Tests
{
    public class ServiceTests
    {
        public ServiceTests()
        {
            TestData.ResetDatabase();
        }

        static ECMDeploymentHistory NewRecord()
        {
            // A new deployment and site each time, with a total of one site, so each record
            // completes its own deployment.
            return TestData.Record(Guid.NewGuid(), DateTime.Now, "DeployAll", Guid.NewGuid(), 1, new SiteValues());
        }

        /// <summary>
        /// Sends a record the way a caller does, to the endpoint of the service's App.config.
        /// </summary>
        static void Send(ECMDeploymentHistory record)
        {
            var factory = new ChannelFactory<IDeploymentHistory>(new BasicHttpBinding(), "http://localhost:8733/DeploymentHistory");
            try
            {
                factory.CreateChannel().ProcessDeploymentHistory(record);
            }
            finally
            {
                // Abort runs even if the call throws; unlike Close, it does not itself throw on a
                // faulted channel.
                factory.Abort();
            }
        }

        /// <summary>
        /// Saved, and the work after the save (change tracking, maintenance) is done.
        /// </summary>
        static bool Saved(ECMDeploymentHistory record)
        {
            // Also waits for the workers, so a test cannot end, and the next one reset the
            // database, while change tracking or maintenance still runs.
            return new DeploymentHistoryRepository().DeploymentById(record.DeploymentId) != null
                && DeploymentHistoryProcessing.GetCurrentScheduledTaskCount() == 0;
        }

        [Fact]
        public void SentRecordIsCachedUnderItsSiteNumberAndSavedByTheSchedulerOnceResumed()
        {
            var service = new DeploymentService();
            // Opens the service endpoint.
            service.Start(null);
            var scheduler = DeploymentQueueScheduler.GetInstance();
            try
            {
                // Paused before sending, so the cache file has to stay where it is.
                scheduler.PauseScheduler();
                var record = NewRecord();
                Send(record);
                // A cache file name starts with the record's site number and a dash.
                Func<bool> cached = () => Directory.GetFiles(ProcessDeploymentEngine.CacheDirectory, record.SiteNumber + "-*.bin").Any();
                TestData.WaitFor(cached);

                // Longer than the 5 s interval of App.config.
                Thread.Sleep(6000);
                Assert.True(cached());
                // Still unsaved after more than one scheduler interval, so the pause holds.
                Assert.False(Saved(record));

                scheduler.ResumeScheduler();
                // After resuming, the file is consumed and the record saved.
                TestData.WaitFor(() => !cached() && Saved(record));
            }
            finally
            {
                // Resumed again here, so a failed assertion does not leave the shared scheduler
                // paused for later tests.
                scheduler.ResumeScheduler();
                service.Stop();
            }
        }

        [Fact]
        public void StopClosesTheEndpointAndStartOpensItAgain()
        {
            var service = new DeploymentService();
            service.Start(null);
            var first = NewRecord();
            Send(first);
            service.Stop();

            // With the endpoint closed, a send fails at the channel.
            Assert.ThrowsAny<CommunicationException>(() => Send(NewRecord()));

            service.Start(null);
            try
            {
                var again = NewRecord();
                Send(again);
                // The record sent before Stop is saved as well as the one sent after the restart.
                TestData.WaitFor(() => Saved(first) && Saved(again));
            }
            finally
            {
                service.Stop();
            }
        }

        [Fact]
        public void CacheFileHoldingAnotherTypeIsSetAsideAndTheNextIsProcessed()
        {
            // Creates the engine first, so its cache directory exists before files are written
            // into it.
            ProcessDeploymentEngine.GetInstance();
            var record = NewRecord();
            // The 0-, 1- and 2- prefixes put the bad file first in name order, ahead of the good
            // one.
            string bad = Path.Combine(ProcessDeploymentEngine.CacheDirectory, "0-" + Guid.NewGuid() + ".bin");
            string good = Path.Combine(ProcessDeploymentEngine.CacheDirectory, "1-" + Guid.NewGuid() + ".bin");
            // Of a type that a cache file may hold, but no record.
            string other = Path.Combine(ProcessDeploymentEngine.CacheDirectory, "2-" + Guid.NewGuid() + ".bin");
            // A Hashtable serializes fine but is not a record.
            Write(bad, new Hashtable { { "not", "a record" } });
            Write(other, "not a record");
            Write(good, record);

            // Each file holding no record is renamed with a .bad suffix, and the good file after
            // it is still consumed and saved.
            TestData.WaitFor(() => File.Exists(bad + ".bad") && !File.Exists(bad) && File.Exists(other + ".bad") && !File.Exists(other) && !File.Exists(good) && Saved(record));
            // Set-aside files stay in the cache directory, which the database reset does not
            // clear.
            File.Delete(bad + ".bad");
            File.Delete(other + ".bad");
        }

        /// <summary>
        /// Writes to a .tmp name and then moves it, so no .bin file is ever seen half written.
        /// </summary>
        static void Write(string fileName, object content)
        {
            using (var stream = File.Create(fileName + ".tmp"))
            {
                new BinaryFormatter().Serialize(stream, content);
            }
            File.Move(fileName + ".tmp", fileName);
        }

        [Fact]
        public void InstallerRegistersTheServiceUnderTheNameItRunsUnder()
        {
            var installer = new ProjectInstaller().Installers.OfType<ServiceInstaller>().Single();
            // The installer registers the name that the service itself carries.
            Assert.Equal(new DeploymentService().ServiceName, installer.ServiceName);
        }
    }
}
