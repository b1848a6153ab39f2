/*
 * Drives a phone started from the StoredPlace fixture through background sync, ads and the
 * sleep/resume cycle, partly against an OwnServer that serves an edited copy of the data files.
 * The offline test shifts the app's clock on one phone, reopens its data folder on a second phone,
 * and reads the server's request log to see a failed fetch and then a retry. The ad tests tap
 * through the overlay, the full view and the picture, then check the server's click count, the
 * opened link, or that the overlay goes away. Until polls for a condition, and OpenDebugPage opens
 * the page with the time offset field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using BrameLor.Tests.Weather;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Standin.Server;
using Xunit;
using static BrameLor.Tests.Weather.StoredPlace;

namespace BrameLor.Tests.SyncJobs
{
    /// <summary>The background sync, the ads and the app's sleep and resume, on the device of a stored place (80331 München).</summary>
    public class SyncJobTests : IClassFixture<StoredPlace>
    {
        /// <summary>
        /// Id of an ad in the server's data, used to read its click count from the server state.
        /// </summary>
        static readonly Guid Landtechnik = Guid.Parse("6f1c2a4e-3b7d-4c8e-9a10-1b2c3d4e5f60");
        readonly StoredPlace place;

        /// <summary>
        /// xUnit passes in the single StoredPlace instance shared by all tests in this class.
        /// </summary>
        public SyncJobTests(StoredPlace place) => this.place = place;

        [Fact]
        public void A_stale_place_waits_offline_and_after_a_failed_fetch_is_fetched_again_by_the_retry()
        {
            // The debug page shifts the app's clock 12 hours on: the stored forecast's next run lies 6 to 12 hours back.
            string folder;
            using (var phone = place.Start())
            {
                OpenDebugPage(phone, 7);
                // Types "12h" into the offset field. The setting stays in the data folder, which
                // the second phone reopens after this one is disposed.
                phone.Do($"type {phone.Find("[EntryDateTimeOffset]")} 12h");
                folder = phone.DataFolder;
            }

            // A server of its own that first knows no place 101 (München).
            using var server = new OwnServer();
            var places = Path.Combine(server.Data, "places.json");
            var known = File.ReadAllText(places);
            // The replacement matches the exact text "\"id\": 101," so only that entry changes;
            // known keeps the original text so it can be restored below.
            File.WriteAllText(places, known.Replace("\"id\": 101,", "\"id\": 9101,"));
            // Reopens the first phone's data folder with its clock offset, starting offline and
            // pointed at this server.
            using var phone2 = new Phone(folder, new Dictionary<string, string> { ["STANDIN_OFFLINE"] = "1", ["STANDIN_SERVER"] = server.Url });
            ShowUntil(phone2, s => s.Contains("WeatherView"));
            phone2.Do("wait 2");
            // After two seconds offline, no request for place 101 may have reached the server.
            Assert.DoesNotContain(server.Requests(), r => r.Contains("?i=101"));

            phone2.Do("offline off");
            // Going online triggers a fetch of the stale place; the server does not know id 101
            // yet, so this first request fails.
            Until(() => server.Requests().Any(r => r.Contains("?i=101")));
            File.WriteAllText(places, known);
            // Waits up to 40 seconds for the second request, the retry, after the file was
            // restored. Until does not fail on timeout; the update time read below is what checks
            // the result.
            Until(() => server.Requests().Count(r => r.Contains("?i=101")) == 2, 40);
            phone2.Do("wait 1");

            OpenDebugPage(phone2, 2);
            // Takes the "Aktualisiert: … Uhr" text from the debug page and parses it exactly as
            // day.month.year hour:minute.
            var updated = DateTime.ParseExact(Regex.Match(string.Join("\n", phone2.Screen), @"Aktualisiert: ([\d.]+ [\d:]+) Uhr").Groups[1].Value, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
            // The refresh must carry the shifted clock: from two minutes before to one minute
            // after now plus 12 hours.
            Assert.InRange(updated, DateTime.Now.AddHours(12).AddMinutes(-2), DateTime.Now.AddHours(12).AddMinutes(1));
        }

        [Fact]
        public void The_bouncing_ad_opens_full_screen_its_picture_opens_the_link_and_resume_pushes_the_click()
        {
            using var phone = place.Start();
            // The pattern requires the overlay, its grid and an image that reports moving
            // coordinates as consecutive elements, so the bouncing ad is confirmed before any tap.
            const string bouncing = @"WerbungOverlay\s+#\d+ Grid\s+#\d+ SharedSourceImage image moved [\d.,-]+ \[Image\]";
            Assert.Matches(bouncing, ShowUntil(phone, s => Regex.IsMatch(s, bouncing)));
            // The server's count before the test, or 0 if the ad has none yet, so the check below
            // does not depend on earlier tests.
            var before = Phone.ServerState.Klicks.GetValueOrDefault(Landtechnik);

            phone.Do("tap " + ButtonBelow(phone, "WerbungOverlay"));
            ShowUntil(phone, s => s.Contains("WerbungView"));
            phone.Do("tap " + ButtonBelow(phone, "WerbungView"));
            Assert.Contains("[device] browser https://www.example.org/landtechnik (external)", ShowUntil(phone, s => s.Contains("[device] browser ")));
            phone.Show();
            phone.Do("tap " + ButtonBelow(phone, "Zurück zum Wetter"));
            Assert.DoesNotContain("WerbungView", ShowUntil(phone, s => !s.Contains("WerbungView")));

            // The count on the server must rise after the sleep/resume cycle. Until polls every
            // 200 ms for up to 30 seconds, and the assert below fails if the count never rises.
            phone.Do("sleep");
            phone.Do("resume");
            Until(() => Phone.ServerState.Klicks.GetValueOrDefault(Landtechnik) > before);
            Assert.True(Phone.ServerState.Klicks[Landtechnik] > before);
        }

        [Fact]
        public void An_inactive_ad_gives_way_to_the_next_active_one_whose_link_opens_in_the_app()
        {
            // The first ad (external link) turns inactive on a server of its own; the second opens its link in the app.
            using var server = new OwnServer();
            var ads = Path.Combine(server.Data, "werbeanzeigen.json");
            // A Regex replace with count 1 changes only the first "aktiv": true, so exactly one ad
            // becomes inactive.
            File.WriteAllText(ads, new Regex("\"aktiv\": true").Replace(File.ReadAllText(ads), "\"aktiv\": false", 1));
            using var phone = place.Start(("STANDIN_SERVER", server.Url));
            // Waits until the phone has requested /wetter_zeitplanung/ from this server before the
            // sleep/resume cycle brings up the overlay.
            Until(() => server.Requests().Any(r => r.EndsWith("GET /wetter_zeitplanung/")));
            phone.Do("sleep");
            phone.Do("resume");
            ShowUntil(phone, s => s.Contains("WerbungOverlay"));

            phone.Do("tap " + ButtonBelow(phone, "WerbungOverlay"));
            ShowUntil(phone, s => s.Contains("WerbungView"));
            phone.Do("tap " + ButtonBelow(phone, "WerbungView"));
            var tapped = ShowUntil(phone, s => s.Contains("[device] browser "));
            Assert.Contains("[device] browser https://www.example.org/saatgut", tapped);
            // Without the "(external)" marker, the link opens inside the app.
            Assert.DoesNotContain("(external)", tapped);
        }

        [Fact]
        public void An_ad_gone_inactive_leaves_after_the_sync_and_resume_checks_the_version_again()
        {
            // A server of its own whose ads are all inactive; the phone starts offline with the ad it stored.
            using var server = new OwnServer();
            var ads = Path.Combine(server.Data, "werbeanzeigen.json");
            // string.Replace changes every match, unlike the single Regex replace in the previous
            // test, so no ad stays active.
            File.WriteAllText(ads, File.ReadAllText(ads).Replace("\"aktiv\": true", "\"aktiv\": false"));
            using var phone = place.Start(("STANDIN_SERVER", server.Url), ("STANDIN_OFFLINE", "1"));
            Assert.Contains("WerbungOverlay", ShowUntil(phone, s => s.Contains("WerbungOverlay")));

            phone.Do("offline off");
            // Once online, the sync learns that no ad is active, and the overlay must disappear.
            Assert.DoesNotContain("WerbungOverlay", ShowUntil(phone, s => !s.Contains("WerbungOverlay")));

            // A minimum version of 99 on the server makes the resume below show the update page as
            // the first element.
            server.State.MinVersion = "99";
            phone.Do("sleep");
            phone.Do("resume");
            Assert.StartsWith("#1 UpdatePage", ShowUntil(phone, s => s.StartsWith("#1 UpdatePage")));
        }

        /// <summary>Menu, then taps on its logo until the debug page shows.</summary>
        static void OpenDebugPage(Phone phone, int taps)
        {
            // Opens the menu through the button below [BtnMenu], then taps the logo the given
            // number of times in quick succession.
            phone.Do("tap " + ButtonBelow(phone, "[BtnMenu]"));
            phone.TapQuickly("logo_brameLor", taps);
            ShowUntil(phone, s => s.Contains("[EntryDateTimeOffset]"));
        }

        /// <summary>A server stand-in of the test's own, on a copy of the data files (edits count at once).</summary>
        sealed class OwnServer : IDisposable
        {
            readonly WebApplication app;

            /// <summary>
            /// Each server gets its own temporary directory, so edits to one copy never reach
            /// another server.
            /// </summary>
            public string Data { get; } = Directory.CreateTempSubdirectory("serverdata").FullName;
            /// <summary>
            /// The first bound address. Starting on port 0 lets the operating system pick a free
            /// port, so several servers can run at once.
            /// </summary>
            public string Url => app.Urls.First();
            /// <summary>
            /// Tests can change this state directly, as with MinVersion, while the server runs.
            /// </summary>
            public StandinState State => app.Services.GetRequiredService<StandinState>();

            public OwnServer()
            {
                // The value is discarded: the property is read only for what its getter does,
                // before the environment variable is changed below.
                _ = Phone.ServerUrl;
                foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StandinServerData")))
                    File.Copy(file, Path.Combine(Data, Path.GetFileName(file)));
                // The variable points at the copy only while Start runs, then is cleared so that
                // it does not reach servers started later in this process.
                Environment.SetEnvironmentVariable("STANDIN_SERVER_DATA", Data);
                app = StandinServer.Start("http://127.0.0.1:0");
                Environment.SetEnvironmentVariable("STANDIN_SERVER_DATA", null);
            }

            public List<string> Requests()
            {
                var snapshot = State.Snapshot();
                // Reads the snapshot's Anfragen property through reflection, takes it as a
                // sequence of request lines, and copies it into a list.
                return ((IEnumerable<string>)snapshot.GetType().GetProperty("Anfragen").GetValue(snapshot)).ToList();
            }

            /// <summary>
            /// Blocks until the server has stopped.
            /// </summary>
            public void Dispose() => app.StopAsync().Wait();
        }

        static void Until(Func<bool> condition, double seconds = 30)
        {
            // Checks the condition every 200 ms until it holds or the time runs out, then returns
            // either way without failing.
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
                Thread.Sleep(200);
        }
    }
}
