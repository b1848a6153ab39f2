using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Standin.Server;
using Xunit;

namespace BrameLor.Tests.FirstRun
{
    /// <summary>The backend's version check at the start, against a server of its own (the shared one stays unlocked).</summary>
    public class VersionGateTests
    {
        [Fact]
        public void A_required_update_blocks_the_app_and_offline_the_locked_app_asks_for_internet_until_the_check_runs()
        {
            // Port 0 lets the system pick a free port; Urls then holds the address actually bound.
            var server = StandinServer.Start("http://127.0.0.1:0", "--min-version", "99");
            try
            {
                // Phone applies settings after its own STANDIN_SERVER, so this entry replaces the
                // shared server's address.
                var online = new Dictionary<string, string> { ["STANDIN_SERVER"] = server.Urls.First() };
                string dataFolder;
                using (var phone = new Phone(settings: online))
                {
                    var shown = phone.ShowUntil("UpdatePage");
                    Assert.StartsWith("#1 UpdatePage", shown);
                    phone.Tap("JETZT IM STORE UPDATEN");
                    Assert.Contains("[device] store ", phone.ShowUntil("[device] store "));
                    // After the store opens, the update page stays in front.
                    Assert.StartsWith("#1 UpdatePage", phone.Show());
                    dataFolder = phone.DataFolder;
                }

                // The copy keeps the server address and adds offline.
                var offline = new Dictionary<string, string>(online) { ["STANDIN_OFFLINE"] = "1" };
                using (var phone = new Phone(dataFolder, offline))
                {
                    var shown = phone.ShowUntil("NoInternetPage");
                    Assert.StartsWith("#1 NoInternetPage", shown);
                    Assert.Contains("DU HAST KEIN INTERNET", shown);

                    phone.Tap("Wiederholen");
                    // A retry while still offline stays on the no-internet page; Show(1) gives it
                    // a second to change.
                    Assert.StartsWith("#1 NoInternetPage", phone.Show(1));

                    phone.Do("offline off");
                    phone.Tap("Wiederholen");
                    Assert.StartsWith("#1 UpdatePage", phone.ShowUntil("UpdatePage"));
                }

                // The server lifts the lock: the locked app, started offline, starts once the retry's check passes.
                server.Services.GetRequiredService<StandinState>().MinVersion = null;
                // MinVersion is null in the running server's state, but offline the app still
                // starts on the no-internet page until the retry's check passes.
                using (var phone = new Phone(dataFolder, offline))
                {
                    Assert.StartsWith("#1 NoInternetPage", phone.ShowUntil("NoInternetPage"));
                    phone.Do("offline off");
                    phone.Tap("Wiederholen");
                    Assert.Contains("IntroPage", phone.ShowUntil("IntroPage"));
                }
            }
            finally
            {
                // Stopping in finally shuts the server down even when an assert fails.
                server.StopAsync().Wait();
            }
        }
    }
}
