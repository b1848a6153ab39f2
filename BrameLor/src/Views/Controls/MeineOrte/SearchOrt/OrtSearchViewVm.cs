/*
 * Backs a place-search control: each edit of SearchText decides between a no-internet state, a
 * clear, or a search, and online non-blank text is handed to an ActionDelayer that runs the search
 * through WetLocationsController. Results are ranked, moved into Results on the main thread under
 * _lock, and followed by a Notify of the four IsShow flags. The current-location command shows a
 * single ResultDto item instead. Selecting an item resolves it to a ResultDto, turns it into a
 * WeatherDataDto, reuses or stores the matching entry, then calls the callback and closes the
 * enclosing FlyoutControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Collections;
using AppToolsV3.Commanding;
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using static AppToolsV3.Helpers.LocationHelper;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.Views;
using AppToolsV3.Views.Controls;
using AppToolsV3.Views.Extensions;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Controller;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Helpers;
using BrameLor.Views.Controls.Info;
using ServiceStack;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrameLor.Views.Controls.MeineOrte.SearchOrt
{
    public class OrtSearchViewVm : ViewModelBase
    {
        private static readonly Logger _logger = new Logger();

        private readonly OrtSearchView _view;
        private readonly Action<WeatherDataDto> _onSelected;
        private readonly IFlyoutPage _flyoutPage;

        /// <summary>
        /// The four IsShow flags are computed on read and exactly one is true at any time, so every
        /// change to the text, the list or the connection must be followed by a Notify of all four.
        /// Example: text "Ber", empty list, offline gives only IsShowNoInternet.
        /// </summary>
        public bool IsShowBeforeSearch => !HasSearchText && !HasResults;
        public bool IsShowResults => HasResults;
        public bool IsShowNoResults => HasSearchText && !HasResults && ConnectionService.Instance.Connection == ConnectionState.Online;
        public bool IsShowNoInternet => HasSearchText && !HasResults && ConnectionService.Instance.Connection != ConnectionState.Online;

        public bool HasSearchText => !string.IsNullOrWhiteSpace(SearchText);
        public bool HasResults => Results.Count > 0;

        private string _searchText = "";
        /// <summary>
        /// Each online non-blank edit passes its search here keyed by the trimmed text, and
        /// clearing the text passes an empty action with an empty key.
        /// </summary>
        private readonly ActionDelayer _delayer = new ActionDelayer();
        private readonly WetLocationsController _wetLocationsController = new WetLocationsController();
        private readonly LocationsController _locationsController = new LocationsController();

        public AdvancedObservableCollection<OrtResultItemVm> Results { get; } = new AdvancedObservableCollection<OrtResultItemVm>();

        public OrtSearchViewVm(IFlyoutPage flyoutPage, OrtSearchView view, Action<WeatherDataDto> onSelected)
        {
            _view = view;
            _onSelected = onSelected;
            _flyoutPage = flyoutPage;
        }

        public string SearchText
        {
            get => _searchText;
            set => SetProperty(ref _searchText, value, () =>
            {
                if (HasSearchText)
                {
                    // Offline, no search starts and Results is left as it is; only the flags are
                    // refreshed, so the no-internet state shows just when the list is empty.
                    if (ConnectionService.Instance.Connection != ConnectionState.Online)
                    {
                        Notify(
                            nameof(IsShowBeforeSearch),
                            nameof(IsShowResults),
                            nameof(IsShowNoResults),
                            nameof(IsShowNoInternet));
                        return;
                    }

                    // HasSearchText already rejects whitespace-only text, so this empty check only
                    // guards.
                    var trimmedText = _searchText.Trim();
                    if (trimmedText.Length == 0)
                    {
                        return;
                    }
                  
                    // The trimmed text is captured here so that the search and the stale-result
                    // check in HandleResult compare the same string.
                    _delayer.Start(trimmedText, () => SearchAsync(trimmedText));
                }
                else
                {
                    _delayer.Start("", () => { });
                    // A null search string sends HandleResult to its clearing branch.
                    HandleResult(null, new List<OSMFeature>());
                }
            });

           
        }

        private async Task SearchAsync(string searchText)
        {
            // ConfigureAwait(false) may leave HandleResult off the main thread, which is why it
            // marshals every list change and Notify to it.
            var features = await _wetLocationsController.SearchFor(searchText).ConfigureAwait(false);
            HandleResult(searchText, features);
        }

        private Task ShowNoInternetFlyout()
        {
            return DeviceHelper.InvokeOnMainThreadAsync(() => new KeinInternetViewFlyout(_flyoutPage).OpenAndAwaitClose());
        }

        private void HandleResult(string searchString, IEnumerable<OSMFeature> results)
        {
            if (results == null)
            {
                results = new List<OSMFeature>();
            }

            try
            {
                // A cleared search (null string) and an empty result set both take the clearing
                // branch below.
                if (searchString != null && results.Any())
                {
                    // Drops answers for text the user has since changed: a search for "Ber" that
                    // returns after the box reads "Berl" is logged and ignored, without a Notify,
                    // leaving the newer search to update the view.
                    if (searchString != SearchText?.Trim())
                    {
                        _logger.Debug($@"Veraltete Suche: {searchString}");
                        return;
                    }

                    bool searchPlz = false;
                    // Only whole-number input such as "10115" counts as a postcode search; "Berlin
                    // 10" does not parse.
                    if (int.TryParse(searchString.Trim(), out var _))
                    {
                        searchPlz = true;
                    }

                    // The projection is lazy; the ToList in the chosen branch builds the items
                    // that go into Results.
                    IEnumerable<OrtResultItemVm> d = results.Select(result => new OrtResultItemVm(result, OnSelected));
                    d.Split(vm => vm.OSMFeature.Properties.IsInGermany());
                    
                    
                    List<OrtResultItemVm> orteList;
                    if (searchPlz)
                    {
                        // Postcode search: places in Germany first, then by postcode, then by
                        // display name.
                        orteList = d
                            .OrderByDescending(x => x.OSMFeature.Properties.IsInGermany())
                            .ThenBy(x => x.OSMFeature.Properties.Postcode)
                            .ThenBy(x => x.DisplayName).ToList();
                    }
                    else
                    {
                        // Name search: places whose City, or Name when City is null, starts with
                        // the text (ignoring case) come first, then German ones, then by display
                        // name and postcode. For "ber", Berlin and Bern both match the prefix and
                        // Berlin comes first as German; Oberberg follows both.
                        orteList = d
                            .OrderByDescending(vm => vm.OSMFeature.Properties.City != null
                                ? vm.OSMFeature.Properties.City.StartsWithIgnoreCase(searchString)
                                : vm.OSMFeature.Properties.Name.StartsWithIgnoreCase(searchString))
                            .ThenByDescending(vm => vm.OSMFeature.Properties.IsInGermany())
                            .ThenBy(vm => vm.DisplayName)
                            .ThenBy(vm => vm.Postleitzahl).ToList();
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // _lock serialises this replacement with the other writers of Results in
                        // this class.
                        lock (_lock)
                        {
                            Results.ReplaceAll(orteList);
                        }
                    });
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        lock (_lock)
                        {
                            Results.Clear();
                        }
                    });
                }

                // This notify is queued after the list update above, so HasResults sees the
                // new list here.
                Device.BeginInvokeOnMainThread(() => Notify(
                    nameof(IsShowBeforeSearch),
                    nameof(IsShowResults),
                    nameof(IsShowNoResults),
                    nameof(IsShowNoInternet)));
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        private readonly object _lock = new object();

        /// <summary>
        /// Current-location variant: the list ends with at most one item built from the ResultDto,
        /// or empty when it is null, and the whole update and Notify run as one main-thread action.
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
                            Results.Add(new OrtResultItemVm(result, OnSelected));
                        }
                    }

                    Notify(
                        nameof(IsShowBeforeSearch), 
                        nameof(IsShowResults),
                        nameof(IsShowNoResults),
                        nameof(IsShowNoInternet));
                }
                catch (Exception e)
                {
                    _logger.Error(e);
                }
            });
        }

        /// <summary>
        /// Passed to every result item as its selection callback; any exception is logged and
        /// leaves the flyout open.
        /// </summary>
        private async Task OnSelected(OrtResultItemVm vm)
        {
            try
            {
                ResultDto result;
                if (vm.Type == OrtResultItemVm.ResultType.Search)
                {
                    // Index 1 of the coordinates is passed as Location's latitude and index 0 as
                    // its longitude, for a reverse lookup of the chosen feature.
                    result = await _wetLocationsController.SearchFor(new Location(vm.OSMFeature.Geometry.Coordinates[1], vm.OSMFeature.Geometry.Coordinates[0]));
                    // A null answer and an answer with zero places both open the no-internet
                    // flyout and end the selection.
                    if (result == null)
                    {
                        await ShowNoInternetFlyout();
                        return;
                    }

                    if (result.CountResults == 0)
                    {
                        await ShowNoInternetFlyout();
                        return;
                    }

                    // With several places, only the first city is resolved again through
                    // LocationsController, and its answer replaces result.
                    if (result.CountResults > 1)
                    {
                        _logger.Warn("Der Location-Service hat mehrere Orte zurückgegeben. Das sollte nicht sein. Es wird das erste Ergebnis genutzt.");
                        result = await _locationsController.SearchFor(result.Cities[0]).ConfigureAwait(false);
                    }
                }
                else
                {
                    // Items from the current-location search already carry their ResultDto.
                    result = vm.ResultDto;
                }
                
                var wValue = result.ToWeatherDataDto();

                if (vm.Type == OrtResultItemVm.ResultType.Search)
                {
                    // The display name and postcode come from the OSM feature, so the stored entry
                    // matches what the list showed.
                    wValue.DisplayName = vm.OSMFeature.ToDisplayName();
                    wValue.DisplayPlz = vm.OSMFeature.Properties.Postcode;
                }

                // Entries are keyed by display name and postcode: picking the same place twice
                // reuses the stored value rather than adding a second one.
                var existingValue = WeatherDataDBController.GetWeatherData(
                    wValue.DisplayName, 
                    wValue.DisplayPlz
                    );
                if (existingValue != null)
                {
                    wValue = existingValue;
                }
                else
                {
                    WeatherDataDBController.AddWeatherData(wValue);
                }

                // The global city is set before the callback runs, and the flyout closes only
                // after both.
                WetStaticValues.GlobalSelectedCity = wValue.City;
                _onSelected(wValue);

                await _view.GetParentOfType<FlyoutControl>().CloseAsync().ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        }

        /// <summary>
        /// The getter builds a new command on every read.
        /// </summary>
        public OccupyingCommand StandortCommand => new OccupyingCommand(async () => {
            try
            {
                _logger.Info("Standortsuche");

                // ConfigureAwait(true) resumes on the captured context before the result is used.
                var t = await _wetLocationsController.SearchCurrentLocation().ConfigureAwait(true);

                // No place in Item2 ends the command silently, as does an Exception or
                // PermissionDenied error in Item1; other error types with a place still show it.
                if (t.Item2 == null)
                {
                    return;
                }
                if (t.Item1?.ErrorType == LocationResult.Type.Exception 
                    || t.Item1?.ErrorType == LocationResult.Type.PermissionDenied)
                {
                    return;
                }

                HandleResult(t.Item2);
            }
            catch (Exception e)
            {
                _logger.Error(e);
            }
        });

    }
}
