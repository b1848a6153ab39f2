/*
 * Keeps at most one sync-error record per city, keyed by city id and holding a DatenStatus.
 * DatenStatusChangedEvent is raised with the city id and new status whenever that status changes.
 * RemoveError deletes the record and reports DatenVorhanden, so listeners treat a missing record
 * as that status. HasSyncError only checks whether a record exists.
 */
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Enums;
using BrameLor.Sync.Models.Extensions;
using static BrameLor.Sync.Models.SyncMessageEvents;
using System;
using AppToolsV3.LocalDB.LiteDB;

namespace BrameLor.Sync.Controller
{
    public static class WeatherSyncErrorDBController
    {
        #region Methods

        public static bool HasSyncError(this CityDto city)
        {
            return HasSyncError(city.Id);
        }

        public static bool HasSyncError(this WeatherDataDto weatherData)
        {
            // Looks up the nested City's Id, not the weather record's own Id.
            return HasSyncError(weatherData.City.Id);
        }

        public static bool HasSyncError(int idCity)
        {
            return DBContext.Instance.WeatherSyncErrorDtos().FindById(idCity) != null;
        }

        internal static WeatherSyncErrorDto GetSyncError(int idCity)
        {
            return DBContext.Instance.WeatherSyncErrorDtos().FindById(idCity);
        }

        /// <summary>
        /// A new record is inserted with the computed status, which the event also reports.
        /// A second call with the same status becomes a no-op.
        /// </summary>
        internal static void AddError(WeatherDataDto weatherData)
        {
            int idCity = weatherData.City.Id;
            // The status is recomputed from the data on each call, so one record can move between
            // statuses across syncs.
            DatenStatus datenStatus = weatherData.GetDatenStatus();
            var weatherSyncError = GetSyncError(idCity);
            if (weatherSyncError == null)
            {
                DBContext.Instance.WeatherSyncErrorDtos().Insert(new WeatherSyncErrorDto
                {
                    IdCity = idCity,
                    DatenStatus = datenStatus
                });
                DatenStatusChangedEvent.Send(new object(), new ValueTuple<int, DatenStatus>(idCity, datenStatus));
            }
            else
            {
                // An unchanged status returns early, so listeners get no duplicate event.
                if (weatherSyncError.DatenStatus == datenStatus)
                    return;
                weatherSyncError.DatenStatus = datenStatus;
                DBContext.Instance.WeatherSyncErrorDtos().Update(weatherSyncError);
                DatenStatusChangedEvent.Send(new object(), new ValueTuple<int, DatenStatus>(idCity, datenStatus));
            }
        }

        internal static void RemoveError(int idCity)
        {
            // With no record there is nothing to delete and no event, so repeated calls stay
            // silent.
            if (!HasSyncError(idCity))
                return;
            DBContext.Instance.WeatherSyncErrorDtos().Delete(idCity);
            DatenStatusChangedEvent.Send(new object(), new ValueTuple<int, DatenStatus>(idCity, DatenStatus.DatenVorhanden));
        }

        #endregion Methods
    }
}
