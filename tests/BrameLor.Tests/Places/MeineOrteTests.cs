/*
 * Drives the simulated phone through the "Meine Orte" editor. The first test adds Hamburg by
 * search, drags it above München, closes the editor, and checks the strip order, then checks it
 * again on a new Phone opened on the same data folder. The second test adds Hamburg, which becomes
 * the selected place, deletes it, and expects München to be selected, alone in the strip, with no
 * delete button left.
 */
using Xunit;
using static BrameLor.Tests.Places.Places;

namespace BrameLor.Tests.Places
{
    public class MeineOrteTests
    {
        [Fact]
        public void A_place_added_and_dragged_in_my_places_keeps_its_order_in_the_strip_after_a_restart()
        {
            // Declared outside the using block so the reopened phone below can find the same
            // stored data after the first phone is disposed.
            string folder;
            using (var phone = StartWithMuenchen())
            {
                TapLast(phone, "[BtnEdit]");
                TapLast(phone, "\"Ort hinzufügen\"");
                AddBySearch(phone, "Hamburg", "20095 Hamburg");
                Assert.Contains("MEINE ORTE BEARBEITEN", phone.ShowUntil("MEINE ORTE BEARBEITEN"));
                phone.Do($"drag {Last(phone, "\"Hamburg\"")} {Last(phone, "\"München\"")}");
                phone.Show();
                // Closes the editor by tapping the element numbered one before the "Fertig" label.
                phone.Do("tap " + (Last(phone, "\"Fertig\"") - 1));
                // Waits for the flyout to close, so that Strip reads the weather view's strip and
                // not the editor's list.
                Assert.DoesNotContain("MeineOrteFlyout", phone.ShowUntil(s => !s.Contains("MeineOrteFlyout")));
                Assert.Equal(new[] { "Hamburg", "München" }, Strip(phone));
                folder = phone.DataFolder;
            }

            using var again = new Phone(folder);
            // Waits for both today's header and the add button, so the strip is built before Strip
            // reads it.
            again.ShowUntil(s => s.Contains("(heute)") && s.Contains("[BtnAdd]"));
            Assert.Equal(new[] { "Hamburg", "München" }, Strip(again));
        }

        [Fact]
        public void Deleting_the_selected_place_selects_the_first_and_the_last_place_cannot_be_deleted()
        {
            using var phone = StartWithMuenchen();
            TapLast(phone, "[BtnAdd]");
            AddBySearch(phone, "Hamburg", "20095 Hamburg");
            TapLast(phone, "[BtnEdit]");
            phone.ShowUntil("[GridDelete]");
            // The second place's delete button.
            phone.Do("tap " + (Last(phone, "[GridDelete]") + 2));
            WaitFor(phone, "München");

            Assert.Equal(("München", "München"), Selected(phone));
            Assert.Equal(new[] { "München" }, Strip(phone));
            Assert.DoesNotContain("[GridDelete]", phone.Show());
        }
    }
}
