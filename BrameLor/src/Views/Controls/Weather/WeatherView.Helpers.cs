/*
 * Holds part of a weather view: a one-way WeatherData bindable property, a Day/Week mode enum, two
 * nested helpers that follow sync progress, and the view's one-time setup with a chart animation
 * timer. ImageHelper chooses between the standard Spruch definition and today's, and hands it to a
 * callback. BannerHelper shows either the no-internet banner, the loading-failed banner or the
 * loading circle. Both helpers subscribe to SyncStartedEvent and SyncDoneEvent in their
 * constructors and unsubscribe in Dispose. They share the outer HasUnsuccessfulTriedLoading flag:
 * BannerHelper writes it and both helpers read it. Init runs once; OnParentSet restarts the chart
 * timer whenever the view is reattached.
 */
using System;
using System.Threading.Tasks;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Enums;
using AppToolsV3;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Interfaces;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models;
using BrameLor.ViewModels.Chart;
using BrameLor.Views.Controls.Loading;
using BrameLor.Views.Controls.Offline;
using BrameLor.Views.Controls.Weather.Banner;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BrameLor.Views.Controls.Werbung;
using SkiaSharp.Views.Forms;

namespace BrameLor.Views.Controls.Weather
{
    public partial class WeatherView : ContentView, IDisposableView
    {
        #region Logger

        private static readonly Logger _logger = new Logger("D:\\a\\1\\s\\BrameLor\\BrameLor\\Views\\Controls\\Weather\\WeatherView.xaml.cs");

        #endregion


        #region BindableProperties  

        /// <summary>
        /// One-way binding with default(WeatherDataDto) as its default value.
        /// </summary>
        public static readonly BindableProperty WeatherDataProperty =
            BindableProperty.Create(nameof(WeatherData),
                typeof(WeatherDataDto),
                typeof(WeatherView),
                default(WeatherDataDto),
                BindingMode.OneWay);

        #endregion

        #region Variablen

        public enum Mode
        {
            Day,
            Week
        }

        #endregion

        #region ImageHelper

        /// <summary>
        /// Setting CurrentDisplayStatus at once pushes a Spruch definition through the callback
        /// given to the constructor, so the status and the displayed text move together.
        /// </summary>
        private class ImageHelper : IDisposable
        {
            private readonly Action<SpruchDefinitionDto> _setSpruchDefinition;

            /// <summary>
            /// CurrentDayWhileLoading shows the same content as CurrentDay, but it marks that a
            /// sync is running, so a failed sync can fall back to the placeholder.
            /// </summary>
            private enum DisplayStatus
            {
                Placeholder,
                CurrentDay,
                CurrentDayWhileLoading
            }
            private DisplayStatus _currentDisplayStatus;
            private DisplayStatus CurrentDisplayStatus
            {
                get => _currentDisplayStatus;
                // Every assignment posts the callback again, even when the value is unchanged. A
                // value outside the enum throws NotImplementedException.
                set
                {
                    _currentDisplayStatus = value;
                    switch (_currentDisplayStatus)
                    {
                        case DisplayStatus.Placeholder:
                            SetPlaceholder();
                            break;
                        case DisplayStatus.CurrentDay:
                        case DisplayStatus.CurrentDayWhileLoading:
                            SetCurrentDay();
                            break;
                        default:
                            throw new NotImplementedException(_currentDisplayStatus.ToString());
                    }

                    void SetPlaceholder()
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The callback runs through BeginInvokeOnMainThread, so the status can
                            // be set from any thread.
                            _setSpruchDefinition(SpruchDefinitionDBController.StandardSpruchDefinition);
                        });
                    }

