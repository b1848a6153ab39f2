/*
 * Shows the toolkit's error page, no-internet page and app tile on their own, each with a view
 * model whose callbacks record what was pressed. The tests tap the shown captions or icons, then
 * check those records or the screen's command output. The tile test passes the app's Android link
 * and expects the store request built from it.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using AppToolsV3.Modules.ExternalApps;
using AppToolsV3.Views.Pages;
using AppToolsV3.Views.Pages.Error;
using DATEN;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The toolkit's error and no-internet pages and its app tile on the stand-in phone.</summary>
    [Collection("LocalDB")]
    public class PagesTests
    {
        [Fact]
        public void Error_page_shows_its_text_and_closes_on_the_x()
        {
            var closed = false;
            // CloseAction returns a finished task, so the close is complete when the tap returns.
            var phone = ControlScreen.Start(() => new ErrorPage
            {
                BindingContext = new ErrorPageVm { Title = "Fehler", Text = "Die Daten konnten nicht geladen werden.", CloseAction = () => { closed = true; return Task.CompletedTask; } }
            });

            Assert.Contains("Die Daten konnten nicht geladen werden.", phone.Show());
            phone.Tap("x_black_white.svg");

            Assert.True(closed);
        }

        [Fact]
        public void No_internet_page_retries_and_closes()
        {
            var pressed = new List<string>();
            var phone = ControlScreen.Start(() =>
            {
                var page = new NoInternetPage();
                // The view model gets the page itself along with the retry and close callbacks.
                page.BindingContext = new NoInternetPageVm(page)
                {
                    Text = "Bitte prüfe Deine Verbindung.",
                    OnRetry = () => { pressed.Add("Wiederholen"); return Task.CompletedTask; },
                    OnClose = () => pressed.Add("X")
                };
                return page;
            });

            phone.Tap("Wiederholen");
            phone.Tap("x_black_white.svg");

            // Retry must fire before close, in tap order, and each only once.
            Assert.Equal(new[] { "Wiederholen", "X" }, pressed);
        }

        [Fact]
        public void App_tile_shows_the_app_and_opens_its_store_page_when_not_installed()
        {
            var phone = ControlScreen.Start(() => new ExternalAppView
            {
                BindingContext = new ExternalAppVm(new MRAppref { Beschreibung = "Maschinenring Agrar", AppLink_Android = "de.example.agrar" })
            });

            // The tap's output and the following dump are joined below, since the store request
            // may appear in either one.
            var output = phone.Tap("Maschinenring Agrar");

            Assert.Contains("[device] store https://play.google.com/store/apps/details?id=de.example.agrar", output + phone.Show());
        }
    }
}
