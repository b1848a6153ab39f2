using System;
using System.Diagnostics;
using Android.App;
using BrameLor.Droid;
using BrameLor.Sync.Controller;
using Xunit;

namespace BrameLor.Tests.Start
{
    /// <summary>The app started in this process sends its requests to the tests' in-process server stand-in.</summary>
    public sealed class StandinServerFixture
    {
        public StandinServerFixture() => Environment.SetEnvironmentVariable("STANDIN_SERVER", Phone.ServerUrl);
    }

    /// <summary>The app started in this process through its Android start (MainActivity), on the tests' device.</summary>
    [Collection("LocalDB")]
    public class AppStartTests : IClassFixture<StandinServerFixture>
    {
        [Fact]
        public void Stored_selected_place_starts_on_the_main_page_with_that_place()
        {
            var data = Sync.Forecast.Data(4711, DateTime.UtcNow.AddHours(3));
            WeatherDataDBController.AddWeatherData(data);
            WetStaticValues.GlobalSelectedCityId = data.Id;
            try
            {
                var screen = Screen.Start(typeof(MainActivity));
                var watch = Stopwatch.StartNew();
                string shown;
                while (!(shown = screen.Execute("show")).Contains("MainPage") && watch.Elapsed < TimeSpan.FromSeconds(20))
                    screen.Execute("wait 0.2");

                Assert.Contains("MainPage", shown);
                Assert.Contains("Teststadt", shown);
            }
            finally
            {
                WeatherDataDBController.DeleteCity(data.City);
            }
        }
    }
}
