/*
 * Checks ToWeatherDataDto, which turns a server result with one city into the stored forecast. The
 * city's id, name and postcode carry over, and the day, hour and run objects are the same
 * instances, not copies. When an earlier stored forecast is passed in, the user's name, postcode
 * and order come from it. A result with zero or three cities throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using BrameLor.Sync.Api;
using Xunit;

namespace BrameLor.Tests.Sync
{
    public class ResultDtoTests
    {
        [Fact]
        public void One_city_becomes_a_stored_forecast_under_its_id()
        {
            var result = Forecast.Result(815, DateTime.UtcNow);

            var data = result.ToWeatherDataDto();

            Assert.Equal(815, data.Id);
            Assert.Equal("Teststadt", data.DisplayName);
            Assert.Equal("80331", data.DisplayPlz);
            // Because the lists are the same instances, a later change to data.Days also changes
            // result.Days.
            Assert.Same(result.Days, data.Days);
            Assert.Same(result.Hours, data.Hours);
            Assert.Same(result.Run, data.Run);
        }

        [Fact]
        public void A_refresh_keeps_the_users_name_postcode_and_order()
        {
            var old = Forecast.Data(815, DateTime.UtcNow);
            old.DisplayName = "Hof am Berg";
            old.DisplayPlz = "12345";
            old.OrderIndex = 3;

            // The server again sends "Teststadt" and "80331"; the converted data must take the
            // name, postcode and order index from old instead.
            var data = Forecast.Result(815, DateTime.UtcNow).ToWeatherDataDto(old);

            Assert.Equal(("Hof am Berg", "12345", 3), (data.DisplayName, data.DisplayPlz, data.OrderIndex));
        }

        // Several cities (the caller re-asks by the first id) or none cannot be stored.
        [Theory]
        [InlineData(0)]
        [InlineData(3)]
        public void Anything_but_one_city_is_refused(int count)
        {
            // Only CountResults differs between the two cases; the lists are empty, so the throw
            // comes from the count alone.
            var result = new ResultDto { CountResults = count, Cities = new List<CityDto>(), Days = new List<DayDto>(), Hours = new List<HourDto>() };

            Assert.Throws<ArgumentException>(() => result.ToWeatherDataDto());
        }
    }
}
