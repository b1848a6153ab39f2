/*
 * Shows one location's weather and keeps the header, banners, image, labels and charts in step
 * with a WeatherDataDto, a derived data status, a selected day, a display mode and a column mode.
 * Setting WeatherData fills placeholder days and hours when there is no data, matches the selected
 * day against the new data, then refreshes charts and labels, with dataIsChangeging marking that
 * window. Listeners subscribed in the constructor react to settings changes, city selection,
 * status changes and data updates, posting UI work to the main thread. Header scroll limits come
 * from safe-area insets and layout positions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using AppToolsV3;
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.Views;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Interfaces;
using FormsGestures;
using BrameLor.Models;
using BrameLor.Models.Enums;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Enums;
using BrameLor.Sync.Models.Extensions;
using BrameLor.ViewModels.Chart;
using BrameLor.Views.Controls.Loading;
using BrameLor.Views.Controls.Offline;
using BrameLor.Views.Controls.Weather.Banner;
using SkiaSharp;
using WetterApp.Charts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Controls.Weather
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WeatherView : ContentView, IDisposableView
    {
        /// <summary>
        /// Scroll offset at which the navigation row reaches the top edge below the safe area. It
        /// is the content padding plus the row's position relative to GridHeader, minus the top inset.
        /// </summary>
        private double MaxScrollForHeader
        {
            get
            {
                var top = 0d;
                var safeInset = SafeAreaService.Instance?.GetSafeAreaInsets();
                if (safeInset != null)
                    top = safeInset.Value.Top;

                // Example: padding top 20, navigation row at Y 300 relative to GridHeader and a
                // top inset of 44 give 20 + 300 - 44 = 276. Without a SafeAreaService instance the
                // inset counts as 0.
                return StackLayoutContent.Padding.Top + GridScrollHeaderNavigation.GetScreenCoordinatesRelativeTo(GridHeader).Y - top;
            }
        }
        /// <summary>
        /// Lower edge of the band in which the header is partly collapsed. The band is xHead's
        /// height tall and ends at MaxScrollForHeader, so with Max 276 and a height of 100 it spans
        /// 176 to 276.
        /// </summary>
        private double MinScrollForHeader
        {
            get { return MaxScrollForHeader - xHead.Height; }
        }

        private static bool HasUnsuccessfulTriedLoading { get; set; }

        private ChartViewBase Head { get; set; }
        private ChartViewBase Head2 { get; set; }

        private ChartViewBase OverviewHead { get; set; }
        private ChartViewBase Overview { get; set; }

        private ChartViewBase Niederschlag { get; set; }

        private ChartViewBase Temperatur { get; set; }
        private ChartViewBase TemperaturOver { get; set; }

        private ChartViewBase Wind { get; set; }
        private ChartViewBase WindOver { get; set; }

        private ChartViewBase Luft { get; set; }

        private ChartViewBase Druck { get; set; }

        /// <summary>
        /// Invoked from the CurrentMode setter on every real change, so it must be assigned before
        /// the mode is first changed.
        /// </summary>
        public Action<Mode> OnCurrentModeChanged { get; set; }
        public Mode CurrentMode
        {
            get
            {
                return _currentMode;
            }
            set
            {
                // Assigning the mode already held does nothing: no item update, no callback and no
                // autoscroll.
                if (_currentMode == value) return;
                _currentMode = value;

                // Mode items are updated before the callback runs, and the header snap comes last.
                UpdateModeItems();

                OnCurrentModeChanged(CurrentMode);

                AutoscrollHeader();
            }
        }

        /// <summary>
        /// Backed by the bindable WeatherDataProperty, so the getter returns null until the first
        /// assignment, which the listeners check for.
        /// </summary>
        public WeatherDataDto WeatherData
        {
            get { return (WeatherDataDto)GetValue(WeatherDataProperty); }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(nameof(value));

                if (WeatherData == value)
                    return;

                // The WeatherDataUpdatedEvent handler polls this flag and waits while it is set,
                // so an incoming update does not replace the data halfway through this refresh.
                dataIsChangeging = true;

                SetValue(WeatherDataProperty, value);

                // The status is derived first because the placeholder branch and the no-internet
                // circle both depend on it.
                DatenStatus = WeatherData.GetDatenStatus();

                if (DatenStatus == DatenStatus.KeineDatenVorhanden)
                {
                    // Gives the charts timestamps to draw against when no real data exists; the
                    // circle then receives null instead of the data.
                    CreateDummyData();
                    NoInternetCircle.WeatherData = null;
                }
                else
                    NoInternetCircle.WeatherData = WeatherData;

                // The selected day is resolved against the new data before UpdateDateOnChart and
                // InitForData run, so both see a day from the current Days list.
                InitCurrentDate();

                UpdateDateOnChart();
                InitForData(WeatherData);

                // In day mode the labels are refreshed through UpdateDayReferencingValues;
                // otherwise both location labels show the display name.
                if (CurrentMode == Mode.Day)
                    UpdateDayReferencingValues();
                else
                    LblOrt.Text = LblOrt2.Text = WeatherData.DisplayName;


                dataIsChangeging = false;

                // Writes the backing field directly, bypassing the CurrentDate setter and its
                // autoscroll. Only the date part is compared, so a stored day still matches when
                // its time of day differs. With no prior selection or no match, the new data's
                // GetMinDay is used.
                void InitCurrentDate()
                {
                    if (CurrentDate == null)
                        _currentDate = WeatherData.GetMinDay();
                    else
                    {
                        var date = CurrentDate.Timestamp.Date;
                        _currentDate = WeatherData.Days.Find(x => x.Timestamp.Date == date) ?? WeatherData.GetMinDay();
                    }
                }

                // Clears and refills the lists of the assigned DTO itself, not of a copy.
                void CreateDummyData()
                {
                    WeatherData.Days.Clear();
                    WeatherData.Hours.Clear();

                    var dayTimestamp = StaticValues.DateTimeToday;
                    var hourTimestamp = dayTimestamp;
                    // _hoursPerDay serves here as the day count: 8 days starting at
                    // StaticValues.DateTimeToday, each with a new moon.
                    for (int i = 0; i < _hoursPerDay; i++)
                    {
                        WeatherData.Days.Add(new DayDto { Timestamp = dayTimestamp, Moon = new MoonDto { Phase = MoonPhase.New } });
                        dayTimestamp = dayTimestamp.AddDays(1);
                    }

                    // 57 hour entries three hours apart, the last one 168 hours after the first.
                    for (int i = 0; i < 57; i++)
                    {
                        WeatherData.Hours.Add(new HourDto { Timestamp = hourTimestamp });
                        hourTimestamp = hourTimestamp.AddHours(3);
                    }
                }
            }
        }

        private BrameLor.Models.Enums.SpaltenMode _spaltenMode;
        public BrameLor.Models.Enums.SpaltenMode SpaltenMode
        {
            get
            {
                return _spaltenMode;
            }
            set
            {
                // UpdateChartModes runs only on a real change. The constructor and the settings
                // listener both assign this from WetStaticValues.
                if (_spaltenMode == value)
                    return;
                _spaltenMode = value;
                UpdateChartModes();
            }
        }

        public DayDto CurrentDate
        {
            get
            {
                return _currentDate;
            }
            set
            {
                // Same value is a no-op. Otherwise the day labels, the chart date and the header
                // snap are refreshed in that order.
                if (_currentDate == value) return;
                _currentDate = value;
                UpdateDayReferencingValues();

                UpdateDateOnChart();

                AutoscrollHeader();
            }
        }

        private void AutoscrollHeader()
        {
            // Before layout the width is 0 and the header positions are not meaningful, so nothing
            // scrolls.
            if (ParallaxScroll == null || ParallaxScroll.Width == 0)
                return;

            // Snaps only when the scroll lies inside the partly collapsed band. With Min 176 and
            // Max 276, scroll 200 animates to 276, while 100 or 300 stay as they are.
            if (ParallaxScroll.ScrollY < MinScrollForHeader || ParallaxScroll.ScrollY > MaxScrollForHeader)
                return;
            // The animated scroll is started on the main thread and not awaited.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(() => ParallaxScroll.ScrollToAsync(0, MaxScrollForHeader, true).ConfigureAwait(false));
        }

        public int Skip { get { return _skip; } private set { _skip = value; } }

        public double HeaderProgress
        {
            get { return _headerProgress; }
            // Raises HeaderProgressChanged on every assignment, even when the value is unchanged.
            // The handler in InitListener hides the header image, bottom places control and
            // sayings view only at exactly 1.
            private set { _headerProgress = value; HeaderProgressChanged?.Invoke(this, _headerProgress); }
        }
        public event EventHandler<double> HeaderProgressChanged;

        public double ImageProgress
        {
            get { return _imageProgress; }
            // Public and raises ImageProgressChanged on every assignment.
            set { _imageProgress = value; ImageProgressChanged?.Invoke(this, _imageProgress); }
        }
        public event EventHandler<double> ImageProgressChanged;

        public SpruchDefinitionDto SpruchDefinition
        {
            get { return _spruchDefinition; }
            private set
            {
                _spruchDefinition = value;
                // The picture is an embedded resource named after Bild. If it does not exist, the
                // standard definition drives both the sayings view and the image, while the field
                // keeps the requested definition.
                var path = $"BrameLor.Resources.Jpg.Wetterbilder.{SpruchDefinition.Bild}@3x.jpg";
                if (!SharedSourceImage.DoesSharedSourceExist(path))
                {
                    var standard = SpruchDefinitionDBController.StandardSpruchDefinition;
                    SpruecheView.SpruchDefinition = standard;
                    HeaderImage.SharedSource = $"BrameLor.Resources.Jpg.Wetterbilder.{standard.Bild}@3x.jpg";
                    return;
                }

                SpruecheView.SpruchDefinition = SpruchDefinition;
                HeaderImage.SharedSource = path;
            }
        }

        /// <summary>
        /// Tap handlers walk this list and test a touch position against each chart's last position
        /// and canvas height.
        /// </summary>
        private List<ChartViewBase> Charts { get; set; } = new List<ChartViewBase>();
        private bool firstUpdate = true;
        private double _headerProgress;
        private double _imageProgress;
        private DatenStatus? _datenStatus;
        private Mode _currentMode;
        private const int _hoursPerDay = 8;
        private DayDto _currentDate;
        private int _skip;
        private const int _visibleAnimationDuration = 500;
        private readonly BannerHelper _bannerHelper;
        private readonly ImageHelper _imageHelper;
        private bool _init;
        private ProgressAnimationHelper _headerPositionHelper;
        private ProgressAnimationHelper _headerImageMarginHelper;
        private ProgressAnimationHelper _headerImageScaleYHelper;
        private ProgressAnimationHelper _headerImageTransformYHelper;
        private bool dataIsChangeging;
        private bool syschange;
        private double _lastScroll;
        private bool doDayAnimation;
        private bool beTapped;
        private SpruchDefinitionDto _spruchDefinition;

        private bool IsInitialized { get; set; }

        public DatenStatus DatenStatus
        {
            get
            {
                // Reading through Value throws until a status has been assigned, which the
                // WeatherData setter does before anything else reads it.
                return _datenStatus.Value;
            }
            private set
            {
                // An unchanged status is ignored. The UI work is posted to the main thread because
                // the DatenStatusChangedEvent handler assigns this without switching threads.
                if (_datenStatus == value)
                    return;
                _datenStatus = value;
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Diagrams are shown unless there is no data. The banner and image helpers are
                    // told the status, and the head chart hides its weather icons and redraws when
                    // there is no data.
                    GridDiagrams.AnimateIsVisible(DatenStatus != DatenStatus.KeineDatenVorhanden, _visibleAnimationDuration);
                    _bannerHelper.OnDatenStatusChanged(DatenStatus);
                    _imageHelper.OnDatenStatusChanged(DatenStatus);

                    if (Head != null)
                    {
                        ((HeadChart)Head.ChartLogic).HideWeatherIcons = DatenStatus == DatenStatus.KeineDatenVorhanden;
                        Head.Invalidate();
                    }
                });
            }
        }

        public WeatherView()
        {
            // Must run first: every named control used below is created here.
            InitializeComponent();

            _bannerHelper = new BannerHelper(NoInternetBanner, LoadingFailedBanner, LoadingCircle);
            _imageHelper = new ImageHelper(SpruecheView, HeaderImage, definition =>
            {
                SpruchDefinition = definition;
            });

            // Bottom inset pads the content, top inset pads the header and pushes the sayings view
            // down by the same amount on top of its own margin.
            var safeInset = SafeAreaService.Instance?.GetSafeAreaInsets();
            if (safeInset != null)
            {
                StackLayoutContent.Padding = safeInset.Value.Bottom();

                xHead.Padding = safeInset.Value.Top();

                SpruecheView.Margin = new Thickness(0, safeInset.Value.Top + SpruecheView.Margin.Top, 0, 0);
            }

            // Each chart section's visibility starts from the stored setting; later changes arrive
            // through EinstellungChangedEvent.
            StackLayoutLuftdruck.IsVisible = WetStaticValues.IsLuftdruckActive;
            StackLayoutLuftfeuchte.IsVisible = WetStaticValues.IsLuftfeuchteActive;
            StackLayoutNiederschlag.IsVisible = WetStaticValues.IsNiederschlagActive;
            StackLayoutTemperatur.IsVisible = WetStaticValues.IsTemperaturActive;
            StackLayoutWind.IsVisible = WetStaticValues.IsWindActive;
            SpaltenMode = WetStaticValues.SpaltenMode;

            InitListener();
        }

        private void Gl_Tapping(object sender, TapEventArgs e)
        {
            try
            {
                var loc = e.ElementTouches[0];
                // The touch is converted to content coordinates by adding the scroll offset and
                // removing the content padding. Example: touch 100, scroll 400, padding 30 gives
                // 470, which falls inside a chart at 450 with canvas height 200, so the loop stops
                // there. Any exception is swallowed.
                var y = loc.Y + ParallaxScroll.ScrollY - StackLayoutContent.Padding.Top;

                foreach (var chart in Charts)
                {
                    var range1 = chart.LastPos.Item2;
                    var range2 = chart.LastPos.Item2 + chart.Canvas.Height;
                    if (y > range1 && y < range2)
                    {
                        y = 0;
                        break;
                    }
                }
            }
            catch { }
        }



        private void Gl_Tapped(object sender, TapEventArgs e)
        {
            try
            {
                var loc = e.ElementTouches[0];
                // Same hit test as Gl_Tapping but without removing the content padding; both
                // bounds are exclusive.
                var y = loc.Y + ParallaxScroll.ScrollY;

                foreach (var chart in Charts)
                {
                    if (chart.LastPos.Item2 < y && y < chart.LastPos.Item2 + chart.Canvas.Height)
                    {
                        y = 0;
                        break;
                    }
                }
            }
            catch { }
        }

        private void InitListener()
        {
            // Names match the WetStaticValues properties. Any name, including one no case handles,
            // still triggers UpdateOverview.
            WetMessageEvents.EinstellungChangedEvent.Subscribe(this, name =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    switch (name)
                    {
                        case "IsLuftdruckActive":
                            StackLayoutLuftdruck.IsVisible = WetStaticValues.IsLuftdruckActive;
                            break;
                        case "IsLuftfeuchteActive":
                            StackLayoutLuftfeuchte.IsVisible = WetStaticValues.IsLuftfeuchteActive;
                            break;
                        case "IsNiederschlagActive":
                            StackLayoutNiederschlag.IsVisible = WetStaticValues.IsNiederschlagActive;
                            break;
                        case "IsTemperaturActive":
                            StackLayoutTemperatur.IsVisible = WetStaticValues.IsTemperaturActive;
                            break;
                        case "IsWindActive":
                            StackLayoutWind.IsVisible = WetStaticValues.IsWindActive;
                            break;
                        case "SpaltenMode":
                            SpaltenMode = WetStaticValues.SpaltenMode;
                            break;
                    }

                    UpdateOverview();
                });
            });

            WetMessageEvents.GlobalSelectedCityIdChangedEvent.Subscribe(this, id =>
              {
                  Device.BeginInvokeOnMainThread(() =>
                  {
                      // Goes through the WeatherData setter, so a new city gets the full refresh,
                      // including placeholder data when it has none.
                      WeatherData = WeatherDataDBController.GetWeatherDataById(id);
                  });
              });

            SyncMessageEvents.DatenStatusChangedEvent.Subscribe(this, args =>
              {
                  // Events before any data is set, or for another city, are ignored; Item1 is the
                  // city id and Item2 the new status.
                  if (WeatherData == null)
                      return;
                  if (args.Item1 != WeatherData.City.Id)
                      return;
                  DatenStatus = args.Item2;
              });

            HeaderProgressChanged += (sender, progress) =>
             {
                 if (progress == 1)
                 {
                     HeaderImage.IsVisible = false;
                     OrteControlBottom.IsVisible = false;
                     SpruecheView.IsVisible = false;
                 }
                 else
                 {
                     HeaderImage.IsVisible = true;
                     OrteControlBottom.IsVisible = true;
                     SpruecheView.IsVisible = true;
                 }
             };

            SyncMessageEvents.WeatherDataUpdatedEvent.Subscribe(this, async daten =>
              {
                  // Before the first data arrives the handler waits for WeatherDataProperty to
                  // change instead of dropping the update.
                  if (WeatherData == null)
                      await this.WaitForPropertyChanged(WeatherDataProperty).ConfigureAwait(false);

                  var newDatenForCurrent = daten.FirstOrDefault(x => x.City.Id == WeatherData.City.Id);

                  if (newDatenForCurrent == null)
                      return;

                  // Polls every 100 ms until the view reports initialized and no WeatherData
                  // assignment is in progress.
                  while (!IsInitialized || dataIsChangeging)
                  {
                      _logger.Debug("Noch nicht aktualisiert");
                      await Task.Delay(100).ConfigureAwait(false);
                  }
                  Device.BeginInvokeOnMainThread(() =>
                  {
                      // Assigned on the main thread because the setter touches controls.
                      WeatherData = newDatenForCurrent;
                      _logger.Debug("Wetterdaten aktualisiert");
                  });
              });
        }
    }
}