                    void SetCurrentDay()
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // The definition is looked up for StaticValues.DateTimeToday when the
                            // posted action runs, not when the status was set.
                            _setSpruchDefinition(SpruchDefinitionDBController.GetSpruchDefinitionForDate(StaticValues.DateTimeToday));
                        });
                    }
                }
            }

            public SpruecheView SpruecheView { get; }
            public SharedSourceImage HeaderImage { get; }


            public ImageHelper(SpruecheView spruecheView, SharedSourceImage headerImage, Action<SpruchDefinitionDto> setSpruchDefinition)
            {
                SpruecheView = spruecheView;
                HeaderImage = headerImage;
                _setSpruchDefinition = setSpruchDefinition;
                // Subscriptions are keyed by this and stay active until Dispose is called.
                RegisterListener();
            }

            private void RegisterListener()
            {
                SyncMessageEvents.SyncStartedEvent.Subscribe(this, () =>
                {
                    // A sync start only lifts the placeholder, and only if no earlier attempt
                    // failed and a sync is active.
                    if (CurrentDisplayStatus != DisplayStatus.Placeholder) return;

                    if (HasUnsuccessfulTriedLoading || !SyncController.Instance.IsSyncActive) return;
                    CurrentDisplayStatus = DisplayStatus.CurrentDayWhileLoading;
                });
                SyncMessageEvents.SyncDoneEvent.Subscribe(this, result =>
                {
                    // On completion, CurrentDayWhileLoading becomes CurrentDay on success and
                    // Placeholder on any other result. Placeholder changes only on success.
                    // CurrentDay is left as it is.
                    if (CurrentDisplayStatus == DisplayStatus.CurrentDayWhileLoading)
                    {
                        if (result == SyncController.SyncResult.Successful)
                        {
                            CurrentDisplayStatus = DisplayStatus.CurrentDay;
                        }
                        else
                        {
                            CurrentDisplayStatus = DisplayStatus.Placeholder;
                        }
                    }
                    else
                    {
                        if (CurrentDisplayStatus != DisplayStatus.Placeholder) return;

                        if (result == SyncController.SyncResult.Successful)
                        {
                            CurrentDisplayStatus = DisplayStatus.CurrentDay;
                        }
                    }
                });
            }

            public void Dispose()
            {
                SyncMessageEvents.SyncStartedEvent.Unsubscribe(this);
                SyncMessageEvents.SyncDoneEvent.Unsubscribe(this);
            }

            /// <summary>
            /// Any status other than KeineDatenVorhanden shows the current day. Without data, the
            /// view shows the loading state only if a sync is running and no earlier attempt
            /// failed.
            /// </summary>
            public void OnDatenStatusChanged(DatenStatus datenStatus)
            {
                switch (datenStatus)
                {
                    case DatenStatus.KeineDatenVorhanden:
                        if (!HasUnsuccessfulTriedLoading && SyncController.Instance.IsSyncActive)
                        {
                            CurrentDisplayStatus = DisplayStatus.CurrentDayWhileLoading;
                        }
                        else
                        {
                            CurrentDisplayStatus = DisplayStatus.Placeholder;
                        }
                        break;
                    default:
                        CurrentDisplayStatus = DisplayStatus.CurrentDay;
                        break;
                }
            }
        }

        #endregion

        #region BannerHelper

        private class BannerHelper : IDisposable
        {
            public NoInternetBanner NoInternetBanner { get; }
            public LoadingCircle LoadingCircle { get; }
            public LoadingFailedBanner LoadingFailedBanner { get; }
            /// <summary>
            /// IsVisible keeps the last requested visibility. The sync handlers act only while it
            /// is true, so the banners react to syncs only after OnDatenStatusChanged has reported
            /// missing data.
            /// </summary>
            public bool IsVisible { get; private set; }

            public BannerHelper(NoInternetBanner noInternetBanner, LoadingFailedBanner loadingFailedBanner, LoadingCircle loadingCircle)
            {
                NoInternetBanner = noInternetBanner;
                LoadingCircle = loadingCircle;
                LoadingFailedBanner = loadingFailedBanner;
                RegisterListener();
            }


            private void RegisterListener()
            {
                SyncMessageEvents.SyncStartedEvent.Subscribe(this, () =>
                {
                    // Re-evaluates which banner to show, because the running sync changes the
                    // isLoading result.
                    if (!IsVisible) return;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        _ = SetIsVisibleAsync(true);
                    });
                });
                SyncMessageEvents.SyncDoneEvent.Subscribe(this, result =>
                {
                    if (!IsVisible) return;

                    // AlreadySyncing leaves the flag unchanged, because another sync is still
                    // running and will report its own result.
                    if (result == SyncController.SyncResult.Successful)
                    {
                        HasUnsuccessfulTriedLoading = false;
                    }
                    else if (result != SyncController.SyncResult.AlreadySyncing)
                    {
                        HasUnsuccessfulTriedLoading = true;
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Success hides all three banners. Any other result keeps them visible and
                        // recomputes which one is shown.
                        _ = SetIsVisibleAsync(result != SyncController.SyncResult.Successful);
                    });
                });
            }

            public void Dispose()
            {
                SyncMessageEvents.SyncStartedEvent.Unsubscribe(this);
                SyncMessageEvents.SyncDoneEvent.Unsubscribe(this);
            }

            public void OnDatenStatusChanged(DatenStatus datenStatus)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _ = SetIsVisibleAsync(datenStatus == DatenStatus.KeineDatenVorhanden);
                });
            }

            /// <summary>
            /// IsVisible is set before the first await, so sync handlers firing during the
            /// animation already see the new value. When visible, exactly one control is shown.
            /// With the flag false and a sync active, only the loading circle shows. With the flag
            /// true, the loading-failed banner shows. With the flag false, no sync and not Online,
            /// the no-internet banner shows.
            /// </summary>
            private async Task SetIsVisibleAsync(bool isVisible)
            {
                IsVisible = isVisible;
                if (isVisible)
                {
                    var isLoading = !HasUnsuccessfulTriedLoading && SyncController.Instance.IsSyncActive;
                    var hasInternet = HasUnsuccessfulTriedLoading || ConnectionService.Instance.Connection == ConnectionState.Online;

                    await Task.WhenAll(
                        NoInternetBanner.AnimateIsVisible(!isLoading && !hasInternet, _visibleAnimationDuration),
                        LoadingFailedBanner.AnimateIsVisible(!isLoading && hasInternet, _visibleAnimationDuration),
                        LoadingCircle.AnimateIsVisible(isLoading, _visibleAnimationDuration)
                    ).ConfigureAwait(false);
                }
                else
                {
                    await Task.WhenAll(
                        NoInternetBanner.AnimateIsVisible(false, _visibleAnimationDuration),
                        LoadingFailedBanner.AnimateIsVisible(false, _visibleAnimationDuration),
                        LoadingCircle.AnimateIsVisible(false, _visibleAnimationDuration)
                    ).ConfigureAwait(false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Prevents a second timer from starting while one is still ticking.
        /// </summary>
        private bool _animationTimerRunning;

        private void StartAnimationTimer()
        {
            if (_animationTimerRunning)
                return;
            _animationTimerRunning = true;

            // When the view loses its parent, the callback clears the flag and returns false, so
            // that timer ends and a later call can start a fresh one.
            Device.StartTimer(TimeSpan.FromMilliseconds(17), () =>
            {
                if (Parent == null)
                {
                    _animationTimerRunning = false;
                    return false;
                }

                // Each chart advances one animation step per tick.
                Charts.ForEach(c => c.Animate());

                return true;
            });
        }

        /// <summary>
        /// Restarts the timer only after Init has run; before that, Init starts it itself.
        /// </summary>
        protected override void OnParentSet()
        {
            base.OnParentSet();
            if (_init && Parent != null)
                StartAnimationTimer();
        }

        /// <summary>
        /// Guarded by _init, so the sizing below is done once. It uses Width, Height and the page's
        /// Height as they are at call time and does not recompute them later.
        /// </summary>
        private async Task Init()
        {
            if (_init)
                return;
            _init = true;

            // About 60 frames per second (17 ms). Returning true keeps the timer running; the
            // timer stops while the view has no parent and starts again when it gets one.
            StartAnimationTimer();

            // For example, a Height of 800 gives a bottom margin of 320.
            HeaderImage.Margin = new Thickness(0, 0, 0, Height * 0.4);
            if (Width < 350)
            {
                GridDayInfo.Padding = new Thickness(10, 12);
            }

            // For example, a page Height of 700 gives 350, so the content gets a top padding of
            // 350 and a bottom padding of 210.
            var halfPageHeight = this.GetParentPage().Height / 2;
            
            StackLayoutContent.Padding = new Thickness(0, halfPageHeight, 0, halfPageHeight * 0.6);

            // Both helpers get 0 and the content's top padding as their first pair of values. For
            // a Height of 800, the margin values are -80 and -136, and the scale values are 1 and
            // 1.1.
            _headerImageMarginHelper = new ProgressAnimationHelper(0, StackLayoutContent.Padding.Top, -(Height * 0.1), -(Height * 0.17));
            _headerImageScaleYHelper = new ProgressAnimationHelper(0, StackLayoutContent.Padding.Top, 1, 1.1);

            // Whenever OrteControlTop's height changes, both Orte controls get a top margin of
            // halfPageHeight minus that height. For example, with a half page of 350 and a control
            // height of 50, the margin is 300, so the top control ends at half the page.
            OrteControlTop.DoWhenPropertyChanged(HeightProperty, () =>
            {
                var topControlStartMargin = new Thickness(0, halfPageHeight - OrteControlTop.Height, 0, 0);
                OrteControlBottom.Margin = topControlStartMargin;
                OrteControlTop.Margin = topControlStartMargin;
                return true;
            });

            // Without safe-area insets, both Werbung views are pulled up by 20.
            if (StaticValues.SafeAreaInsets.IsEmpty)
            {
                WerbungView1.Margin = new Thickness(0, -20, 0, 0);
                WerbungView2.Margin = new Thickness(0, -20, 0, 0);
            }

            UpdateSize();

            // Calling the scroll handler once with offset 0.01 applies its scroll-dependent
            // updates before the user scrolls.
            ParallaxScroll_Scrolled(ParallaxScroll, new ScrolledEventArgs(0, 0.01));
        }
    }
}
