/*
 * Runs Updater.CheckForUpdate against a local FeedServer that serves update.json, and returns the
 * data NewVersionAvailable passed, or null if the event was not raised within the wait.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Xunit;

namespace IdolMonitor.Tests
{
    public class UpdaterTests
    {
        private static UpdateData Check(string version, TimeSpan wait)
        {
            string json = "{\"Version\": \"" + version + "\", \"Notes\": \"Faster tiers\"}";
            using (FeedServer server = new FeedServer(new Dictionary<string, string> { { "/idolmonitor/update.json", json } }))
            {
                Config.UserSettings = new UserSettings { UpdateUrl = server.Url };
                UpdateData raised = null;
                ManualResetEventSlim done = new ManualResetEventSlim();
                EventHandler<UpdateData> handler = (sender, data) => { raised = data; done.Set(); };
                Updater.NewVersionAvailable += handler;
                Updater.CheckForUpdate();
                // The result of Wait is ignored; a null return is what shows that no event came.
                done.Wait(wait);
                // Updater's event is static, so the handler is removed before the next check.
                Updater.NewVersionAvailable -= handler;
                return raised;
            }
        }

        [Fact]
        public void ANewerVersionRaisesNewVersionAvailableAndAnEqualOneDoesNot()
        {
            UpdateData newer = Check("99.1", TimeSpan.FromSeconds(20));
            Assert.NotNull(newer);
            Assert.Equal("99.1", newer.Version);
            Assert.Equal("Faster tiers", newer.Notes);

            string current = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            // An equal version must raise nothing; three seconds is how long the test waits to
            // confirm that.
            Assert.Null(Check(current, TimeSpan.FromSeconds(3)));
        }
    }
}
