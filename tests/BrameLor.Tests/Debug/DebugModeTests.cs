using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace BrameLor.Tests.Debug
{
    // Binds the NetworkLogger's port, as the other tests of this collection do.
    [Collection("LocalDB")]
    public class DebugModeTests
    {
        /// <summary>The NetworkLogger's port; Phone points NETWORKLOGGER_ADDRESS at 127.0.0.1. Another test run on this machine may hold it a while.</summary>
        internal static UdpClient ListenToNetworkLogger()
        {
            for (var until = DateTime.UtcNow.AddMinutes(2); ; Thread.Sleep(250))
            {
                try
                {
                    return new UdpClient(new IPEndPoint(IPAddress.Loopback, 8080));
                }
                catch (SocketException e) when (e.SocketErrorCode == SocketError.AddressAlreadyInUse && DateTime.UtcNow < until)
                {
                }
            }
        }

        internal static string ReceiveUntil(UdpClient udp, string text)
        {
            var received = new StringBuilder();
            var until = DateTime.UtcNow.AddSeconds(30);
            while (DateTime.UtcNow < until && !received.ToString().Contains(text))
            {
                var next = udp.ReceiveAsync();
                if (next.Wait(until - DateTime.UtcNow))
                    received.Append(Encoding.ASCII.GetString(next.Result.Buffer));
            }
            return received.ToString();
        }

        static DateTime ShownNow(Phone phone)
        {
            phone.Show();
            var line = phone.Screen.First(l => l.Contains("[LblTimeOffsetResult]"));
            return DateTime.ParseExact(line.Split('"')[1], "dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [Fact]
        public void SevenLogoTapsOpenTheDebugPageWhoseTimeOffsetShiftsTheClockAndWhoseJsonSwitchSendsRequestJsonToTheNetworkLogger()
        {
            using var udp = ListenToNetworkLogger();
            using var phone = new Phone();
            phone.TapQuickly("logo_brameLor", 7);
            Assert.Contains("DebugPage", phone.ShowUntil("DebugPage"));
            Assert.Contains("Seite ge?ffnet", ReceiveUntil(udp, "DebugPage"));

            // The time offset: parts add up; input with a part it can't read is refused (no offset).
            var entry = phone.Find("EntryDateTimeOffset");
            phone.Do($"type {entry} -2d 3h");
            Assert.InRange(ShownNow(phone) - DateTime.Now, TimeSpan.FromHours(-45.1), TimeSpan.FromHours(-44.9));
            phone.Do($"type {entry} 5x");
            Assert.InRange(ShownNow(phone) - DateTime.Now, TimeSpan.FromMinutes(-1), TimeSpan.FromMinutes(1));

            phone.Tap("SwitchPrintRequestJson");
            phone.Do("tap " + phone.Find("IconButton"));
            // Opened again, the page shows the switch as it was left.
            phone.TapQuickly("logo_brameLor", 7);
            Assert.Contains("Switch on [SwitchPrintRequestJson]", phone.ShowUntil("[SwitchPrintRequestJson]"));
            phone.Do("tap " + phone.Find("IconButton"));
            FirstRun.IntroTests.GoToSearch(phone);
            phone.Do("type " + phone.Find("[Entry]") + " 80331");

            Assert.Contains("GET ", ReceiveUntil(udp, "\"postcode\":\"80331\""));
        }

        [Fact]
        public void InThePastThePlaceAddedGetsTheFakeForecastWhoseAgeTheDebugPageShowsAfterARestart()
        {
            string dataFolder;
            using (var phone = new Phone())
            {
                phone.TapQuickly("logo_brameLor", 7);
                phone.ShowUntil("EntryDateTimeOffset");
                // Into the first of the two times with fake data that the page names.
                var offset = DateTime.UtcNow - new DateTime(2020, 12, 15, 12, 0, 0, DateTimeKind.Utc);
                phone.Do($"type {phone.Find("EntryDateTimeOffset")} -{offset.Days}d -{offset.Hours}h -{offset.Minutes}m");
                phone.Do("tap " + phone.Find("IconButton"));
                FirstRun.IntroTests.PickPlace(phone, "80331", "80331 München");

                var shown = phone.ShowUntil("\"Fakestadt\"");
                Assert.Contains("\"Fakestadt\"", shown);
                Assert.Contains("\"15.12. (heute)\"", shown);

                // After the intro the main page stands without a navigation stack: the logo only tells.
                phone.Do("tap " + (phone.Find("burger_menu") + 1));
                phone.TapQuickly("logo_brameLor", 2);
                Assert.Contains("[alert] Debug Modus aktiv", phone.ShowUntil("[alert] Debug Modus aktiv"));
                phone.Do("answer Ok");
                dataFolder = phone.DataFolder;
            }

            using (var phone = new Phone(dataFolder))
            {
                // WetterApp's images (the parameter icons, the "?") are found from the start: debug mode would tell of each missing one.
                Assert.DoesNotContain("Cannot find EmbeddedResource", phone.ShowUntil("fragezeichen_white_black"));
                phone.ShowUntil("burger_menu");
                phone.Do("tap " + (phone.Find("burger_menu") + 1));
                phone.TapQuickly("logo_brameLor", 2);
                Assert.Contains("München\\nDaten: 14.12.2020 17-Uhr-Paket", phone.ShowUntil("München\\nDaten: 14.12.2020 17-Uhr-Paket"));
            }
        }
    }
}
