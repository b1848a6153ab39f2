/*
 * Tests the locate button on the intro's search page, which is reached through
 * IntroTests.GoToSearch. Without a device location, the button lists nothing and frees the page
 * again. With a location, it lists the place there, and that place opens. When location permission
 * is denied, a dialog offers the settings, and afterwards the postcode search still works.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace BrameLor.Tests.FirstRun
{
    /// <summary>The Standort button on the intro's search page.</summary>
    public class LocateMeTests
    {
        [Fact]
        public void Without_a_location_nothing_is_listed_and_with_one_the_place_there_is_listed_and_opens()
        {
            using var phone = new Phone();
            IntroTests.GoToSearch(phone);

            phone.Tap("[BtnStandort]");
            // The page is locked (disabled) while the location is sought.
            phone.Do("wait 1");
            var none = phone.ShowUntil(s => !s.Contains("(disabled)"));
            // No location gives no results list at all, and the page is usable again with the
            // button and the left arrow listed.
            Assert.DoesNotContain("ListViewResults", none);
            Assert.Contains("[BtnStandort]", none);
            Assert.DoesNotContain("(disabled)", none);
            Assert.Contains("[BtnLeft]", none);

            // The location command sets the device position that the next tap reads.
            phone.Do("location 48.14,11.58");
            phone.Tap("[BtnStandort]");
            // A single item, shown with the green locate icon, is the place at that position.
            var located = phone.ShowUntil("1 items [ListViewResults]");
            Assert.Contains("1 items [ListViewResults]", located);
            Assert.Contains("Intro.standort_green.svg", located);
            Assert.Contains("80331 München", located);

            phone.Do("tap " + (phone.Find("80331 München") + 1));
            var main = phone.ShowUntil("\"München\" [LblName]");
            Assert.StartsWith("#1 MainPage", main);
            Assert.Contains("\"München\" [LblName]", main);
        }

        [Fact]
        public void Denied_permission_asks_for_the_settings_opens_them_once_and_leaves_the_page_usable()
        {
            // Settings reach the app process as environment variables; permission is denied
            // although a location exists, so the dialog comes from the denial and not from a
            // missing position.
            using var phone = new Phone(settings: new Dictionary<string, string> { ["STANDIN_PERMISSIONS_DENIED"] = "1", ["STANDIN_LOCATION"] = "48.14,11.58" });
            IntroTests.GoToSearch(phone);

            phone.Tap("[BtnStandort]");
            Assert.Contains("KeinZugriffAufStandortDialog", phone.ShowUntil("KeinZugriffAufStandortDialog"));
            phone.Tap("zu den");
            var settings = phone.ShowUntil("[device] settings");
            // The settings line is counted over what was shown plus one more second of output, so
            // the settings must have been opened exactly once.
            Assert.Single(Regex.Matches(settings + phone.Do("wait 1"), @"\[device\] settings"));

            // Back from the settings, still denied.
            phone.Do("sleep");
            phone.Do("resume");
            phone.Do("wait 1");
            var back = phone.ShowUntil(s => !s.Contains("KeinZugriffAufStandortDialog") && !s.Contains("(disabled)"));
            Assert.DoesNotContain("KeinZugriffAufStandortDialog", back);
            Assert.DoesNotContain("ListViewResults", back);
            Assert.DoesNotContain("(disabled)", back);

            // "Mir egal": the dialog closes, and the postcode search works.
            phone.Tap("[BtnStandort]");
            phone.Tap("Mir egal");
            Assert.DoesNotContain("KeinZugriffAufStandortDialog", phone.ShowUntil(s => !s.Contains("KeinZugriffAufStandortDialog")));
            // The postcode search still lists results after the dialog is dismissed.
            phone.Do("type " + phone.Find("[Entry]") + " 80331");
            Assert.Contains("80331 München", phone.ShowUntil("80331 München"));
        }
    }
}
