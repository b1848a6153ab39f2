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
            // The menu is open once its version label is listed.
            Assert.Contains("Label \"Version: 1.0.0.0\"", phone.ShowUntil("Label \"Version: 1.0.0.0\""));

            const string store = "https://play.google.com/store/apps/details?id=de.syterio.wetterapp";
            Assert.Contains("[device] store " + store, TapAndSee(phone, "\"App bewerten\"", "[device] store " + store));
            // The share text must carry both the greeting and the store link.
            var share = TapAndSee(phone, "\"App empfehlen\"", "[device] share ");
            Assert.Contains("[device] share Hi, probier doch mal die App \"Wetter | Landhof\".", share);
            Assert.Contains(store, share);
            Assert.Contains("[device] settings", TapAndSee(phone, "\"App-Einstellungen\"", "[device] settings"));
            Assert.Contains("[device] email to=apps@landhof.example", TapAndSee(phone, "\"Kontakt & Feedback\"", "[device] email "));

            // The legal entry opens a sub-list whose entries are tapped the same way.
            TapButtonOver(phone, "\"Rechtliches\"");
            Assert.Contains("[device] browser https://www.weatherpublisher.example/impressum.html", TapAndSee(phone, "\"Impressum\"", "[device] browser "));
            Assert.Contains("[device] browser https://www.weatherpublisher.example/datenschutz.html", TapAndSee(phone, "\"Datenschutzbestimmungen\"", "[device] browser "));
            Assert.Contains("[device] browser https://www.weatherpublisher.example/agb.html", TapAndSee(phone, "\"AGB\"", "[device] browser "));

            TapButtonOver(phone, "\"Hilfe\"");
            var help = phone.ShowUntil(s => s.Contains("PROGNOSE-WERTE") && s.Contains("Label \"Hochnebel\""));
            Assert.Contains("PROGNOSE-WERTE", help);
            Assert.Contains("Label \"Hochnebel\"", help);
            // One row per weather type: its title between the day and the night icon.
            var table = phone.Screen.SkipWhile(l => !l.Contains("WetterzustandView")).TakeWhile(l => !l.Contains("PARAMETER"));
            Assert.Equal(32, table.Count(l => l.Contains(" Image image")));
            Assert.Contains("[device] dial 01234-5678-0000", TapAndSee(phone, "01234-5678-0000", "[device] dial "));
            Assert.Contains("[device] email to=apps@support.example", TapAndSee(phone, "apps@support.example", "[device] email "));
            // Tapping the flyout's title closes it, as the close icon does below.
            TapButtonOver(phone, "HILFE UND INFO");
            Assert.DoesNotContain("HelpAndInfoFlyout", phone.ShowUntil(s => !s.Contains("HelpAndInfoFlyout")));

            TapButtonOver(phone, "\"Hilfe\"");
            TapButtonOver(phone, "Help.schliessen_white_black");
            Assert.DoesNotContain("HelpAndInfoFlyout", phone.ShowUntil(s => !s.Contains("HelpAndInfoFlyout")));
        }

        /// <summary>Walks the intro of a fresh device and picks 80331 München; ends on the weather page.</summary>
        internal static void StorePlace(Phone phone)
        {
            FirstRun.IntroTests.PickPlace(phone, "80331", "80331 München");
            // The weather page counts as loaded only once the today marker is listed as well.
            Assert.Contains("WeatherView", phone.ShowUntil(s => s.Contains("WeatherView") && s.Contains("(heute)")));
        }

        /// <summary>Taps the first Button listed after the line with the text (the button laid over it).</summary>
        internal static string TapButtonOver(Phone phone, string text)
        {
            // Show refreshes Screen so the search runs on the current listing; ShowUntil is needed
            // only when the text has not appeared yet.
            phone.Show();
            if (!phone.Screen.Any(l => l.Contains(text)))
                phone.ShowUntil(text);
            // SkipWhile starts at the first line with the text, and First takes the first Button
            // from there, including that line; First throws when no Button follows.
            var button = phone.Screen.SkipWhile(l => !l.Contains(text)).First(l => Regex.IsMatch(l, @"#\d+ Button\b"));
            // The element number is the run of digits after the line's first #.
            return phone.Do("tap " + Regex.Match(button, @"#(\d+)").Groups[1].Value);
        }

        /// <summary>Taps the Button over the text and returns what the phone shows and prints until a line holds the second text.</summary>
        static string TapAndSee(Phone phone, string text, string printed)
        {
            TapButtonOver(phone, text);
            return phone.ShowUntil(printed);
        }
    }
}
