using System;
using System.Diagnostics;
using System.Linq;
using Android.App;
using BrameLor.Droid;
using BrameLor.Sync.Controller;
using Microsoft.AspNetCore.Builder;
using Standin.Server;
using Xunit;

namespace BrameLor.Tests.Start
{
    /// <summary>The server stand-in, in-process on a free loopback port; the app's requests go there.</summary>
    public sealed class StandinServerFixture : IDisposable
    {
        readonly WebApplication _server = StandinServer.Start("http://127.0.0.1:0");

        public StandinServerFixture() => Environment.SetEnvironmentVariable("STANDIN_SERVER", _server.Urls.First());

        public void Dispose() => _server.DisposeAsync().AsTask().Wait();
    }

    /// <summary>The app started through its Android start (MainActivity) on the stand-in phone.</summary>
    [Collection("LocalDB")]
    public class AppStartTests : IClassFixture<StandinServerFixture>
    {
        static string ShowWhen(Screen screen, Func<string, bool> condition)
        {
            var watch = Stopwatch.StartNew();
            string shown;
            while (!condition(shown = screen.Execute("show")) && watch.Elapsed < TimeSpan.FromSeconds(20))
                screen.Execute("wait 0.2");
            return shown;
        }

        [Fact]
        public void Fresh_device_shows_the_intro_welcome_page_after_the_splash()
        {
            Assert.False(WeatherDataDBController.HasAnyWeatherData());

            var screen = Screen.Start(typeof(MainActivity));
            var shown = ShowWhen(screen, s => s.Contains("IntroPage"));

            Assert.Contains("WelcomeView", shown);
        }

        [Fact]
        public void Stored_selected_place_starts_on_the_main_page_with_that_place()
        {
            var data = Sync.Forecast.Data(4711, DateTime.UtcNow.AddHours(3));
            WeatherDataDBController.AddWeatherData(data);
            WetStaticValues.GlobalSelectedCityId = data.Id;
            try
            {
                var screen = Screen.Start(typeof(MainActivity));
                var shown = ShowWhen(screen, s => s.Contains("MainPage") && s.Contains("Teststadt"));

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
