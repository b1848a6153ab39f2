/*
 * Wraps the local database's WeatherData collection with static reads and writes. After each
 * successful write it raises WeatherDataAddedEvent, WeatherDataUpdatedEvent or
 * WeatherDataRemovedEvent, with a fresh object as sender. Updates stamp LastUpdateTime with the
 * current UTC time before saving. RemoveOldData, which SyncController calls at the start of every
 * sync, trims past day and hour entries from each stored record. It writes back only the records
 * that changed, so pruning goes through the update path and its event.
 */
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using static AppToolsV3.StaticValues;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Extensions;
using static BrameLor.Sync.Models.SyncMessageEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Xamarin.Forms.Internals;

namespace BrameLor.Sync.Controller
{
    public static class WeatherDataDBController
    {
        #region Fields

        private static readonly Logger _logger = new Logger();

        #endregion Fields

        #region Methods

        public static int AddWeatherData(WeatherDataDto weatherData)
        {
            DBContext.Instance.WeatherData().Insert(weatherData);
            WeatherDataAddedEvent.Send(new object(), weatherData);

            return weatherData.Id;
        }

        public static int UpdateWeatherData(IEnumerable<WeatherDataDto> weatherData)
        {
            // Empty input returns 0 without touching the database or raising the event.
            if (!weatherData.Any())
                return 0;

            weatherData.ForEach(x => x.LastUpdateTime = DateTimeUTCNow);

            // The result is the count the collection reports, while the event receives the whole
            // input sequence regardless of that count.
            int result = DBContext.Instance.WeatherData().Update(weatherData);
            WeatherDataUpdatedEvent.Send(new object(), weatherData);
            return result;
        }

        public static bool UpdateWeatherData(WeatherDataDto weatherData)
        {
            weatherData.LastUpdateTime = DateTimeUTCNow;

            if (!DBContext.Instance.WeatherData().Update(weatherData))
                return false;

            // The single record is wrapped in a list so subscribers get the same payload type as
            // from the batch overload.
            WeatherDataUpdatedEvent.Send(new object(), new List<WeatherDataDto> { weatherData });

            return true;
        }

        public static bool DeleteWeatherData(WeatherDataDto weatherData)
        {
            if (!DBContext.Instance.WeatherData().Delete(weatherData.Id))
                return false;

            WeatherDataRemovedEvent.Send(new object(), weatherData.Id);

            return true;
        }

        /// <summary>
        /// Deletes by city.Id in the weather collection, the same key GetWeatherDataForCity reads,
        /// so a city's weather record is stored under the city's id.
        /// </summary>
        public static bool DeleteCity(CityDto city)
        {
            if (!DBContext.Instance.WeatherData().Delete(city.Id))
                return false;

            WeatherDataRemovedEvent.Send(new object(), city.Id);

            return true;
        }

        public static WeatherDataDto GetAnyWeatherData()
        {
            return DBContext.Instance.WeatherData().FindOne(_ => true);
        }

        public static bool HasAnyWeatherData()
        {
            return DBContext.Instance.WeatherData().Count() > 0;
        }

        public static IEnumerable<WeatherDataDto> GetAllWeatherData()
        {
            return DBContext.Instance.WeatherData().FindAll().ToList();
        }

        public static WeatherDataDto GetWeatherDataById(int id)
        {
            return DBContext.Instance.WeatherData().FindById(id);
        }

        public static WeatherDataDto GetWeatherData(string name, string plz)
        {
            return DBContext.Instance.WeatherData().FindOne(x => x.DisplayName == name && x.DisplayPlz == plz);
        }

        public static WeatherDataDto GetWeatherDataForCity(CityDto city)
        {
            return DBContext.Instance.WeatherData().FindById(city.Id);
        }

        public static void RemoveOldData()
        {
            var time = DateTime.Now;
            // Each record in this snapshot is pruned and, if changed, written back on its own.
            var weatherDatas = GetAllWeatherData().ToList();
            foreach (var x in weatherDatas)
            {
                RemoveOldData(x);
            }
            _logger.Debug($"RemoveOldData hat {(DateTime.Now - time).TotalMilliseconds:0}ms gedauert");
        }

        public static void RemoveOldData(WeatherDataDto data)
        {
            // Entries whose Timestamp is earlier than this cutoff are removed. A timestamp exactly
            // equal to it is kept because the comparison is strict.
            DateTime today = DateTimeToday.SetIsUniversalTime();
            var removedDays = data.Days.RemoveAll(x => x.Timestamp < today);
            if (removedDays > 0)
            {
                _logger.Debug($"{data.DisplayName}: {removedDays} Tag-Einträge entfern");
            }
            var removedHours = data.Hours.RemoveAll(x => x.Timestamp < today);
            if (removedHours > 0)
            {
                _logger.Debug($"{data.DisplayName}: {removedHours} Stunden-Einträge entfern");
            }
            // Writes only when something was removed, so an unchanged record keeps its
            // LastUpdateTime and raises no event.
            if (removedDays > 0 || removedHours > 0)
                UpdateWeatherData(data);
        }

        #endregion Methods
    }
}
