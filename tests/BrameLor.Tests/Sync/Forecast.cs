/*
 * Builds forecast test data: a one-city ResultDto, and the stored WeatherDataDto made from it by
 * ToWeatherDataDto. Tests control freshness through runNext and can move the start of the days and
 * hours earlier, to produce entries that lie in the past.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;

namespace BrameLor.Tests.Sync
{
    /// <summary>
    /// Forecast data shaped as the forecast server sends it: 7 days from today 00:00 UTC, hours
    /// every 3 h (8 a day), the run due at runNext.
    /// </summary>
    static class Forecast
    {
        /// <summary>
        /// DateTime.Today is the local calendar date; SpecifyKind only relabels it as UTC and keeps
        /// the clock time at 00:00.
        /// </summary>
        public static DateTime Today => DateTime.SpecifyKind(DateTime.Today, DateTimeKind.Utc);

        /// <summary>
        /// Run.Current lies six hours before runNext. There are 7 days and 56 hours (7 × 8, three
        /// hours apart), all counted from first. The values cycle with the index so that
        /// neighbouring entries differ; for example, hour 5 gets an air temperature of 5 + 5 × 1.5
        /// = 12.5 and a precipitation of 1 × 0.8 = 0.8.
        /// </summary>
        public static ResultDto Result(int cityId, DateTime runNext, DateTime? start = null)
        {
            // A start earlier than today places the first entries before today, which lets the
            // removal tests check that these entries are dropped.
            var first = start ?? Today;
            return new ResultDto
            {
                CountResults = 1,
                City = new CityDto { Id = cityId, Name = "Teststadt", Country = "Deutschland", Zip = "80331" },
                Run = new RunDto { Current = runNext.AddHours(-6), Next = runNext },
                Days = Enumerable.Range(0, 7).Select(d => new DayDto
                {
                    Timestamp = first.AddDays(d),
                    WeatherType = (WetterType)(d * 2 + 1),
                    TemperatureMax = 15 + d,
                    TemperatureMin = 3 + d,
                    AverageWindspeed = 10 + d,
                    AverageWinddirection = 45 * d,
                    Sunrise = first.AddDays(d).AddHours(5),
                    Sunset = first.AddDays(d).AddHours(19),
                    PrecipitationSum = d % 3,
                    AverageAirPressure = 1010 + d,
                    AverageRelativeHumidity = 60 + d,
                    Moon = new MoonDto()
                }).ToList(),
                Hours = Enumerable.Range(0, 56).Select(h => new HourDto
                {
                    Timestamp = first.AddHours(3 * h),
                    WetterType = (WetterType)(h % 16 + 1),
                    AirTemperature = 5 + h % 8 * 1.5,
                    Precipitation = h % 4 * 0.8,
                    PrecipitationType = h % 8 < 4 ? PrecipitationType.Regen : PrecipitationType.Schnee,
                    PrecipitationRisk = h % 5 * 20,
                    WindDirection = h * 40 % 360,
                    Windspeed = 8 + h % 6 * 3,
                    Windpeak = 15 + h % 6 * 4,
                    RelativeHumidity = 50 + h % 7 * 5,
                    AirPressure = 1005 + h % 9
                }).ToList(),
                Cities = new List<CityDto>()
            };
        }

        /// <summary>
        /// The stored form always starts today; only the next run time can be chosen.
        /// </summary>
        public static WeatherDataDto Data(int cityId, DateTime runNext) => Result(cityId, runNext).ToWeatherDataDto();
    }
}
