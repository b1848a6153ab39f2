/*
 * Builds a four-page navigation stack with a back-capable title bar on top and a close button one
 * page below. Each tap should leave the pages the control was set up for. The stack's titles are
 * read afterwards to prove the pops really happened.
 */
using System.Linq;
using AppToolsV3.Views.Controls;
using Xamarin.Forms;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The toolkit's title bar and round X on the stand-in phone: a tap leaves the page(s) as the caller asked.</summary>
    [Collection("LocalDB")]
    public class NavigationControlsTests
    {
        /// <summary>
        /// The label "Seite name" lets the dump show which page is on top.
        /// </summary>
        static ContentPage Seite(string name, View control = null)
            => new ContentPage { Title = name, Content = new StackLayout { Children = { control ?? new Label(), new Label { Text = "Seite " + name } } } };

        [Fact]
        public void Top_bar_goes_back_and_close_button_pops_its_page_count()
        {
            NavigationPage navigation = null;
            var phone = ControlScreen.Start(() =>
            {
                navigation = new NavigationPage(Seite("Start"));
                // The pushes are not awaited; the stack becomes Start, Eins, Zwei, Drei.
                navigation.PushAsync(Seite("Eins"));
                navigation.PushAsync(Seite("Zwei", new CloseButton { PageCount = 2 }));
                navigation.PushAsync(Seite("Drei", new TopBar { Title = "Einstellungen", HasBackButton = true }));
                return navigation;
            });

            // The bar shows its title uppercased; tapping it goes back from Drei to Zwei.
            phone.Tap("\"EINSTELLUNGEN\"");
            Assert.Contains("Seite Zwei", phone.Show());
            // PageCount 2 pops Zwei and Eins together, leaving only Start.
            phone.Tap("x_black_white.svg");

            Assert.Contains("Seite Start", phone.Show());
            Assert.Equal(new[] { "Start" }, phone.Read(() => navigation.Navigation.NavigationStack.Select(p => p.Title).ToArray()));
        }
    }
}
