/*
 * Builds forecasts whose next run lies a chosen number of hours in the past and checks both
 * freshness ratings near their boundaries. Aktualitaet changes near 5 and 24 hours, and the status
 * near 12 and 24 hours; -3 means the next run is still three hours ahead. It also checks that days
 * and hours before today are removed, both from a reply held in memory and from a forecast stored
 * in the database.
 */
using System;
using System.Linq;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using BrameLor.Sync.Models.Enums;
using BrameLor.Sync.Models.Extensions;
using Xunit;

namespace BrameLor.Tests.Sync
{
    /// <summary>
    /// Runs one at a time with the other tests that write the shared database.
    /// </summary>
    [Collection("LocalDB")]
    public class FreshnessTests
    {
        // Hours that now lies past the run's next time, a minute either side of each boundary.
        [Theory]
        [InlineData(-3.0, DatenAktualitaet.Aktuell)]
        [InlineData(4.98, DatenAktualitaet.Aktuell)]
        [InlineData(5.02, DatenAktualitaet.UpdateMoeglich)]
        [InlineData(23.98, DatenAktualitaet.UpdateMoeglich)]
        [InlineData(24.02, DatenAktualitaet.Veraltet)]
        public void Aktualitaet_follows_the_time_past_the_next_run(double hoursPastNext, DatenAktualitaet expected)
        {
            // runNext = now − hoursPastNext. For example, 5.02 places the next run 5 h 1.2 min
            // back, and 4.98 places it 1.2 min short of 5 h.
            var data = Forecast.Data(1, DateTime.UtcNow.AddHours(-hoursPastNext));

            Assert.Equal(expected, data.GetDatenAktualitaet());
        }

        [Theory]
        [InlineData(-3.0, DatenStatus.DatenVorhanden)]
        [InlineData(11.98, DatenStatus.DatenVorhanden)]
        [InlineData(12.02, DatenStatus.DatenVeraltet)]
        [InlineData(23.98, DatenStatus.DatenVeraltet)]
        [InlineData(24.02, DatenStatus.KeineDatenVorhanden)]
        public void Status_follows_the_time_past_the_next_run(double hoursPastNext, DatenStatus expected)
        {
            var data = Forecast.Data(1, DateTime.UtcNow.AddHours(-hoursPastNext));

            Assert.Equal(expected, data.GetDatenStatus());
        }

        [Fact]
        public void A_reply_loses_the_days_and_hours_before_today()
        {
            // Starts one day early: yesterday's day and its 8 hours go, today 00:00 stays.
            var result = Forecast.Result(1, DateTime.UtcNow.AddHours(1), Forecast.Today.AddDays(-1));

            result.RemoveOldData();

            Assert.Equal(Forecast.Today, result.Days.First().Timestamp);
            // The days run from yesterday to today + 5; once yesterday is dropped, 6 remain. Of
            // the 56 hours, yesterday's 8 go, which leaves 48.
            Assert.Equal(6, result.Days.Count);
            Assert.Equal(Forecast.Today, result.Hours.First().Timestamp);
            Assert.Equal(48, result.Hours.Count);
        }

        [Fact]
        public void A_stored_forecast_loses_its_past_entries_and_is_written_back()
        {
            // Starting one second before midnight moves every entry one second earlier. Day 0 and
            // hour 0 then fall at 23:59:59 yesterday and are removed; day 1 falls at 23:59:59
            // today and stays.
            var result = Forecast.Result(4711, DateTime.UtcNow.AddHours(1), Forecast.Today.AddSeconds(-1));
            WeatherDataDBController.AddWeatherData(result.ToWeatherDataDto());

            WeatherDataDBController.RemoveOldData();

            var stored = WeatherDataDBController.GetWeatherDataById(4711);
            Assert.Equal(6, stored.Days.Count);
            // Hour 1 sits at 02:59:59 today, so hour 0 is the only hour removed: 56 − 1 = 55.
            Assert.Equal(55, stored.Hours.Count);
            Assert.True(stored.Hours.All(h => h.Timestamp >= Forecast.Today));
            // Removes city 4711 from the shared database so that later tests start without it.
            WeatherDataDBController.DeleteWeatherData(stored);
        }
    }
}
