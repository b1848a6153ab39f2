using System;
using System.Threading.Tasks;
using AppToolsV3;
using BrameLor.Sync.Api;
using Xunit;

namespace BrameLor.Tests.Sync
{
    [Collection("LocalDB")]
    public class FakeRequestTests
    {
        [Fact]
        public async Task Debug_mode_in_the_past_reads_the_stored_forecast_for_the_asked_city()
        {
            StaticValues.IsDebugMode = true;
            StaticValues.TimeOffset = new DateTime(2024, 5, 1, 3, 0, 0, DateTimeKind.Utc) - DateTime.UtcNow;
            try
            {
                var result = await new LocationsController().SearchAsync(new IdLocationRequest { i = 9 });

                Assert.Equal((9, "Fakestadt"), (result.City.Id, result.City.Name));
                Assert.Equal(new DateTime(2024, 5, 1), result.Days[0].Timestamp);
                Assert.Equal((7, 56), (result.Days.Count, result.Hours.Count));
            }
            finally
            {
                StaticValues.TimeOffset = TimeSpan.Zero;
                StaticValues.IsDebugMode = false;
            }
        }
    }
}
