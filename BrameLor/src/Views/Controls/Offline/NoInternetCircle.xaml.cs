/*
 * Shows an icon when a city's weather data is missing while offline or is outdated, and opens a
 * matching flyout when it is tapped. Visibility is recomputed in three cases: when WeatherData
 * changes, when a data-status event arrives for the same city, or when connectivity changes. Each
 * case ends in UpdateIsVisible, which picks the icon, publishes Status and animates visibility.
 * Dispose removes both event subscriptions made during construction. A tap runs a command that is
 * created on first use and chooses the flyout from the current Status.
 */
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Models;
using AppToolsV3.Services;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Sync.Models;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Enums;
using BrameLor.Sync.Models.Extensions;
using BrameLor.Views.Controls.Info;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DatenStatus = BrameLor.Sync.Models.Enums.DatenStatus;

namespace BrameLor.Views.Controls.Offline
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoInternetCircle : ContentView, System.IDisposable
    {
        public static readonly BindableProperty WeatherDataProperty = BindableProperty.Create(nameof(WeatherData),
            typeof(WeatherDataDto), typeof(NoInternetCircle), null, BindingMode.OneWay);

        /// <summary>
        /// OneWayToSource, so the control pushes its computed icon state out to a bound source;
        /// only this class can set it.
        /// </summary>
        public static readonly BindableProperty StatusProperty = BindableProperty.Create(nameof(Status),
            typeof(IconStatus), typeof(NoInternetCircle), IconStatus.Hidden, BindingMode.OneWayToSource);


        public WeatherDataDto WeatherData
        {
            get { return (WeatherDataDto)GetValue(WeatherDataProperty); }
            set { SetValue(WeatherDataProperty, value); }
        }

        public IconStatus Status
        {
            get { return (IconStatus )GetValue(StatusProperty); }
            private set { SetValue(StatusProperty, value); }
        }

        private const int _animationDuration = 500;

        public NoInternetCircle()
        {
            InitializeComponent();

            // When a safe-area inset is available, the bottom margin grows by it, so an inset of
            // 34 turns a bottom margin of 10 into 44.
            if (SafeAreaService.Instance?.GetSafeAreaInsets() is { } safeAreaInsets)
            {
                Margin = new Thickness(Margin.Left, Margin.Top, Margin.Right, Margin.Bottom + safeAreaInsets.Bottom);
            }
            
            InitListener();
        }

        private void InitListener()
        {
            SyncMessageEvents.DatenStatusChangedEvent
                .Subscribe(this, args =>
                {
                    // Status events are ignored until WeatherData is set and whenever they concern
                    // another city's Id.
                    if (WeatherData == null)
                        return;

                    if (args.idCity != WeatherData.City.Id)
                        return;

                    UpdateIsVisible();
                });

            MessagingEvents.ConnectivityChanged
                .Subscribe(this, () => { UpdateIsVisible(); });

            this.RegisterElementForDispose();
        }

        private void UpdateIsVisible()
        {
            var shouldBeVisible = false;
            var icon = IconStatus.Hidden;

            if (WeatherData != null)
            {
                var datenStatus = WeatherData.GetDatenStatus();

                switch (datenStatus)
                {
                    case DatenStatus.DatenVorhanden:
                        break;
                    // Missing data shows the no-internet icon only when the connection is not
                    // Online; missing data while online falls to default and stays hidden.
                    case DatenStatus.KeineDatenVorhanden when ConnectionService.Instance.Connection != ConnectionState.Online:
                        shouldBeVisible = true;
                        Icon.SharedSource = "BrameLor.Resources.Svg.Dialogs.kein_internet_white_red_white.svg";
                        icon = IconStatus.NoInternet;
                        break;
                    // Outdated data shows the exclamation icon whatever the connection state.
                    case DatenStatus.DatenVeraltet:
                        shouldBeVisible = true;
                        Icon.SharedSource = "BrameLor.Resources.Svg.Dialogs.exclamation_white_red_white.svg";
                        icon = IconStatus.NoData;
                        break;
                    default:
                        break;
                }
            }

            // Status is updated before the animation is queued, so a tap reads the state computed
            // here.
            Status = icon;

            // The fade is dispatched to the main thread, so it runs there whichever thread raised
            // the triggering event.
            Device.BeginInvokeOnMainThread(() => { this.AnimateIsVisible(shouldBeVisible, _animationDuration); });
        }

        public void Dispose()
        {
            SyncMessageEvents.DatenStatusChangedEvent.Unsubscribe(this);
            MessagingEvents.ConnectivityChanged.Unsubscribe(this);
        }

        private OccupyingCommand _openCommand;

        /// <summary>
        /// Built once and cached in _openCommand, so every tap goes through the same command
        /// instance.
        /// </summary>
        private OccupyingCommand OpenCommand => _openCommand ??= new OccupyingCommand(async () =>
        {
            // Does nothing unless the control sits inside a page implementing IFlyoutPage, which
            // the flyouts need as their parent.
            if (this.GetParentPage() is not IFlyoutPage parent)
                return;

            // Hidden opens nothing.
            switch (Status)
            {
                case IconStatus.NoInternet:
                    await new KeinInternetViewFlyout(parent).OpenAndAwaitClose().ConfigureAwait(false);
                    break;
                case IconStatus.NoData:
                    await new DatenVeraltetViewFlyout(parent).OpenAndAwaitClose().ConfigureAwait(false);
                    break;
                default:
                    break;
            }
        });

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // Only WeatherData changes trigger a recompute; changes to Status itself do not, which
            // avoids looping back into UpdateIsVisible.
            if (propertyName == nameof(WeatherData))
            {
                UpdateIsVisible();
            }
        }

        private void Button_Clicked(object sender, System.EventArgs e)
        {
            OpenCommand.Execute();
        }

        public enum IconStatus
        {
            Hidden,
            NoInternet,
            NoData
        }
    }
}
