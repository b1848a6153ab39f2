/*
 * Backs an ad view: it exposes the ad's picture read from the local store, a bottom padding chosen
 * from the safe-area insets, and a tap command that opens the ad's web link, retrying once with
 * the other browser mode and logging if both attempts fail.
 */
using System;
using AppToolsV3.Commanding;
using AppToolsV3.Logging;
using AppToolsV3.Views;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrameLor.Views.Controls.Werbung
{
    public class WerbungViewVm : ViewModelBase
    {
        private static readonly Logger _logger = new Logger();

        public ImageSource Image { get; }

        private readonly wetter_Werbeanzeigen _werbeanzeige;


        public WerbungViewVm(wetter_Werbeanzeigen werbeanzeige)
        {
            _werbeanzeige = werbeanzeige;

            // The stream factory runs when the image source is loaded, not here in the
            // constructor.
            Image = ImageSource.FromStream(() => WerbeanzeigenBilderDBController.ReadBild(werbeanzeige));
        }

        /// <summary>
        /// Only when every inset is zero does the image get 20 units of bottom padding; any nonzero
        /// inset gives none.
        /// </summary>
        public Thickness ImageSafeArea => AppToolsV3.StaticValues.SafeAreaInsets == new Thickness(0)
                                      ? new Thickness(0, 0, 0, 20)
                                      : new Thickness(0);

        public OccupyingCommand ImageClickedCommand => new OccupyingCommand(async () =>
        {
            try
            {
                try
                {
                    // Only an exact true selects External; otherwise SystemPreferred is used
                    // first.
                    await Browser.OpenAsync(_werbeanzeige.weblink, _werbeanzeige.extern_oeffnen == true ? BrowserLaunchMode.External : BrowserLaunchMode.SystemPreferred).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // Retries with the opposite mode; a second failure falls through to the outer
                    // catch.
                    await Browser.OpenAsync(_werbeanzeige.weblink, _werbeanzeige.extern_oeffnen == true ? BrowserLaunchMode.SystemPreferred : BrowserLaunchMode.External).ConfigureAwait(false);
                }
            }
            catch (Exception exception)
            {
                // The error is logged and not rethrown, so a failed open ends the command quietly.
                _logger.Error(exception, "Url", _werbeanzeige.weblink, "Id Werbeanzeige", _werbeanzeige.ID);
            }
        });
    }
}
