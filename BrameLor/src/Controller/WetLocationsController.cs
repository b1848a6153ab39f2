/*
 * Searches locations for weather lookups by text, by an OSM feature's coordinates, or by the
 * device's current GPS position, sending each request through LocationsController. Text search
 * keeps only features with a city or name, a postcode and a country, keeps those where the search
 * string appears in a field, and removes features that share a display string.
 * SearchCurrentLocation first gets a position from GetGeoLocation, within a 15-second limit, and
 * then passes it to SearchFor(Location). Every public method except SearchFor(Location) returns
 * null, or a pair of nulls, when the connection is not online.
 */
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using AppToolsV3.Views.Controls.Dialogs;
using AppToolsV3.Views.Pages.Interfaces;
using BrameLor.Sync.Api;
using BrameLor.Views.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Location = Xamarin.Essentials.Location;

namespace BrameLor.Controller
{
	public class WetLocationsController
	{
		/// <summary>
		/// Number of seconds GetGeoLocation waits for a position before its token is cancelled.
		/// </summary>
		private const int _timeoutInSeconds = 15;
		private readonly LocationsController _locationsController = new LocationsController();
		private static readonly Logger _logger = new Logger();

		public async Task<List<OSMFeature>> SearchFor(string searchString)
		{
			// Offline gives null, while an empty API answer gives an empty list, so callers can
			// tell the two cases apart.
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return null;
			}

			OSMLocationsDto locations = await _locationsController.SearchAsync(new OSMLocationRequest
			{
				q = searchString
			}).ConfigureAwait(false);

			if (locations == null)
			{
				return new List<OSMFeature>();
			}

			// Only keeps features with a city or name, a postcode and a country. This is why
			// MatchesSearch can call IndexOf on Postcode and Country without a null check.
			IEnumerable<OSMFeature> matchingFeatures = from x in locations.Features
				where (x.Properties.City != null || x.Properties.Name != null) && x.Properties.Postcode != null && x.Properties.Country != null
				where MatchesSearch(x)
				select x;
			// Tests City, Name, Postcode, Country and then the full display string, ignoring case
			// under the current culture, and stops at the first hit; for example, "ber" matches
			// City "Berlin".
			bool MatchesSearch(OSMFeature feature)
			{
				if (feature.Properties.City?.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return true;
				}

				if (feature.Properties.Name?.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return true;
				}

				if (feature.Properties.Postcode.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return true;
				}

				if (feature.Properties.Country.IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return true;
				}

				if (feature.ToDisplayString().IndexOf(searchString, StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					return true;
				}

				return false;
			}

			// Removes features that share a display string and keeps the first one in API order.
			HashSet<string> hashStrings = new HashSet<string>();
			List<OSMFeature> retList = new List<OSMFeature>();

			// The deferred query above, including MatchesSearch, only runs as this loop enumerates
			// it.
			foreach (OSMFeature osmFeature in matchingFeatures)
			{
				string key = osmFeature.ToDisplayString();

				if (!hashStrings.Contains(key))
				{
					hashStrings.Add(key);
					retList.Add(osmFeature);
				}
			}

			// Logs the raw feature count next to the number kept after filtering and removing
			// duplicates.
			_logger.Debug($"{locations.Features.Count} Ergebnisse wurden auf {retList.Count} reduziert.");
			return retList;
		}

		public async Task<ResultDto> SearchFor(OSMFeature wetterOrt)
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return null;
			}

			// Sends Coordinates[1] as lat and Coordinates[0] as lon. Invariant culture keeps a dot
			// as the decimal mark, e.g. 48.1 stays "48.1" instead of "48,1".
			return await _locationsController.SearchAsync(new GeoLocationRequest
			{
				lat = wetterOrt.Geometry.Coordinates[1].ToString(CultureInfo.InvariantCulture),
				lon = wetterOrt.Geometry.Coordinates[0].ToString(CultureInfo.InvariantCulture),
				elev = "0"
			}).ConfigureAwait(false);
		}

		public async Task<(LocationHelper.LocationResult, ResultDto)> SearchCurrentLocation()
		{
			if (ConnectionService.Instance.Connection != ConnectionState.Online)
			{
				return (null, null);
			}

			LocationHelper.LocationResult? ergebnisGPSBestimmung = await GetGeoLocation().ConfigureAwait(false);

			// A null result, or one without a Location, is returned unchanged with no weather
			// result, so the caller can still look at it.
			if (ergebnisGPSBestimmung?.Location == null)
			{
				return (ergebnisGPSBestimmung, null);
			}

			ResultDto wetterErgebnis = await SearchFor(ergebnisGPSBestimmung.Location).ConfigureAwait(false);
			return (ergebnisGPSBestimmung, wetterErgebnis);
		}

		private async Task<LocationHelper.LocationResult?> GetGeoLocation()
		{
			using CancellationTokenSource cts = new CancellationTokenSource(TimeSpan.FromSeconds(_timeoutInSeconds));

			LocationHelper locationHelper = new LocationHelper();
			Page activePage = PageHelper.GetCurrentlyActivePage();

			// The settings dialog can only be offered when the active page is a flyout page;
			// otherwise no callback is set.
			IFlyoutPage? flyoutPage = activePage as IFlyoutPage;

			if (flyoutPage != null)
			{
				// The callback returns true only when the user picks the dialog's second choice.
				locationHelper.OnAskForOpenSettings = async () => await new KeinZugriffAufStandortDialog(flyoutPage).OpenAndAwaitChooseAsync().ConfigureAwait(false) == DialogFlyoutExtensions.ChooseResult.Second;
			}

			LocationHelper.LocationResult? result = await locationHelper.GetLocationAsync(cts.Token).ConfigureAwait(false);

			// If the timeout has already fired, any result is thrown away; otherwise the source is
			// cancelled before the using statement disposes it.
			if (!cts.IsCancellationRequested)
			{
				cts.Cancel();
			}
			else
			{
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Has no online check of its own and returns the task without awaiting it.
		/// </summary>
		public Task<ResultDto> SearchFor(Location location)
		{
			return _locationsController.SearchAsync(new GeoLocationRequest
			{
				lat = location.Latitude.ToString(CultureInfo.InvariantCulture),
				lon = location.Longitude.ToString(CultureInfo.InvariantCulture),
				elev = "0"
			});
		}
	}
}
