/*
 * Stores a forecast for one city in the local database, selects that city and starts the main
 * activity on a Screen, then works the screen through its text dump. ShowWhen polls the "show"
 * dump until a condition holds, and Id reads element numbers out of that dump so they can be sent
 * back as "tap" targets. The filter test taps through the menu, then checks the parameter flags in
 * WetStaticValues. Those flags and the stored city outlive the test, so its finally block puts
 * them back.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Android.App;
using BrameLor.Droid;
using BrameLor.Sync.Controller;
using BrameLor.Tests.Start;
using Xunit;

namespace BrameLor.Tests.App
{
    /// <summary>The weather screen of a stored place, driven through the stand-in phone's screen.</summary>
    [Collection("LocalDB")]
    public class WeatherScreenTests : IClassFixture<StandinServerFixture>
    {
        /// <summary>
        /// Returns the last dump even when the condition never held within the time limit, so
        /// callers must assert on what they need.
        /// </summary>
        static string ShowWhen(Screen screen, Func<string, bool> condition)
        {
            var watch = Stopwatch.StartNew();
            string shown;
            // Each round takes a fresh dump and then waits 0.2 s, which gives up after roughly 20
            // s.
            while (!condition(shown = screen.Execute("show")) && watch.Elapsed < TimeSpan.FromSeconds(20))
                screen.Execute("wait 0.2");
            return shown;
        }

        // Number of the first element on a line that matches, or of the first plain Button below it.
        static string Id(string shown, string pattern, bool buttonBelow = false)
        {
            var lines = shown.Split('\n');
            // Without a matching line FindIndex gives -1, and lines[-1] below then throws.
            var index = Array.FindIndex(lines, l => Regex.IsMatch(l, pattern));
            if (buttonBelow)
                index = Array.FindIndex(lines, index + 1, l => Regex.IsMatch(l, @"#\d+ Button\s*$"));
            // A line such as "#12 Button" yields "12".
            return Regex.Match(lines[index], @"#(\d+)").Groups[1].Value;
        }

        static Screen StartWithStoredPlace(int cityId)
        {
            // The forecast is built for cityId at three hours from now. Its Id becomes the
            // selected city before the activity starts, so the main page opens on it.
            var data = Sync.Forecast.Data(cityId, DateTime.UtcNow.AddHours(3));
            WeatherDataDBController.AddWeatherData(data);
            WetStaticValues.GlobalSelectedCityId = data.Id;
            var screen = Screen.Start(typeof(MainActivity));
            // The main page alone is not enough: the chart canvas must also be in the dump before
            // any tap.
            ShowWhen(screen, s => s.Contains("MainPage") && s.Contains("SKCanvasView"));
            return screen;
        }

        [Fact]
        public void Filter_menu_keeps_the_last_parameter_on()
        {
            var screen = StartWithStoredPlace(4713);
            try
            {
                // The tap goes to the first plain Button below the zahnrad_green line, not to that
                // line itself.
                screen.Execute("tap " + Id(screen.Execute("show"), @"zahnrad_green", buttonBelow: true));
                var shown = ShowWhen(screen, s => s.Contains("ThumbButton"));
                var buttons = Regex.Matches(shown, @"#(\d+) Button\s*$", RegexOptions.Multiline).Select(m => m.Groups[1].Value).ToList();
                // The five thumbs and the close button are the last buttons of the menu.
                var thumbs = buttons.Skip(buttons.Count - 6).Take(5);
                // With 10 buttons, Skip(4) drops the first four and Take(5) keeps buttons 5 to 9;
                // button 10 is the close button tapped next.
                foreach (var thumb in thumbs)
                    screen.Execute("tap " + thumb);
                screen.Execute("tap " + buttons.Last());

                // Every thumb was tapped, yet Luftdruck stays on: the menu keeps the last active
                // parameter.
                Assert.False(WetStaticValues.IsNiederschlagActive || WetStaticValues.IsTemperaturActive || WetStaticValues.IsWindActive || WetStaticValues.IsLuftfeuchteActive);
                Assert.True(WetStaticValues.IsLuftdruckActive);
            }
            finally
            {
                screen.Execute("quit");
                // This runs even when an assert fails, so later tests in the collection don't
                // start with switched-off parameters or an extra city.
                WetStaticValues.IsNiederschlagActive = WetStaticValues.IsTemperaturActive = WetStaticValues.IsWindActive = WetStaticValues.IsLuftfeuchteActive = WetStaticValues.IsLuftdruckActive = true;
                WeatherDataDBController.DeleteCity(WeatherDataDBController.GetWeatherDataById(4713).City);
            }
        }
    }
}
