/*
 * Checks that an error report that cannot be sent is kept and goes out with the next send. A
 * device first gets a stored place, and its forecast is then moved back so that the weather page
 * shows the stale badge. The app is pointed at a port where nothing listens, so the first report
 * fails. A server is then started on that port, and the second send must deliver both reports, one
 * without a contact and one with a contact.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LiteDB;
using Microsoft.Extensions.DependencyInjection;
using Standin.Server;
using Xunit;
using static BrameLor.Tests.Menu.MenuTests;

namespace BrameLor.Tests.Menu
{
    public class ErrorReportTests
    {
        [Fact]
        public void AReportThatCannotBeSentStaysStoredAndGoesWithTheNextSend()
        {
            string device;
            using (var first = new Phone())
            {
                StorePlace(first);
                device = first.DataFolder;
            }
            // The forecast is edited between the two runs, while no app process has the database
            // open.
            MakeForecastStale(device);

            // A server of its own, down until the second report.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            // Starting and stopping a listener on port 0 yields a free port with nothing
            // listening, so the app's requests fail until the server is started there.
            listener.Stop();

            using var phone = new Phone(device, new Dictionary<string, string> { ["STANDIN_SERVER"] = url });
            // With the server unreachable, the weather page shows the no-internet badge, which
            // leads to the report.
            Assert.Contains("NoInternetCircle", phone.ShowUntil("NoInternetCircle"));
            OpenErrorReport(phone);
            TapButtonOver(phone, "FEHLERDATEN ÜBERMITTELN");
            // The thanks appear even though this send fails.
            Assert.Contains("DANKE", phone.ShowUntil("DANKE"));
            Assert.DoesNotContain("FehlerdatenSendenView", phone.ShowUntil(s => !s.Contains("FehlerdatenSendenView")));
            TapButtonOver(phone, "DANKE");
            Assert.DoesNotContain("DANKE", phone.ShowUntil(s => !s.Contains("DANKE")));

            OpenErrorReport(phone);
            using var server = StandinServer.Start(url);
            var state = server.Services.GetRequiredService<StandinState>();
            phone.Do("type " + phone.Find("[EntryContact]") + " max@example.org");
            TapButtonOver(phone, "FEHLERDATEN ÜBERMITTELN");
            // Polls at most 120 times a quarter second, about 30 seconds, and stops once the
            // server holds two reports; each wait keeps the app's loop running.
            for (var i = 0; i < 120 && state.Fehlerberichte.Count < 2; i++)
                phone.Do("wait 0.25");

            // OrderBy places the null contact of the first report before the typed one, so the
            // order of arrival does not matter.
            Assert.Equal(new object[] { null, "max@example.org" },
                state.Fehlerberichte.Select(b => b["Contact"]?.ToString()).OrderBy(c => c));
            Assert.Contains("DANKE", phone.ShowUntil("DANKE"));
        }

        /// <summary>The stale-data badge, its flyout, "Das Problem besteht weiterhin?".</summary>
        static void OpenErrorReport(Phone phone)
        {
            TapButtonOver(phone, "NoInternetCircle");
            Assert.Contains("VERALTET!", phone.ShowUntil("VERALTET!"));
            TapButtonOver(phone, "Das Problem besteht weiterhin?");
            Assert.Contains("BITTE SENDE UNS\\nDEINE FEHLERDATEN", phone.ShowUntil("BITTE SENDE UNS\\nDEINE FEHLERDATEN"));
        }

        /// <summary>Moves the stored forecast's model run 20 hours back: the data is from yesterday.</summary>
        static void MakeForecastStale(string device)
        {
            // Opens the user database inside the device's data folder.
            using var db = new LiteDatabase($"Filename={Path.Combine(device, "Database", "UserData.lite")};Connection=direct");
            var places = db.GetCollection("WeatherData");
            foreach (var place in places.FindAll().ToList())
            {
                var run = place["Run"].AsDocument;
                // Both run times move back 20 hours, e.g. a run at 12:00 becomes 16:00 the day
                // before.
                run["Current"] = run["Current"].AsDateTime.AddHours(-20);
                run["Next"] = run["Next"].AsDateTime.AddHours(-20);
                // Update writes the changed document back to the collection; the edits above only
                // change the loaded copy.
                places.Update(place);
            }
        }
    }
}
