/*
 * Opens a DialogFlyout on a page that hosts flyouts in a grid. It taps the second button through
 * the Screen text commands and checks the awaited choice and that the dialog is gone.
 * HostActivity.Page is set only when the activity builds its app, so the dialog is created after
 * Screen.Start, on the main thread. Closing the dialog a second time must still finish within the
 * timeout.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Controls.Dialogs;
using AppToolsV3.Views.Pages.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace BrameLor.Tests.Toolkit
{
    [Collection("LocalDB")]
    public class ViewsDialogFlyoutTests
    {
        /// <summary>
        /// Implements IFlyoutPage by adding each flyout as another child of its single grid, next
        /// to the label.
        /// </summary>
        class FlyoutHostPage : ContentPage, IFlyoutPage
        {
            readonly Grid _grid = new Grid { Children = { new Label { Text = "Seite" } } };

            public FlyoutHostPage() => Content = _grid;

            // FlyoutControl announces an opening twice; the host keeps it once.
            public void AddFlyout(FlyoutControl flyout)
            {
                if (!_grid.Children.Contains(flyout))
                    _grid.Children.Add(flyout);
            }

            public void RemoveFlyout(FlyoutControl flyout) => _grid.Children.Remove(flyout);

            /// <summary>
            /// Lists the grid's flyout children, so a removed dialog no longer appears here.
            /// </summary>
            public IEnumerable<FlyoutControl> GetFlyouts() => _grid.Children.OfType<FlyoutControl>();
        }

        class HostActivity : FormsAppCompatActivity
        {
            /// <summary>
            /// Static so the test, which cannot reach the activity instance, can find the page that
            /// was loaded.
            /// </summary>
            internal static FlyoutHostPage Page;

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                Forms.Init(this, savedInstanceState);
                LoadApplication(new Application { MainPage = Page = new FlyoutHostPage() });
            }
        }

        [Fact]
        public void Dialog_answers_with_the_tapped_button_and_closes()
        {
            var screen = Screen.Start(typeof(HostActivity));
            // Both are assigned inside the main-thread callback. The "wait 1" below gives that
            // callback time to run before choice is used.
            Task<DialogFlyoutExtensions.ChooseResult> choice = null;
            DialogFlyout dialog = null;
            Device.BeginInvokeOnMainThread(() =>
            {
                dialog = new DialogFlyout("Test", HostActivity.Page) { FirstButtonText = "Mir egal", SecondButtonText = "Ok, zu den Einstellungen" };
                choice = dialog.OpenAndAwaitChooseAsync();
            });
            screen.Execute("wait 1");

            var shown = screen.Execute("show");
            // The test takes the first word of the "show" line that contains the second button's
            // text and sends it to "tap".
            var line = shown.Split('\n').First(l => l.Contains("Ok, zu den Einstellungen"));
            screen.Execute("tap " + line.Trim().Split(' ')[0]);
            screen.Execute("wait 1");

            // The five-second limit makes a dialog that never answers fail the test instead of
            // hanging it.
            Assert.True(choice.Wait(5000));
            Assert.Equal(DialogFlyoutExtensions.ChooseResult.Second, choice.Result);
            Assert.DoesNotContain("Mir egal", screen.Execute("show"));

            // Closing the dialog once more finds nothing to close and does not wait.
            Assert.True(Device.InvokeOnMainThreadAsync(() => dialog.CloseAsync()).Wait(5000));
        }
    }
}
