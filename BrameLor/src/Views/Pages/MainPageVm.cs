/*
 * Switches the main page between the weather view and the menu, fading from one to the other. The
 * constructor wires the weather view to its view model and data and keeps the bottom navigation in
 * step with the weather view's mode. SelectedPageChangedCommand maps the chosen entry to a view
 * and mode, then ActivateView fades it in. _currentView tracks the visible view and starts as the
 * weather view.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.ViewModels;
using AppToolsV3.Views.Extensions;
using BrameLor.Sync.Models.Dto;
using BrameLor.Views.Controls.Menu;
using BrameLor.Views.Controls.Weather;

namespace BrameLor.Views.Pages
{
	public class MainPageVm : DisposableViewModel
	{
		private static readonly Logger _logger = new Logger();

		private const int _animationDurationMillis = 300;
		private readonly MainPage _page;
		private global::Xamarin.Forms.ContentView _currentView;

		public WeatherViewVm WeatherViewVm { get; }

		public MainPageVm(MainPage page, WeatherDataDto weatherData)
		{
			_page = page;

			WeatherViewVm = new WeatherViewVm(_page.ViewWeather);
			_page.ViewWeather.BindingContext = WeatherViewVm;
			_page.ViewWeather.WeatherData = weatherData;
			// A mode change made inside the weather view updates the navigation: Day selects Tag,
			// and any other mode selects Tage.
			_page.ViewWeather.OnCurrentModeChanged = mode =>
			{
				_page.BottomNavigation.SelectedPage = mode == WeatherView.Mode.Day
					? BottomNavigationControl.MenuPage.Tag
					: BottomNavigationControl.MenuPage.Tage;
			};

			_currentView = _page.ViewWeather;
		}

		private async Task ActivateView(global::Xamarin.Forms.ContentView viewToActivate)
		{
			// Tag and Tage share the weather view, so moving between them skips the fade and only
			// the mode changes.
			if (viewToActivate == _currentView)
				return;

			_logger.Info("Tab geändert", null, "Tab", viewToActivate.GetType().Name);

			viewToActivate.IsVisible = true;
			viewToActivate.Opacity = 0;
			// Progress runs from 0 to 1 over 300 ms; at 0.25 the new view has opacity 0.25 and the
			// old view 0.75.
			await _currentView.Animate(progress =>
			{
				viewToActivate.Opacity = progress;
				_currentView.Opacity = 1 - progress;
			}, (uint)_animationDurationMillis).ConfigureAwait(true);
			// The old view is hidden only after the fade, so both views are visible while it runs.
			_currentView.IsVisible = false;

			_currentView = viewToActivate;
		}

		/// <summary>
		/// Each read of this property creates a new command.
		/// </summary>
		public OccupyingCommand SelectedPageChangedCommand =>
			new OccupyingCommand(async obj =>
			{
				if (!(obj is BottomNavigationControl.MenuPage selectedPage))
					return;

				global::Xamarin.Forms.ContentView viewToActivate;
				switch (selectedPage)
				{
					case BottomNavigationControl.MenuPage.Tag:
						viewToActivate = _page.ViewWeather;
						_page.ViewWeather.CurrentMode = WeatherView.Mode.Day;
						break;
					case BottomNavigationControl.MenuPage.Tage:
						viewToActivate = _page.ViewWeather;
						_page.ViewWeather.CurrentMode = WeatherView.Mode.Week;
						break;
					case BottomNavigationControl.MenuPage.Menue:
						viewToActivate = _page.ViewMenu;
						break;
					default:
						// Any MenuPage value without a case throws instead of switching views.
						throw new NotImplementedException();
				}

				await ActivateView(viewToActivate).ConfigureAwait(false);
			});
	}
}
