/*
 * Checks the place strip on the simulated phone. Tapping a place moves both the strip's marker and
 * the header to it, and the last choice survives a restart on the same data folder. A search
 * result picked while offline opens the no-internet flyout and adds nothing. Picked again online,
 * it closes the search, appends Berlin to the strip and selects it.
 */
using Xunit;
using static BrameLor.Tests.Places.Places;

namespace BrameLor.Tests.Places
{
    public class PlaceStripTests
    {
        [Fact]
        public void A_tapped_place_is_shown_and_stays_selected_after_a_restart()
        {
            string folder;
            using (var phone = StartWithMuenchen())
            {
                TapLast(phone, "[BtnAdd]");
                AddBySearch(phone, "Hamburg", "20095 Hamburg");
                TapLast(phone, "\"München\" [LblName]");
                WaitFor(phone, "München");
                Assert.Equal(("München", "München"), Selected(phone));
                TapLast(phone, "\"Hamburg\" [LblName]");
                WaitFor(phone, "Hamburg");
                Assert.Equal(("Hamburg", "Hamburg"), Selected(phone));
                folder = phone.DataFolder;
            }

            // Nothing is tapped on the reopened phone, so the header can only name Hamburg from
            // what the first phone stored.
            using var again = new Phone(folder);
            WaitFor(again, "Hamburg");
            Assert.Equal(("Hamburg", "Hamburg"), Selected(again));
        }

        [Fact]
        public void A_found_place_is_stored_and_selected_and_offline_the_choice_shows_the_no_internet_flyout()
        {
            using var phone = StartWithMuenchen();
            TapLast(phone, "[BtnAdd]");
            phone.ShowUntil("OrtSearchView");
            phone.Do($"type {Last(phone, "[Entry]")} Berli");
            phone.ShowUntil("\"10115 Berlin\"");
            // The result's number is kept so that the same element can be tapped twice, once
            // offline and once online; the tap goes to the element numbered one after the result's
            // label.
            var result = Last(phone, "\"10115 Berlin\"") + 1;

            phone.Do("offline on");
            phone.Do("tap " + result);
            Assert.Contains("KeinInternetView", phone.ShowUntil("KeinInternetView"));
            // Closes the flyout through the element numbered one before its "Ok, verstanden" text.
            phone.Do("tap " + (Last(phone, "Ok, verstanden") - 1));

            phone.Do("offline off");
            phone.Do("tap " + result);
            Assert.DoesNotContain("OrtSearchView", phone.ShowUntil(s => !s.Contains("OrtSearchView")));
            WaitFor(phone, "Berlin");
            Assert.Equal(new[] { "München", "Berlin" }, Strip(phone));
            Assert.Equal(("Berlin", "Berlin"), Selected(phone));
        }
    }
}
