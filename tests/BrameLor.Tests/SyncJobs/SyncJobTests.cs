using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using BrameLor.Tests.Weather;
using Microsoft.Extensions.DependencyInjection;
using Standin.Server;
using Xunit;
using static BrameLor.Tests.Weather.StoredPlace;

namespace BrameLor.Tests.SyncJobs
{
    /// <summary>The background sync, the ads and the app's sleep and resume, on the device of a stored place (80331 München).</summary>
    public class SyncJobTests : IClassFixture<StoredPlace>
    {
        static readonly Guid Landtechnik = Guid.Parse("6f1c2a4e-3b7d-4c8e-9a10-1b2c3d4e5f60");
        readonly StoredPlace place;

        public SyncJobTests(StoredPlace place) => this.place = place;

        [Fact]
        public void A_stale_place_is_fetched_again_once_the_phone_is_back_online()
        {
            // The debug page shifts the app's clock 12 hours on: the stored forecast's next run lies 6 to 12 hours back.
            string folder;
            using (var phone = place.Start())
            {
                OpenDebugPage(phone, 7);
                phone.Do($"type {phone.Find("[EntryDateTimeOffset]")} 12h");
                folder = phone.DataFolder;
            }

            using (var phone = new Phone(folder, new Dictionary<string, string> { ["STANDIN_OFFLINE"] = "1" }))
            {
                ShowUntil(phone, s => s.Contains("WeatherView"));
                phone.Do("wait 2");
                phone.Do("offline off");
                phone.Do("wait 3");

                OpenDebugPage(phone, 2);
                var updated = DateTime.ParseExact(Regex.Match(string.Join("\n", phone.Screen), @"Aktualisiert: ([\d.]+ [\d:]+) Uhr").Groups[1].Value, "dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
                Assert.InRange(updated, DateTime.Now.AddHours(12).AddMinutes(-2), DateTime.Now.AddHours(12).AddMinutes(1));
            }
        }

        [Fact]
        public void The_bouncing_ad_opens_full_screen_its_picture_opens_the_link_and_resume_pushes_the_click()
        {
            using var phone = place.Start();
            ShowUntil(phone, s => Regex.IsMatch(s, @"moved [\d.,-]+ \[Image\]"));
            Assert.Contains("WerbungOverlay", string.Join("\n", phone.Screen));
            var before = Phone.ServerState.Klicks.GetValueOrDefault(Landtechnik);

            phone.Do("tap " + ButtonBelow(phone, "WerbungOverlay"));
            ShowUntil(phone, s => s.Contains("WerbungView"));
            Assert.Contains("[device] browser https://www.example.org/landtechnik (external)", phone.Do("tap " + ButtonBelow(phone, "WerbungView")) + phone.Do("wait 1"));
            phone.Show();
            phone.Do("tap " + ButtonBelow(phone, "Zurück zum Wetter"));
            Assert.DoesNotContain("WerbungView", ShowUntil(phone, s => !s.Contains("WerbungView")));

            phone.Do("sleep");
            phone.Do("resume");
            Until(() => Phone.ServerState.Klicks.GetValueOrDefault(Landtechnik) > before);
            Assert.True(Phone.ServerState.Klicks[Landtechnik] > before);
        }

        [Fact]
        public void Resume_syncs_so_an_ad_gone_inactive_leaves_and_checks_the_version_again()
        {
            // A server of its own whose ads are all inactive.
            _ = Phone.ServerUrl;
            var data = Directory.CreateTempSubdirectory("serverdata").FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "StandinServerData")))
                File.Copy(file, Path.Combine(data, Path.GetFileName(file)));
            var ads = Path.Combine(data, "werbeanzeigen.json");
            File.WriteAllText(ads, File.ReadAllText(ads).Replace("\"aktiv\": true", "\"aktiv\": false"));
            Environment.SetEnvironmentVariable("STANDIN_SERVER_DATA", data);
            var server = StandinServer.Start("http://127.0.0.1:0");
            Environment.SetEnvironmentVariable("STANDIN_SERVER_DATA", null);
            var state = server.Services.GetRequiredService<StandinState>();
            try
            {
                using var phone = place.Start(("STANDIN_SERVER", server.Urls.First()));
                Assert.Contains("WerbungOverlay", string.Join("\n", phone.Screen));
                Until(() => Requests(state).Any(r => r.EndsWith("GET /wetter_zeitplanung/")));

                phone.Do("sleep");
                phone.Do("resume");
                Assert.DoesNotContain("WerbungOverlay", ShowUntil(phone, s => !s.Contains("WerbungOverlay")));

                state.MinVersion = "99";
                phone.Do("sleep");
                phone.Do("resume");
                Assert.StartsWith("#1 UpdatePage", ShowUntil(phone, s => s.StartsWith("#1 UpdatePage")));
            }
            finally
            {
                server.StopAsync().Wait();
            }
        }

        /// <summary>Menu, then taps on its logo until the debug page shows.</summary>
        static void OpenDebugPage(Phone phone, int taps)
        {
            phone.Do("tap " + ButtonBelow(phone, "[BtnMenu]"));
            ShowUntil(phone, s => s.Contains("logo_brameLor"));
            var logo = phone.Find("logo_brameLor");
            for (int i = 0; i < taps; i++)
                phone.Do("tap " + logo);
            ShowUntil(phone, s => s.Contains("[EntryDateTimeOffset]"));
        }

        static IEnumerable<string> Requests(StandinState state)
        {
            var snapshot = state.Snapshot();
            return (IEnumerable<string>)snapshot.GetType().GetProperty("Anfragen").GetValue(snapshot);
        }

        static void Until(Func<bool> condition, double seconds = 15)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(seconds))
                Thread.Sleep(200);
        }
    }
}
