/*
 * Fetches weather results for locations from the server and refreshes the weather data stored on
 * the device. The SearchAsync overloads query by coordinates, by city id or with an OSM request.
 * In debug mode with a time offset set, the result may instead come from an embedded JSON resource
 * chosen by the simulated current time. UpdateAllLocationData goes through every stored entry and
 * fetches fresh data in parallel for those that are not current. It saves the new data in one
 * batch, records or clears a sync error for each city, and returns an overall SyncResult.
 */
using AppToolsV3;
using AppToolsV3.Api;
using AppToolsV3.Helpers;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Models.Converters.Json;
using AppToolsV3.Services;
using DATEN;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Enums;
using BrameLor.Sync.Models.Extensions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrameLor.Sync.Api
{
    public class LocationsController : BaseController
    {
        static readonly Logger _logger = new Logger();

        public LocationsController() : base(MRService.Instance)
        {
        }

        public async Task<ResultDto> SearchAsync(GeoLocationRequest req)
        {
            var result = await GetDataAsync(req).ConfigureAwait(false);

            // In debug mode with a time offset set, the live result is replaced by fake data that
            // keeps the city id from the live response.
            if (StaticValues.IsDebugMode)
                if (StaticValues.TimeOffset != default)
                    result = FakeResultTimeInDebugmode(result.City.Id);

            // Outdated entries are removed from the result before it is returned, and a null
            // result is passed through unchanged.
            result?.RemoveOldData();

            return result;
        }

        public async Task<ResultDto> SearchAsync(IdLocationRequest req)
        {
            ResultDto result;

            // Fake data is used only when the offset is negative, that is a simulated past time; a
            // positive offset, or no offset at all, fetches live data.
            if (StaticValues.IsDebugMode)
                if (StaticValues.TimeOffset != default)
                    if (StaticValues.TimeOffset.TotalSeconds < 0)
                        result = FakeResultTimeInDebugmode(req.i);
                    else
                        result = await GetDataAsync(req).ConfigureAwait(false);
                else
                    result = await GetDataAsync(req).ConfigureAwait(false);
            else
                result = await GetDataAsync(req).ConfigureAwait(false);

            result?.RemoveOldData();

            return result;
        }

        public Task<OSMLocationsDto> SearchAsync(OSMLocationRequest req)
        {
            return GetDataAsync(req);
        }

        public async Task<ResultDto> SearchFor(CityDto city)
        {
            // When offline this returns null, and UpdateAllLocationData counts null as a failed
            // city.
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
                return null;

            return await SearchAsync(new IdLocationRequest { i = city.Id }).ConfigureAwait(false);
        }

        private ResultDto FakeResultTimeInDebugmode(int? id = null)
        {
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
                return null;

            // Resource names carry a fixed-width yyyyMMdd_HHmmss stamp, so sorting them by name
            // also sorts them by time.
            var resources = ResourceHelper.GetAllResourcesInFolder("BrameLor.Sync.Resources.Json.FakeRequests")
                                          .OrderBy(x => x);

            var currentTimeResourceId = $"BrameLor.Sync.Resources.Json.FakeRequests.{StaticValues.DateTimeUTCNow.ToString("yyyyMMdd_HHmmss")}.json";

            // Picks the latest resource whose name sorts before the name built from the current
            // time. For resources stamped 08:00 and 14:00 and a current time of 12:00, the 08:00
            // resource is chosen. If the current time is earlier than every stamp, the first
            // resource is used.
            var selectedResource = resources.LastOrDefault(x => string.Compare(x, currentTimeResourceId) < 0) ?? resources.First();

            _logger.Debug("Fake-Request-Resource: " + selectedResource);

            var result = JsonConvert.DeserializeObject<ResultDto>(ResourceHelper.GetResourceStream(selectedResource).ToStringWithEncoding(), new JsonSerializerSettings
            {
                DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                Converters = new List<JsonConverter> { new DoubleToIntConverter() }
            });

            // A supplied id overrides the one in the resource, so the fake result matches the city
            // that was requested.
            if (id.HasValue)
                result.City.Id = id.Value;

            result.City.Name = "Fakestadt";

            return result;
        }

        public async Task<SyncController.SyncResult> UpdateAllLocationData()
        {
            try
            {
                var allData = DBContext.Instance.WeatherData().FindAll().ToList();

                if (allData.Count == 0)
                {
                    _logger.Debug("UpdateAllLocationData: Keine Städte vorhanden");
                    return SyncController.SyncResult.Successful;
                }

                var tasks = new List<Task<SyncController.SyncResult>>();

                var update = new List<WeatherDataDto>();

                var dataNotReady = new List<WeatherDataDto>();
                var failed = new List<WeatherDataDto>();

                foreach (var daten in allData)
                {
                    // Only entries whose freshness is not Aktuell are fetched; entries that are
                    // already current are left as they are.
                    if (daten.GetDatenAktualitaet() != DatenAktualitaet.Aktuell)
                    {
                        // Each fetch runs as its own task on a new controller instance, and the
                        // shared lists are locked because several tasks add to them at the same
                        // time.
                        tasks.Add(Task.Run(async () =>
                        {
                            var liveData = await new LocationsController().SearchFor(daten.City).ConfigureAwait(false);

                            if (liveData == null)
                            {
                                lock (failed)
                                    failed.Add(daten);
                                WeatherSyncErrorDBController.AddError(daten);
                                return SyncController.SyncResult.UnknownError;
                            }

                            var dataNew = liveData.ToWeatherDataDto(daten);

                            // New data is queued for saving even if it is still Veraltet. In that
                            // case the newer data is stored, the city is still counted as failed,
                            // and its sync error is left in place.
                            lock (update)
                                update.Add(dataNew);

                            if (dataNew.GetDatenAktualitaet() == DatenAktualitaet.Veraltet)
                            {
                                lock (failed)
                                    failed.Add(daten);
                                return SyncController.SyncResult.UnknownError;
                            }
                            else
                                WeatherSyncErrorDBController.RemoveError(dataNew.City.Id);

                            return SyncController.SyncResult.Successful;
                        }));
                    }
                }

                // No task was created, which means every entry was already current.
                if (tasks.Count == 0)
                {
                    _logger.Debug("UpdateAllLocationData: Wetterdaten aktuell");
                    return SyncController.SyncResult.Successful;
                }

                _logger.Debug($"{nameof(UpdateAllLocationData)}: Aktualisierung für {tasks.Count} Städte nötig");

                await Task.WhenAll(tasks).ConfigureAwait(false);

                if (update.Count > 0)
                {
                    _logger.Debug(update.Count + " Ort(e) aktualisiert");
                    // All refreshed entries are written together in one batch, once every task has
                    // finished.
                    WeatherDataDBController.UpdateWeatherData(update);
                }

                _logger.Debug("UpdateAllLocationData: Aktualisierung abgeschlossen");

                // If any city failed, the result is Offline when the connection is down at this
                // moment and UnknownError otherwise; DataNotReady is checked after that.
                if (failed.Count > 0)
                    if (ConnectionService.Instance.Connection != ConnectionState.Online)
                        return SyncController.SyncResult.Offline;
                    else
                        return SyncController.SyncResult.UnknownError;
                else if (dataNotReady.Count > 0)
                    return SyncController.SyncResult.DataNotReady;
                else
                    return SyncController.SyncResult.Successful;
            }
            catch (Exception ex)
            {
                // Any exception, whether from loading the entries or from a task, is logged and
                // reported as UnknownError.
                _logger.Error(ex);
                return SyncController.SyncResult.UnknownError;
            }
        }
    }
}
