/*
 * Gets the device location through Xamarin.Essentials and returns a LocationResult that holds
 * either a Location or an error type. GetLocationAsync first checks the when-in-use location
 * permission. It then races the lookup against a cancellation token, which defaults to a 10-second
 * timeout, and can reject fixes from a mock provider. HandleLocationResult turns an error type
 * into an alert on the currently active page. OnAskForOpenSettings, when set, replaces the
 * built-in German settings prompt passed to PermissionHelper.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using Xamarin.Essentials;
using Type = AppToolsV3.Helpers.LocationHelper.LocationResult.Type;

namespace AppToolsV3.Helpers
{
	public class LocationHelper
	{
		private static readonly Logger _logger = new Logger();

		public Func<Task<bool>> OnAskForOpenSettings { get; set; }


		public async Task<LocationResult> GetLocationAsync(CancellationToken? cancelToken = null, bool useExactLocation = false, bool isForbidMockData = false)
		{
			var checkLocationPermissionStatus =
				OnAskForOpenSettings == null
					? await new PermissionHelper().CheckAndHandlePermissionAsync(
						new Permissions.LocationWhenInUse(),
						new PermissionHelper.CheckAndHandlePermissionConfig
						{
							Title = "Schade, Kein Zugriff auf die Standortsuche",
							Message = "Du hast die Standortsuche für diese App nicht erlaubt. Bitte erlaube dies in den Einstellungen.",
							AcceptText = "Einstellungen öffnen",
							CancelText = "Abbrechen"
						}).ConfigureAwait(true)
					: await new PermissionHelper().CheckAndHandlePermissionAsync(
								new Permissions.LocationWhenInUse(),
								OnAskForOpenSettings).ConfigureAwait(true);
			if (checkLocationPermissionStatus != PermissionStatus.Granted)
			{
				_logger.Warn("GetLocationAsync fehlgeschlagen", null, "Grund", "Erlaubnis nicht erteilt");
				return new LocationResult
				{
					ErrorType = LocationResult.Type.PermissionDenied
				};
			}

			// When no token is given, a private source cancels after 10 seconds. isUseTimeout then
			// lets that cancellation be reported as Timeout rather than Cancelled.
			var isUseTimeout = false;
			if (cancelToken == null)
			{
				isUseTimeout = true;
				var cancelTokenSource = new CancellationTokenSource();
				cancelToken = cancelTokenSource.Token;
				cancelTokenSource.CancelAfter(TimeSpan.FromSeconds(10));
			}
			// The same token also goes to Geolocation.GetLocationAsync, so a fresh request can
			// stop when the race is lost.
			var locationTask = GetLocationInternalAsync(cancelToken.Value, useExactLocation);
			await Task.WhenAny(locationTask, cancelToken.Value.WhenCanceled()).ConfigureAwait(false);
			// Cancellation is checked even when the lookup finished first, so a token already
			// cancelled by then still gives Timeout or Cancelled.
			if (cancelToken.Value.IsCancellationRequested)
			{
				if (isUseTimeout)
				{
					_logger.Warn("GetLocationAsync fehlgeschlagen", null, "Grund", "Timeout");
					return new LocationResult
					{
						ErrorType = LocationResult.Type.Timeout
					};
				}
				return new LocationResult
				{
					ErrorType = LocationResult.Type.Cancelled
				};
			}
			var location = locationTask.Result;
			// The location is null on an error result, and a null location passes this check.
			if (isForbidMockData && location.Location != null && location.Location.IsFromMockProvider)
			{
				_logger.Warn("GetLocationAsync fehlgeschlagen", null, "Grund", "Verwendet Mockdaten (verboten)");
				return new LocationResult
				{
					ErrorType = LocationResult.Type.MockData
				};
			}
			return location;
		}

		private async Task<LocationResult> GetLocationInternalAsync(CancellationToken cancelToken, bool useExactLocation)
		{
			Location location = null;
			try
			{
				// Without useExactLocation, the cached last-known fix is tried first. An empty
				// cache, or useExactLocation, leads to a fresh request with default settings.
				if (!useExactLocation)
					location = await Geolocation.GetLastKnownLocationAsync().ConfigureAwait(false);
				if (location == null)
					location = await Geolocation.GetLocationAsync(new GeolocationRequest(), cancelToken).ConfigureAwait(false);
				if (location == null)
				{
					_logger.Warn("GetLocationAsync fehlgeschlagen", null, "Grund", "Kein Standort gefunden");
					return new LocationResult
					{
						ErrorType = Type.Exception
					};
				}

				return new LocationResult
				{
					Location = location
				};
			}
			catch (FeatureNotSupportedException ex)
			{
				// The two specific exceptions are caught before the general one so that each maps
				// to its own error type.
				_logger.Warn("GetLocationAsync fehlgeschlagen", ex, new [] {"Grund", "Nicht unterstützt"});
				return new LocationResult
				{
					ErrorType = Type.FeatureNotSupported
				};
			}
			catch (FeatureNotEnabledException)
			{
				_logger.Warn("GetLocationAsync fehlgeschlagen", null, "Grund", "GPS nicht eingeschaltet");
				return new LocationResult
				{
					ErrorType = Type.FeatureNotEnabled
				};
			}
			catch (Exception ex)
			{
				// Any other exception, including one thrown when the token cancels the request,
				// maps to Exception here.
				_logger.Warn("GetLocationAsync fehlgeschlagen", ex, new [] {"Grund", "Konnte Standort nicht ermitteln"});
				return new LocationResult
				{
					ErrorType = Type.Exception
				};
			}
		}

		/// <summary>
		/// Takes only the error type, so a successful result, whose ErrorType is null, must not be
		/// passed in.
		/// </summary>
		public async Task HandleLocationResult(Type errorType)
		{
			string message;
			string title;

			switch (errorType)
			{
				case Type.FeatureNotSupported:
					title = "Keine Standortsuche möglich :-(";
					message =
						"Auf Deinem Gerät scheint es keine Standortsuche zu geben. Daher kannst Du die Lokalisierung leider nicht nutzen.";
					break;
				case Type.FeatureNotEnabled:
					title = "Standortsuche deaktiviert";
					message =
						"Auf Deinem Gerät ist die Standortsuche deaktiviert. Bitte aktiviere die Funktion in den Einstellungen.";
					break;

				// No message
				case Type.PermissionDenied:
					// A denied permission returns without showing an alert here.
					return;

				case Type.Exception:
				case Type.Cancelled:
				case Type.Timeout:
					title = "Standortdaten nicht gefunden";
					message = "Bitte wiederhole die Aktion. Falls Du in einem Gebäude bist, versuche es im Freien.";
					break;
				case Type.MockData:
					title = "Standortsuche verwendet sog. Mockdaten";
					message = "Es scheint, als verwendet Deine App generierte Standortdaten. Bitte deaktiviere diese Funktion und verwende Deinen echten Standort.";
					break;
				default:
					// A value outside the enum, e.g. a cast integer, throws.
					throw new NotImplementedException(errorType + " ist nicht implementiert");
			}
			if (title != null && message != null)
				await PageHelper.GetCurrentlyActivePage().DisplayAlert(title, message, "Ok").ConfigureAwait(false);
		}

		/// <summary>
		/// On success ErrorType is null and Location is set. On failure only ErrorType is set.
		/// </summary>
		public class LocationResult
		{
			public enum Type
			{
				FeatureNotSupported,
				FeatureNotEnabled,
				PermissionDenied,
				Exception,
				Cancelled,
				MockData,
				Timeout
			}

			public Location Location { get; set; }
			public Type? ErrorType { get; set; }
		}
	}
}
