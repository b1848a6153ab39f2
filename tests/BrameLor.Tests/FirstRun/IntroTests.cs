/*
 * Drives a fresh device's first run through the Phone harness, tapping elements by the number
 * parsed from the screen listing and waiting with ShowUntil for each page change. A tappable area
 * is often listed right after its label, so many taps use the label's number plus one. GoToSearch
 * and PickPlace are shared helpers that other test classes call to reach the postcode search or a
 * stored place. One test restarts the app on the same data folder to check that the picked place
 * survives. The other walks the search through refused letters, ordered results, no result, a
 * cleared entry and offline.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace BrameLor.Tests.FirstRun
{
    /// <summary>The first run on a fresh device: splash, the intro's pages, the postcode search and picking a place.</summary>
    public class IntroTests
    {
        /// <summary>Which of the indicator's three dots is the active one (1-based), as the screen lists them.</summary>
        static int ActiveDot(Phone phone) =>
            phone.Screen.Where(l => l.Contains("Intro.dot_")).ToList().FindIndex(l => l.Contains("dot_aktiv_green")) + 1;

        /// <summary>From the welcome page to the search page: the start button, then the right arrow twice.</summary>
        internal static void GoToSearch(Phone phone)
        {
            // Find reads the Screen of the last show, so the start button must be listed before
            // its number is taken; ShowUntil keeps listing until the welcome page has replaced the
            // splash.
            phone.ShowUntil("L O S  G E H T ' S");
            // The tap area follows its label in the listing, so its number is the label's plus
            // one, e.g. a label listed as #7 gives "tap 8".
            phone.Do("tap " + (phone.Find("L O S  G E H T ' S") + 1));
            phone.ShowUntil("position 2/4");
            // Tap lists the screen and taps the first line holding the text, so each arrow tap
            // follows a wait for the page it should act on.
            phone.Tap("[BtnRight]");
            phone.ShowUntil("position 3/4");
            phone.Tap("[BtnRight]");
            // Position 4/4 is the search page; the assert makes a caller of this helper fail here
            // rather than at a later Find.
            Assert.Contains("position 4/4", phone.ShowUntil("position 4/4"));
        }

        /// <summary>Walks the intro of a fresh device to the search, types the postcode and taps the result (the button over its label).</summary>
        internal static void PickPlace(Phone phone, string postcode, string result)
        {
            GoToSearch(phone);
            // The typed text follows the entry's number in the command; results come from the
            // app's background work, hence the wait on the result text.
            phone.Do("type " + phone.Find("[Entry]") + " " + postcode);
            phone.ShowUntil(result);
            // As on the welcome page, the result's button follows its label in the listing.
            phone.Do("tap " + (phone.Find(result) + 1));
        }

        [Fact]
        public void Welcome_links_and_arrows_lead_to_the_search_and_a_picked_place_opens_at_once_and_on_the_next_start()
        {
            // dataFolder is carried out of the first using block so that the second Phone restarts
            // the app on the same device data.
            string dataFolder;
            using (var phone = new Phone())
            {
                // The very first show, taken before any wait, still catches the splash.
                Assert.Contains("Splash", phone.Do("show"));
                Assert.Contains("WelcomeView", phone.ShowUntil("WelcomeView"));

                // A transparent tap area lies over each of "Datenschutz" and "AGB".
                phone.Do("tap " + (phone.Find("\"AGB\"") + 1));
                // The first tap area after the AGB label opens the first link, and the device
                // prints a browser line; ShowUntil also searches the lines printed since the tap.
                Assert.Contains("[device] browser https://www.landportal.example/datenschutz.html", phone.ShowUntil("[device] browser https://www.landportal.example/datenschutz.html"));
                // Plus two reaches the second tap area listed after the AGB label.
                phone.Do("tap " + (phone.Find("\"AGB\"") + 2));
                Assert.Contains("[device] browser https://www.landportal.example/agb", phone.ShowUntil("[device] browser https://www.landportal.example/agb"));

                phone.Do("tap " + (phone.Find("L O S  G E H T ' S") + 1));
                Assert.Contains("position 2/4", phone.ShowUntil("position 2/4"));
                // ActiveDot returns the 1-based index of the green dot among the dot lines;
                // FindIndex gives -1 when no dot is green, which turns into 0 and fails here.
                Assert.Equal(1, ActiveDot(phone));
                phone.Tap("[BtnRight]");
                Assert.Contains("position 3/4", phone.ShowUntil("position 3/4"));
                Assert.Equal(2, ActiveDot(phone));
                // Going left must move both the position and the active dot back, from dot 2 to
                // dot 1.
                phone.Tap("[BtnLeft]");
                Assert.Contains("position 2/4", phone.ShowUntil("position 2/4"));
                Assert.Equal(1, ActiveDot(phone));
                phone.Tap("[BtnRight]");
                phone.ShowUntil("position 3/4");
                phone.Tap("[BtnRight]");
                Assert.Contains("SearchView", phone.ShowUntil("position 4/4"));
                Assert.Equal(3, ActiveDot(phone));
                // On the last page the right arrow is no longer listed, so there is no page after
                // the search.
                Assert.DoesNotContain("[BtnRight]", phone.Screen);

                // Three digits are enough to list results.
                phone.Do("type " + phone.Find("[Entry]") + " 930");
                // The item's button lies over its label.
                phone.ShowUntil("93047 Regensburg");
                phone.Do("tap " + (phone.Find("93047 Regensburg") + 1));
                var main = phone.ShowUntil("\"Regensburg\" [LblName]");
                // The listing starts with element #1, the page at the root, so StartsWith checks
                // which page is in front rather than whether the name appears anywhere.
                Assert.StartsWith("#1 MainPage", main);
                Assert.Contains("\"Regensburg\" [LblName]", main);
                dataFolder = phone.DataFolder;
            }

            // A new process on the same data folder is the app's next start on that device.
            using (var again = new Phone(dataFolder))
            {
                var shown = again.ShowUntil("\"Regensburg\" [LblName]");
                Assert.Contains("MainPage", shown);
                Assert.Contains("\"Regensburg\" [LblName]", shown);
                // With a place stored, the intro is skipped.
                Assert.DoesNotContain("IntroPage", shown);
            }
        }

        [Fact]
        public void Postcode_search_lists_german_places_first_refuses_letters_and_tells_no_result_and_offline()
        {
            using var phone = new Phone();
            GoToSearch(phone);
            var entry = phone.Find("[Entry]");

            // Letters are refused: the entry's line must hold no text between its number and its
            // name.
            phone.Do($"type {entry} abc");
            Assert.Contains("#" + entry + " Entry [Entry]", phone.ShowUntil("#" + entry + " Entry [Entry]"));

            // Waiting for the Swiss place, which is expected last in the list, lets the whole list
            // load before it is read.
            phone.Do($"type {entry} 8");
            phone.ShowUntil("8001 Zürich (Schweiz)");
            // Only label lines whose text starts with 8 are kept, and Split('"')[1] takes the text
            // between the first pair of quotes.
            var places = phone.Screen.Where(l => l.Contains("Label \"8")).Select(l => l.Split('"')[1]).ToList();
            // German places come first in postcode order and the Swiss one after them, even though
            // 8001 would sort before 80331.
            Assert.Equal(new List<string> { "80331 München", "83022 Rosenheim", "84028 Landshut", "85354 Freising", "85368 Moosburg an der Isar",
                "86150 Augsburg", "87435 Kempten (Allgäu)", "89073 Ulm", "8001 Zürich (Schweiz)" }, places);

            // A postcode with no place shows the no-result text instead of a list.
            phone.Do($"type {entry} 99999");
            Assert.Contains("Keine Ergebnisse gefunden", phone.ShowUntil("Keine Ergebnisse gefunden"));

            phone.Tap("[BtnClear]");
            // Clearing must both empty the entry and bring back the first-place hint, so the
            // condition waits until one listing holds both.
            var cleared = phone.ShowUntil(s => s.Contains("#" + entry + " Entry [Entry]") && s.Contains("Füge jetzt Deinen ersten Ort hinzu"));
            Assert.Contains("#" + entry + " Entry [Entry]", cleared);
            Assert.Contains("Füge jetzt Deinen ersten Ort hinzu", cleared);

            // With the device offline, the search reports no connection and lists nothing, even
            // for a postcode that listed München online.
            phone.Do("offline on");
            phone.Do($"type {entry} 80331");
            var offline = phone.ShowUntil("Du hast keine Internetverbindung!");
            Assert.Contains("Du hast keine Internetverbindung!", offline);
            Assert.DoesNotContain("80331 München", offline);
        }
    }
}
