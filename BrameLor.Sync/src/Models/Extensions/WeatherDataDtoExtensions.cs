/*
 * Queries over a city's stored forecast: ordering and stepping through days, picking a day's
 * hours, and rating how old the data is against the model run time. Both status methods subtract
 * Run.Next from UTC now in days, so Run must not be null and Run.Next is compared as a UTC time.
 * Day lookups compare only the date part of timestamps.
 */
using AppToolsV3;
using AppToolsV3.Logging;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;
using BrameLor.Sync.Models.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrameLor.Sync.Models.Extensions
{
    public static class WeatherDataDtoExtensions
    {
        private static readonly Logger _logger = new Logger();

        /// <summary>
        /// Hours added to Run.Next; past that point GetDatenAktualitaet reports that an update is
        /// possible.
        /// </summary>
        public const int ModelMinGenerationDuration = 5;

        public static DayDto GetMinDay(this WeatherDataDto weatherData)
        {
            // Returns null when Days is empty; Days itself must not be null.
            return weatherData.Days.OrderBy(x => x.Timestamp).FirstOrDefault();
        }

        public static DayDto GetMaxDay(this WeatherDataDto weatherData)
        {
            return weatherData.Days.OrderByDescending(x => x.Timestamp).FirstOrDefault();
        }

        public static DayDto GetNextSmallerDay(this WeatherDataDto weatherData, DayDto day)
        {
            var dayTimestamp = day.Timestamp.Date;
            // Sorting descending and taking the first date before the given day yields the closest
            // earlier day. For example, with days 1, 2 and 3 and the given day 3, the result is
            // day 2.
            return weatherData.Days
                .OrderByDescending(x => x.Timestamp.Date)
                .FirstOrDefault(x => x.Timestamp.Date < dayTimestamp);
        }

        public static DayDto GetNextLargerDay(this WeatherDataDto weatherData, DayDto day)
        {
            var dayTimestamp = day.Timestamp.Date;
            return weatherData.Days
                .OrderBy(x => x.Timestamp.Date)
                .FirstOrDefault(x => x.Timestamp.Date > dayTimestamp);
        }

        public static DatenStatus GetDatenStatus(this WeatherDataDto weatherData)
        {
            DateTime currentTime = StaticValues.DateTimeUTCNow;
            // Example: with Run.Next at 12:00 UTC, now at 06:00 the next day gives 0.75 days, so
            // DatenVeraltet. Now at 13:00 the next day gives about 1.04 days, so
            // KeineDatenVorhanden. A Run.Next in the future gives a negative distance, so
            // DatenVorhanden.
            double distanceInDays = (currentTime - weatherData.Run.Next).TotalDays;

            if (distanceInDays > 1)
            {
                return DatenStatus.KeineDatenVorhanden;
            }
            else if (distanceInDays > 0.5)
            {
                return DatenStatus.DatenVeraltet;
            }

            return DatenStatus.DatenVorhanden;
        }

        public static DatenAktualitaet GetDatenAktualitaet(this WeatherDataDto weatherData)
        {
            DateTime currentTime = StaticValues.DateTimeUTCNow;
            double distanceInDays = (currentTime - weatherData.Run.Next).TotalDays;

            if (distanceInDays > 1)
            {
                return DatenAktualitaet.Veraltet;
            }
            else if (currentTime > weatherData.Run.Next.AddHours(ModelMinGenerationDuration))
            {
                return DatenAktualitaet.UpdateMoeglich;
            }

            return DatenAktualitaet.Aktuell;
        }

        /// <summary>
        /// Gibt eine für den Menschen lesbare Darstellung dieser Instanz zurück.
        /// </summary>
        /// <returns></returns>
        public static string ToDisplayString(this WeatherDataDto weatherData)
        {
            return weatherData.DisplayPlz + " " + weatherData.DisplayName;
        }

        public static IEnumerable<HourDto> GetHoursForDay(this WeatherDataDto weatherData, DayDto day)
        {
            var dayTimestamp = day.Timestamp.Date;
            // Keeps the hours whose date equals the day's date, in time order. With no such hours
            // the sequence is empty.
            return weatherData.Hours.Where(x => x.Timestamp.Date == dayTimestamp).OrderBy(x => x.Timestamp);
        }
    }
}
