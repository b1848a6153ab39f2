/*
 * View model for a weather view that decides which single advertisement overlay to show. On
 * construction, and again whenever the app resumes or a sync finishes, it clears the overlay and
 * scans all stored ads. It keeps those that are active, whose schedule window contains the current
 * UTC time, and whose flip images are all downloaded, then wraps the earliest-created one in an
 * overlay view model. It also offers a command that opens the help flyout on the parent page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Models;
using AppToolsV3.ViewModels;
using AppToolsV3.Views.Extensions;
using BrameLor.Sync.Controller;
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using BrameLor.Views.Controls.Help;
using BrameLor.Views.Controls.Werbung;
using BrameLor.Sync.Api;

namespace BrameLor.Views.Controls.Weather
{
    public class WeatherViewVm: DisposableViewModel
    {
        public WeatherView View { get; }

        private WerbungOverlayVm _werbungOverlayVm;
        public WerbungOverlayVm WerbungOverlayVm
        {
            get => _werbungOverlayVm;
            // The setter also raises a change notification for HasWerbung, so anything bound to it
            // refreshes together with the overlay.
            private set => SetProperty(ref _werbungOverlayVm, value, nameof(WerbungOverlayVm), new[] { nameof(HasWerbung) });
        }

        public bool HasWerbung => (WerbungOverlayVm != null);

        #region Construktor

        /// <summary>
        /// InitWerbung runs before the subscriptions, so the first choice of ad is made
        /// synchronously during construction.
        /// </summary>
        public WeatherViewVm(WeatherView view)
        {
            View = view;

            InitWerbung();

            InitListener();
        }

        private void InitListener()
        {
            MessagingEvents.ResumeEvent.Subscribe(this, () =>
            {
                // Rebuilding is posted to the main thread so the property change notifications
                // from the setter are raised there.
                Device.BeginInvokeOnMainThread(InitWerbung);
            });
            BrameLor.Sync.Models.SyncMessageEvents.SyncDoneEvent.Subscribe(this, () =>
            {
                Device.BeginInvokeOnMainThread(InitWerbung);
            });
        }

        #endregion

        #region override

        /// <summary>
        /// Both events are unsubscribed so a disposed instance stops rebuilding its overlay.
        /// </summary>
        protected override void DisposeInternal()
        {
            MessagingEvents.ResumeEvent.Unsubscribe(this);
            BrameLor.Sync.Models.SyncMessageEvents.SyncDoneEvent.Unsubscribe(this);
        }

        #endregion

        #region Werbung
        
        private void InitWerbung()
        {
            // Cleared first, so if no ad qualifies the previous overlay disappears instead of
            // staying visible.
            WerbungOverlayVm = null;
            var jetzt = StaticValues.DateTimeUTCNow;
            var collection = new List<wetter_Werbeanzeigen>();
            foreach (var werbung in WerbeanzeigenDBController.GetAll())
            {
                if (werbung.aktiv == true)
                {
                    var planung = ZeitplanungDBController.GetZeitplanung(werbung);
                    // Ads without a schedule are skipped; both bounds are inclusive, so an ad
                    // whose start equals now is shown.
                    if (planung != null)
                    {
                        //Werbung soll noch nicht angezeigt werden
                        if (!(planung.Einblendung_Von > jetzt))
                        {
                            //Werbung soll nicht mehr angezeigt werden
                            if (!(planung.Einblendung_Bis < jetzt))
                            {
                                //Prüfe, ob alle Bilder für die Flips vorhanden sind
                                var allDownloaded = WerbeanzeigenBilderDBController.AllImagesDownloaded(werbung);

                                if (allDownloaded)
                                {
                                    collection.Add(werbung);
                                }
                            }
                        }
                    }
                }
            }

            if (collection.Count == 0) return;

            // The oldest ad by erstelltAm wins; on equal dates OrderBy is stable, so GetAll order
            // decides.
            var first = collection.OrderBy(x => x.erstelltAm).First();
            WerbungOverlayVm = new WerbungOverlayVm(first);
        }
        #endregion

        #region Commands

        public OccupyingCommand HelpCommand
        {
            // Each read creates a new command, whose action awaits the flyout until it is closed.
            get { return new OccupyingCommand(async () => await new HelpAndInfoFlyout(View.GetParentPage() as AppToolsV3.Views.Pages.Interfaces.IFlyoutPage).OpenAndAwaitClose().ConfigureAwait(false)); }
        }

        #endregion
    }
}
