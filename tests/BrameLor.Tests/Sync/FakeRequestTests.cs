/*
 * Turns on debug mode and sets the app's clock to a minute after the start and a minute before the
 * end of each of two fixed time windows, then asks the locations controller for city 9. Each
 * answer must be "Fakestadt". Its forecast must start today, hold at least a week with 8 hours per
 * day, and not be rated as having no data. The finally block resets the static offset and debug
 * flag, which are shared with the other LocalDB tests.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Enums;
using BrameLor.Sync.Models.Extensions;
using Xunit;

namespace BrameLor.Tests.Sync
{
    [Collection("LocalDB")]
    public class FakeRequestTests
    {
        /// <summary>The debug page: fake data from 14.12.20 17:56 to 16.12.20 06:03 and from 25.06.2021 12:16 to 28.06.2021 05:02.</summary>
        [Fact]
        public async Task Debug_mode_in_the_past_reads_the_stored_forecast_of_that_time_for_the_asked_city_throughout_the_times_the_debug_page_names()
        {
            StaticValues.IsDebugMode = true;
            try
            {
                foreach (var (from, until) in new[] { (new DateTime(2020, 12, 14, 17, 56, 0), new DateTime(2020, 12, 16, 6, 3, 0)), (new DateTime(2021, 6, 25, 12, 16, 0), new DateTime(2021, 6, 28, 5, 2, 0)) })
                    foreach (var now in new[] { from.AddMinutes(1), until.AddMinutes(-1) })
                    {
                        // The offset is chosen so that the real UTC clock plus the offset equals
                        // the chosen moment. For example, a moment three days back gives an offset
                        // of about minus three days.
                        StaticValues.TimeOffset = DateTime.SpecifyKind(now, DateTimeKind.Utc) - DateTime.UtcNow;
                        var result = await new LocationsController().SearchAsync(new IdLocationRequest { i = 9 });

                        Assert.Equal((9, "Fakestadt"), (result.City.Id, result.City.Name));
                        // The past days are dropped: the forecast starts today and holds the week.
                        Assert.Equal(now.Date, result.Days[0].Timestamp);
                        Assert.True(result.Days.Count >= 7, $"{result.Days.Count} days on {now}");
                        // Each day must carry exactly 8 hour entries, so 7 days need 56.
                        Assert.Equal(result.Days.Count * 8, result.Hours.Count);
                        Assert.NotEqual(DatenStatus.KeineDatenVorhanden, result.ToWeatherDataDto().GetDatenStatus());
                    }
            }
            finally
            {
                StaticValues.TimeOffset = TimeSpan.Zero;
                StaticValues.IsDebugMode = false;
            }
        }
    }
}
