using System;
using System.Collections.Generic;
using AppToolsV3;
using AppToolsV3.Commanding;
using AppToolsV3.Services;
using AppToolsV3.ViewModels;
using AppToolsV3.Views;
using WetterApp.Draw.HTML.Welcome;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrameLor.Views.Pages.Intro
{
	public class IntroPageVm : ViewModelBase
	{
		// ===========
		// private fields
		// ===========

		private readonly IntroPage _page;

		// ===========
		// properties
		// ===========

		public List<ViewModelBase> ViewModels { get; }

		/// <summary>
		/// A new source is built on every read: iOS gets the Html variant, all other platforms the
		/// SVGHtml variant.
		/// </summary>
		public HtmlWebViewSource BackgroundHtml
		{
			get
			{
				if (Device.RuntimePlatform == Device.iOS)
					return new HtmlWebViewSource { Html = Welcomehtml.Html };

				else
					return new HtmlWebViewSource { Html = Welcomehtml.SVGHtml };
			}
		}
		/// <summary>
		/// Only the top inset is applied; without a SafeAreaService instance the margin falls back
		/// to 0.
		/// </summary>
		public Thickness SafeMargin => new Thickness(0, SafeAreaService.Instance?.GetSafeAreaInsets().Top ?? 0, 0, 0);

		// ===========
		// constructor
		// ===========

		public IntroPageVm(IntroPage page)
		{
			_page = page;

			// The order of this list is the page order of the carousel, so the index set in
			// OnStart depends on it.
			ViewModels = new List<ViewModelBase>
			{
				new WelcomeViewVm
				{
					OnStart = () =>
					{
						// Position 1 is the first info page, directly after the welcome page at
						// index 0 in ViewModels.
						_page.CarouselView.Position = 1;
					}
				},
				new Intro1ViewVm(),
				new Intro2ViewVm(),
				new SearchViewVm(page) { OnShouldLockPage = OnShouldLockPage }
			};
		}

		/// <summary>
		/// Locks or Unlocks the scrolling of the Page
		/// </summary>
		/// <param name="shouldLock">If <b>true</b> the page is locked, otherwise unlocked</param>
		private void OnShouldLockPage(bool shouldLock)
		{
			// Runs on the main thread because the lock request can arrive from the search page's
			// background work, and the page controls may only be changed from the UI thread.
			Device.BeginInvokeOnMainThread(() =>
			{
				if (shouldLock)
				{
					_page.GridArrows.IsVisible = false;
					_page.IndicatorView.IsVisible = false;
					_page.CarouselView.IsSwipeEnabled = false;
				}
				else
				{
					_page.GridArrows.IsVisible = true;
					_page.IndicatorView.IsVisible = true;
					_page.CarouselView.IsSwipeEnabled = true;
				}
			});

		}

		// ===========
		// nested ViewModel classes
		// ===========

		public class WelcomeViewVm : CarouselViewPageVm<WelcomeView>
		{
			public string VersionString => StaticValues.Version;

			public Action OnStart { get; set; }

			/// <summary>
			/// Command which should be executed, when the 'Start' button is pressed
			/// </summary>
			public OccupyingCommand StartCommand => new OccupyingCommand(() =>
			{
				// Throws if OnStart was never assigned; IntroPageVm always sets it.
				OnStart();
			});
			/// <summary>
			/// Command which should be executed, when the 'AGB' button is pressed
			/// </summary>
			public OccupyingCommand AGBCommand => new OccupyingCommand(() =>
			{
				return Browser.OpenAsync("https://www.landportal.example/agb");
			});
			/// <summary>
			/// Command which should be executed, when the 'Datenschutz' button is pressed
			/// </summary>
			public OccupyingCommand DatenschutzCommand => new OccupyingCommand(() =>
			{
				return Browser.OpenAsync("https://www.landportal.example/datenschutz.html");
			});
		}
		public class Intro1ViewVm : CarouselViewPageVm<Intro1View>
		{

		}
		public class Intro2ViewVm : CarouselViewPageVm<Intro2View>
		{

		}
	}
}
