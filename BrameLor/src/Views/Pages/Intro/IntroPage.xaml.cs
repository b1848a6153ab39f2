/*
 * Code-behind for an intro carousel whose scroll position drives a web view background, a page
 * indicator, arrow buttons and the search entry on the last page. Each scroll event turns the
 * horizontal offset into a progress fraction, sends it to the web view as JavaScript, fades the
 * indicator and right button, and focuses or unfocuses the search entry around the last page. The
 * page count comes from the view model assigned in the constructor, because setting BindingContext
 * runs OnBindingContextChanged. Flyouts are hosted as children of the main grid.
 */
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Pages.Intro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IntroPage : ContentPage, IFlyoutPage
    {
        /// <summary>
        /// Screen width in device-independent units, used as the width of one carousel page; for
        /// example, 1080 px at density 2.7 gives 400.
        /// </summary>
        private readonly double _pageWidth;

        private int _pageCount;

        private int _currentPageIndex;

        /// <summary>
        /// Last progress fraction sent to the background, replayed when the page appears again.
        /// </summary>
        private float lastOffset = 0.01f;

        private int Updates;
        private static readonly Logger _logger = new Logger("D:\\a\\1\\s\\BrameLor\\BrameLor\\Views\\Pages\\Intro\\IntroPage.xaml.cs");

        private IntroPageVm Vm { get; }

        public IntroPage()
        {
            _pageWidth = (DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density);
            InitializeComponent();
            // Arrows start one page width off-screen to the right and slide in as the first page
            // scrolls away.
            GridArrows.TranslationX = _pageWidth;
            BindingContext = Vm = new IntroPageVm(this);
            InitHandler();
        }

        public void AddFlyout(FlyoutControl flyout)
        {
            GridMain.Children.Add(flyout);
        }

        public void RemoveFlyout(FlyoutControl flyout)
        {
            GridMain.Children.Remove(flyout);
        }

        public IEnumerable<FlyoutControl> GetFlyouts()
        {
            return GridMain.Children.OfType<FlyoutControl>();
        }

        private void UpdateBackground(float percent)
        {
            Updates++;

            try
            {
                // Replaces a decimal comma so the script always gets a dot, e.g. "0,5" becomes
                // "0.5"; exceptions thrown while starting the call are ignored.
                wvBackground.EvaluateJavaScriptAsync($"if(doscroll) doscroll({percent.ToString().Replace(",", ".")})");
            }
            catch
            { }
        }


        private void CarouselView_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {
            var carouselView = sender as CarouselView;

            // Divides by three page widths, the scroll span of four pages, regardless of
            // _pageCount; with width 400 and offset 600, percent is 0.5.
            var percent = Convert.ToSingle(e.HorizontalOffset / (carouselView.Width * 4 - carouselView.Width));
            lastOffset = percent;
            UpdateBackground(percent);
            UpdateIndicator(e);
            FocusEntry(e);
        }

        private void FocusEntry(ItemsViewScrolledEventArgs e)
        {
            var lastPageIndex = _pageCount - 1;
            // Matches only when the last page is centred and the offset is within 1 unit of a page
            // boundary, so focus happens once the carousel has settled, not mid-swipe.
            if (e.CenterItemIndex == lastPageIndex && MathHelper.FloorRemainder(e.HorizontalOffset, _pageWidth).EqualsNearly(0, 1))
            {
                var searchPage = (SearchViewVm)((IntroPageVm)BindingContext).ViewModels.Last();

                if (!searchPage.HasResults)
                {
                    searchPage.Content.Entry.Focus();
                }
            }
            else if (e.CenterItemIndex == lastPageIndex - 1 && _currentPageIndex == lastPageIndex)
            {
                // Reached only when moving from the last page back to the one before it, so the
                // keyboard closes on leaving the search page.
                var searchPage = (SearchViewVm)((IntroPageVm)BindingContext).ViewModels.Last();
                searchPage.Content.Entry.Unfocus();
            }

            // Stored so the unfocus branch fires only on a transition away from the last page.
            _currentPageIndex = e.CenterItemIndex;
        }

        private void UpdateIndicator(ItemsViewScrolledEventArgs e)
        {
            if (e.FirstVisibleItemIndex == 0)
            {
                // Fades the indicator in over the first page: offset 0 gives opacity 0, a full
                // page width gives 1, while the arrows slide in by the same amount.
                IndicatorView.Opacity = e.HorizontalOffset / _pageWidth;
                GridArrows.TranslationX = _pageWidth - e.HorizontalOffset;
            }
            else
            {
                IndicatorView.Opacity = 1;
                GridArrows.TranslationX = 0;
            }


            if (e.FirstVisibleItemIndex == _pageCount - 2)
            {
                var difference = e.HorizontalOffset - (e.FirstVisibleItemIndex * _pageWidth);
                // Fades the right button out between the last two pages; with width 400, first
                // visible index 2 and offset 1000, difference is 200 and opacity 0.5.
                GridBtnRight.Opacity = 1 - (difference / _pageWidth);
            }
            else
            {
                GridBtnRight.Opacity = e.FirstVisibleItemIndex > _pageCount - 2 ? 0 : 1;
            }

            // The indicator skips the first page: centre index 1 maps to position 0.
            IndicatorView.Position = Math.Max(e.CenterItemIndex - 1, 0);
        }

        private void InitHandler()
        {
            GridArrows.DoWhenPropertyChanged(VisualElement.HeightProperty,
                () =>
                {
                    var introView1 = Vm.ViewModels.OfType<IntroPageVm.Intro1ViewVm>().First().Content;

                    _ = Task.Run(async () =>
                    {
                        Point p;
                        // Polls every 50 ms until the icon has non-empty coordinates relative to
                        // its view.
                        while (true)
                        {
                            p = introView1.Icon.GetScreenCoordinatesRelativeTo(introView1);
                            if (!p.IsEmpty)
                            {
                                break;
                            }

                            await Task.Delay(50).ConfigureAwait(false);
                        }

                        var pContent = CarouselView.GetScreenCoordinatesRelativeTo(GridContent);
                        // Adds the carousel's offset within GridContent to express the icon
                        // position in that grid's space.
                        p = new Point(p.X + pContent.X, p.Y + pContent.Y);

                        // Aligns the arrows a quarter of the icon's height below its top edge.
                        var topDistance = p.Y + (introView1.Icon.Height / 4);

                        // The layout change is marshalled back to the main thread because this
                        // code runs inside Task.Run.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            GridArrows.Margin = new Thickness(GridArrows.Margin.Left, topDistance, GridArrows.Margin.Right, 0);
                            GridArrows.VerticalOptions = LayoutOptions.Start;
                        });
                    });
                    return true;
                }
                );
        }

        private void BtnLeft_Clicked(object sender, EventArgs e)
        {
            if (CarouselView.Position > 0)
            {
                CarouselView.Position--;
            }
        }

        private void BtnRight_Clicked(object sender, EventArgs e)
        {
            if (CarouselView.Position < _pageCount - 1)
            {
                CarouselView.Position++;
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (BindingContext == null)
            {
                return;
            }

            var vm = (IntroPageVm)BindingContext;
            _pageCount = vm.ViewModels.Count;
        }

        private void ContentPage_Appearing(object sender, EventArgs e)
        {
            // Sends the saved progress immediately, again after one second, and hides the splash
            // view 1.5 seconds after appearing.
            UpdateBackground(lastOffset);
            _ = Task.Run(async () =>
            {
                await Task.Delay(1000).ConfigureAwait(false);
                Device.BeginInvokeOnMainThread(() =>
                {
                    UpdateBackground(lastOffset);
                });

                await Task.Delay(500).ConfigureAwait(false);
                Device.BeginInvokeOnMainThread(() =>
                {
                    SplashView.AnimateIsVisible(false);
                });
            });
        }

        protected override bool OnBackButtonPressed()
        {
            this.RequestCloseTopFlyout();
            // Returning true consumes the back press, so it only closes the top flyout and never
            // navigates back from this page.
            return true;
        }
    }
}
