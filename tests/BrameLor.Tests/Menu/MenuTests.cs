using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace BrameLor.Tests.Menu
{
    public class MenuTests
    {
        [Fact]
        public void MenuAndHelpMakeTheDeviceActWithTheAppsValues()
        {
            using var phone = new Phone();
            StorePlace(phone);
            TapButtonOver(phone, "[BtnMenu]");
            Assert.Contains("Label \"Version: 1.0.0.0\"", phone.Show());

            const string store = "https://play.google.com/store/apps/details?id=de.syterio.wetterapp";
            Assert.Contains("[device] store " + store, TapButtonOver(phone, "\"App bewerten\""));
            var share = TapButtonOver(phone, "\"App empfehlen\"");
            Assert.Contains("[device] share Hi, probier doch mal die App \"Wetter | Landhof\".", share);
            Assert.Contains(store, share);
            Assert.Contains("[device] settings", TapButtonOver(phone, "\"App-Einstellungen\""));
            Assert.Contains("[device] email to=apps@landhof.example", TapButtonOver(phone, "\"Kontakt & Feedback\""));

            TapButtonOver(phone, "\"Rechtliches\"");
            Assert.Contains("[device] browser https://www.weatherpublisher.example/impressum.html", TapButtonOver(phone, "\"Impressum\""));
            Assert.Contains("[device] browser https://www.weatherpublisher.example/datenschutz.html", TapButtonOver(phone, "\"Datenschutzbestimmungen\""));
            Assert.Contains("[device] browser https://www.weatherpublisher.example/agb.html", TapButtonOver(phone, "\"AGB\""));

            TapButtonOver(phone, "\"Hilfe\"");
            var help = phone.Show(1);
            Assert.Contains("PROGNOSE-WERTE", help);
            Assert.Contains("Label \"Hochnebel\"", help);
            // One row per weather type: its title between the day and the night icon.
            var table = phone.Screen.SkipWhile(l => !l.Contains("WetterzustandView")).TakeWhile(l => !l.Contains("PARAMETER"));
            Assert.Equal(32, table.Count(l => l.Contains(" Image image")));
            Assert.Contains("[device] dial 01234-5678-0000", TapButtonOver(phone, "01234-5678-0000"));
            Assert.Contains("[device] email to=apps@support.example", TapButtonOver(phone, "apps@support.example"));
            TapButtonOver(phone, "HILFE UND INFO");
            Assert.DoesNotContain("HelpAndInfoFlyout", phone.Show(1));

            TapButtonOver(phone, "\"Hilfe\"");
            TapButtonOver(phone, "Help.schliessen_white_black");
            Assert.DoesNotContain("HelpAndInfoFlyout", phone.Show(1));
        }

        /// <summary>Walks the intro of a fresh device and picks 80331 München; ends on the weather page.</summary>
        internal static void StorePlace(Phone phone)
        {
            phone.Show(2);
            phone.Do("tap " + (phone.Find("L O S  G E H T ' S") + 1));
            phone.Tap("[BtnRight]");
            phone.Tap("[BtnRight]");
            phone.Show();
            phone.Do("type " + phone.Find("[Entry]") + " 80331");
            phone.Show(1.5);
            TapButtonOver(phone, "80331 München");
            Assert.Contains("WeatherView", phone.Show(3));
        }

        /// <summary>Taps the first Button listed after the line with the text (the button laid over it).</summary>
        internal static string TapButtonOver(Phone phone, string text)
        {
            phone.Show();
            var button = phone.Screen.SkipWhile(l => !l.Contains(text)).First(l => Regex.IsMatch(l, @"#\d+ Button\b"));
            return phone.Do("tap " + Regex.Match(button, @"#(\d+)").Groups[1].Value);
        }
    }
}
