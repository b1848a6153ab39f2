/*
 * Hosts the main screen, publishes itself through the static Instance, and keeps flyout controls
 * as children of GridMain. The constructor can hide the splash and adds the bottom safe-area inset
 * to the content padding. OnAppearing fades the splash out about a second later. A back press
 * first tries to close the top flyout and falls back to the default handling only when none is
 * left.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Services;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Interfaces;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Sync.Models.Dto;
using BrameLor.Views.Controls.Menu;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrameLor.Views.Pages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class MainPage : ContentPage, IFlyoutPage, IDisposableView
	{
		public static MainPage Instance { get; private set; } = null!;

		public MainPage(bool isShowSplash)
		{
			InitializeComponent();
			// Each new page overwrites Instance, so it points at the most recently built page.
			Instance = this;

			if (!isShowSplash)
			{
				SplashView.IsVisible = false;
			}

			Thickness? safeAreaInsets = SafeAreaService.Instance?.GetSafeAreaInsets();
			if (safeAreaInsets.HasValue)
			{
				// Only the bottom padding survives, and left, top and right become zero; for
				// example, a bottom of 10 plus an inset of 34 gives 44.
				GridContent.Padding = new Thickness(0, 0, 0, GridContent.Padding.Bottom + safeAreaInsets.Value.Bottom);
			}
		}

		protected override bool OnBackButtonPressed()
		{
			// Returning true consumes the back press while a flyout was closed or is still open.
			if (this.RequestCloseTopFlyout() != IFlyoutPageExtensions.RequestCloseTopFlyoutResult.NoFlyoutLeft)
				return true;

			return base.OnBackButtonPressed();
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

		protected override void OnAppearing()
		{
			// The continuation runs off the UI thread, so the fade is sent back to the main
			// thread; it runs again each time the page appears.
			_ = Task.Delay(1000).ContinueWith(_ =>
			{
				Device.BeginInvokeOnMainThread(() =>
				{
					_ = SplashView.AnimateIsVisible(false, 500);
				});
			});
		}
	}
}
