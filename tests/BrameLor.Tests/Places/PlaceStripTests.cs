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
                Assert.Equal(("München", "München"), Selected(phone));
                TapLast(phone, "\"Hamburg\" [LblName]");
                Assert.Equal(("Hamburg", "Hamburg"), Selected(phone));
                folder = phone.DataFolder;
            }

            using var again = new Phone(folder);
            again.Show(3);
            Assert.Equal(("Hamburg", "Hamburg"), Selected(again));
        }

        [Fact]
        public void A_found_place_is_stored_and_selected_and_offline_the_choice_shows_the_no_internet_flyout()
        {
            using var phone = StartWithMuenchen();
            TapLast(phone, "[BtnAdd]");
            phone.Show(1);
            phone.Do($"type {Last(phone, "[Entry]")} Berli");
            phone.Show(1.5);
            var result = Last(phone, "\"10115 Berlin\"") + 1;

            phone.Do("offline on");
            phone.Do("tap " + result);
            Assert.Contains("KeinInternetView", phone.Show(1));
            phone.Do("tap " + (Last(phone, "Ok, verstanden") - 1));

            phone.Do("offline off");
            phone.Do("tap " + result);
            Assert.DoesNotContain("OrtSearchView", phone.Show(2));
            Assert.Equal(new[] { "München", "Berlin" }, Strip(phone));
            Assert.Equal(("Berlin", "Berlin"), Selected(phone));
        }
    }
}
