/*
 * View model for a postcode search page. Typed text is accepted only if it is empty or parses as
 * an int. Accepted text starts a delayed online search whose matches become ResultItemViewVm rows,
 * and the current device location can also be looked up. Picking a row resolves it to a city and
 * stores or reuses its weather data. It then replaces the app's main page with one built for that
 * city. Each result update runs on the main thread and reports through OnShouldLockPage whether
 * the page should stay locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3;
using AppToolsV3.Collections;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.ViewModels;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Controller;
using BrameLor.Models.Helpers;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Helpers;
using BrameLor.Views.Controls.Info;
using BrameLor.Views.Controls.Intro;
using BrameLor.Views.Pages.Intro;
using Xamarin.Essentials;
using Xamarin.Forms;
using LocationResult = AppToolsV3.Helpers.LocationHelper.LocationResult;

namespace BrameLor.Views.Pages.Intro
{
    public class SearchViewVm : CarouselViewPageVm<SearchView>
    {
        private static readonly Logger _logger = new Logger();
        /// <summary>
        /// Started with the trimmed search text as its key for each accepted non-blank input, and
        /// with an empty key and a no-op action when the text is cleared.
        /// </summary>
        private readonly ActionDelayer _delayer = new ActionDelayer();
        private readonly IFlyoutPage _flyoutPage;
        private readonly WetLocationsController _wetLocationsController = new WetLocationsController();
        private readonly LocationsController _locationsController = new LocationsController();

        /// <summary>
        /// Guards the clear-and-refill of Results in both HandleResult overloads.
        /// </summary>
        private readonly object _lock = new object();
        private string _noResultsText;
        private string _searchText = "";

        public SearchViewVm(IFlyoutPage flyoutPage)
        {
            _flyoutPage = flyoutPage;
        }

        /// <summary>
        /// Exactly one of these four flags is true at any time: with no text and no results the
        /// intro state shows, with results the list shows, and otherwise connectivity decides
        /// between no-results and no-internet.
        /// </summary>
        public bool IsShowBeforeSearch => !HasSearchText && !HasResults;
        public bool IsShowResults => HasResults;
        public bool IsShowNoResults => HasSearchText && !HasResults && ConnectionService.Instance.Connection == ConnectionState.Online;
        public bool IsShowNoInternet => HasSearchText && !HasResults && ConnectionService.Instance.Connection != ConnectionState.Online;

        public bool HasSearchText => !string.IsNullOrWhiteSpace(SearchText);
        public bool HasResults => Results.Count > 0;

        /// <summary>
        /// Receives true when a search or location lookup starts, HasResults after results are
        /// shown, and false when input is rejected or the location lookup gives up.
        /// </summary>
        public Action<bool> OnShouldLockPage { get; set; }

        public AdvancedObservableCollection<ResultItemViewVm> Results { get; } = new AdvancedObservableCollection<ResultItemViewVm>();

        public string SearchText
        {
            get => _searchText;
            set
            {
                // A rejected value such as "12a" never reaches the field; raising SearchText again
                // makes bound views re-read the old value, and the page is unlocked.
                if (!ValidateSearchText(value))
                {
                    Notify(
                        nameof(SearchText),
                        nameof(HasSearchText),
                        nameof(IsShowNoResults),
                        nameof(IsShowBeforeSearch),
                        nameof(IsShowNoInternet));
                    OnShouldLockPage?.Invoke(false);
                    return;
                }

                SetProperty(ref _searchText, value, () =>
                {
                    OnShouldLockPage?.Invoke(true);

                    if (HasSearchText)
                    {
                        // Offline, no request is made; the notifications switch the view to the
                        // no-internet state.
                        if (ConnectionService.Instance.Connection != ConnectionState.Online)
                        {
                            Notify(
                                nameof(SearchText),
                                nameof(HasSearchText),
                                nameof(IsShowNoResults),
                                nameof(IsShowBeforeSearch),
                                nameof(IsShowNoInternet));
                            return;
                        }
                        var search = _searchText.Trim();
                        if (search.Length > 0)
                        {
                            // The callback reads _searchText when it runs, not the trimmed key. It
                            // keeps only features whose postcode starts with that text, so "401"
                            // keeps 40210 but drops 14011.
                            _delayer.Start(search, async () =>
                            {
                                var result = await _wetLocationsController.SearchFor(_searchText).ConfigureAwait(false);

                                HandleResult(result?.Where(x=>x.Properties.Postcode.StartsWith(_searchText)));
                            });
                        }
                    }
                    else
                    {
                        // Clearing the text empties the results, so IsShowBeforeSearch becomes
                        // true again.
                        _delayer.Start("", () => { });
                        HandleResult(new List<OSMFeature>());
                    }
                });

                bool ValidateSearchText(string m)
                {
                    if (string.IsNullOrEmpty(m))
                        return true;

                    //Check ob es sich um eine Postleitzahl handelt. 
                    if (!(int.TryParse(m, out _)))
                        return false;

                    return true;
                }
            }
        }

        /// <summary>
        /// Rebuilds the list from search features, treating null as no features. German features
        /// come first, and each group is ordered by its postcode string. Example: 50667 and 10115
        /// in Germany plus 1010 elsewhere give 10115, 50667, 1010.
        /// </summary>
        private void HandleResult(IEnumerable<OSMFeature> results)
        {
            if (results == null)
                results = new List<OSMFeature>();

            // Results is bound to the view, so the list is changed on the main thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    lock (_lock)
                    {
                        Results.Clear();

                        // Partitions the features by IsInGermany into a matching and a
                        // non-matching sequence.
                        var (german, others) = results.Split(feature => feature.Properties.IsInGermany());

                        var result = new List<OSMFeature>();
                        result.AddRange(german.OrderBy(x=>x.Properties.Postcode));
                        result.AddRange(others.OrderBy(x =>x.Properties.Postcode));

                        Results.AddRange(result.Select(feature => new ResultItemViewVm(feature, OnSelected)));
                    }

                    Notify(
                        nameof(IsShowBeforeSearch),
                        nameof(IsShowResults),
                        nameof(IsShowNoResults),
                        nameof(HasResults),
                        nameof(IsShowNoInternet));

                    // The page stays locked only while there is something to pick.
                    OnShouldLockPage?.Invoke(HasResults);
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                }
            });
        }

        /// <summary>
        /// Shows the single result of a location lookup; a null result leaves the list empty.
        /// </summary>
        private void HandleResult(ResultDto result)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    lock (_lock)
                    {
                        Results.Clear();

                        if (result != null)
                        {
                            Results.Add(new ResultItemViewVm(result, OnSelected));
                        }
                    }

                    Notify(
                        nameof(IsShowBeforeSearch),
                        nameof(IsShowResults),
                        nameof(IsShowNoResults),
                        nameof(HasResults),
                        nameof(IsShowNoInternet));

                    OnShouldLockPage?.Invoke(HasResults);
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                }
            });
        }

        /// <summary>
        /// Turns a picked row into weather data and a new main page. Search rows are first resolved
        /// online from their coordinates, and rows from a location lookup already carry a
        /// ResultDto. Any exception is logged and the current page is kept.
        /// </summary>
        private async Task OnSelected(ResultItemViewVm vm)
        {
            try
            {
                ResultDto result;
                if(vm.Type == ResultItemViewVm.ResultType.Search)
                {
                    // Coordinates are passed as index 1 then index 0 into Location(latitude,
                    // longitude), matching GeoJSON's longitude-first order.
                    result = await _wetLocationsController.SearchFor(new Location(vm.OSMFeature.Geometry.Coordinates[1], vm.OSMFeature.Geometry.Coordinates[0])).ConfigureAwait(true);
                    if(result == null)
                    {
                        await ShowNoInternetFlyout().ConfigureAwait(false);
                        return;
                    }

                    // Zero matching places is handled the same way as no response, by showing the
                    // no-internet flyout.
                    if(result.CountResults == 0)
                    {
                        await ShowNoInternetFlyout().ConfigureAwait(false);
                        return;
                    }

                    // With several places, the first city is queried again through the other
                    // controller, and that answer replaces the result.
                    if (result.CountResults > 1)
                    {
                        _logger.Warn("Der Location-Service hat mehrere Orte zurückgegeben. Das sollte nicht sein. Es wird das erste Ergebnis genutzt.");
                        result = await _locationsController.SearchFor(result.Cities[0]).ConfigureAwait(false);
                    }
                }
                else
                {
                    result = vm.ResultDto;
                }

                WeatherDataDto element;

                var city = result.City;

                // Weather data already stored for the city id is reused as is; otherwise it is
                // built from the result and saved.
                var storedWeatherData = WeatherDataDBController.GetWeatherDataById(city.Id);

                if (storedWeatherData != null)
                {
                    element = storedWeatherData;
                }
                else
                {
                    element = result.ToWeatherDataDto();
                    // For search rows, the display name and postcode come from the picked feature
                    // rather than from the service result.
                    if (vm.Type == ResultItemViewVm.ResultType.Search)
                    {
                        element.DisplayName = vm.OSMFeature.ToDisplayName();
                        element.DisplayPlz = vm.OSMFeature.Properties.Postcode;
                    }

                    WeatherDataDBController.AddWeatherData(element);
                }
                // The global city is set before the main page is built from the element, and the
                // page swap itself runs on the main thread.
                WetStaticValues.GlobalSelectedCity = element.City;
                var page = MainPageHelper.CreateMainPage(element);
                await DeviceHelper.InvokeOnMainThreadAsync(() => { App.Instance.MainPage = page; }).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }

        }


        /// <summary>
        /// Opens the no-internet flyout on the main thread; callers await the returned task before
        /// returning.
        /// </summary>
        private Task ShowNoInternetFlyout()
        {
            return DeviceHelper.InvokeOnMainThreadAsync(()=>new KeinInternetViewFlyout(_flyoutPage).OpenAndAwaitClose());
        }

        /// <summary>
        /// Each read of this property creates a new command. The page is locked first, and a
        /// missing lookup result or a disabled or denied location feature unlocks it and stops.
        /// Otherwise HandleResult shows the result and sets the lock from HasResults.
        /// </summary>
        public OccupyingCommand StandortCommand => new OccupyingCommand(async () =>
        {
            try
            {
                _logger.Info("Standortsuche");
                OnShouldLockPage?.Invoke(true);
                var (locationResult, wetResult) = await _wetLocationsController.SearchCurrentLocation().ConfigureAwait(true);
                if (wetResult == null)
                {
                    OnShouldLockPage?.Invoke(false);
                    return;
                }

                if (locationResult != null && (
                        locationResult.ErrorType == LocationResult.Type.FeatureNotEnabled ||
                        locationResult.ErrorType == LocationResult.Type.PermissionDenied
                        ))
                {
                    OnShouldLockPage?.Invoke(false);
                    return;
                }
                
                HandleResult(wetResult);
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        });
    }
}
