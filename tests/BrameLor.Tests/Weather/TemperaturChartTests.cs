/*
 * Checks that TemperaturChart in overlay mode draws something when the hourly air temperatures are
 * overwritten to start at -2.5° and rise by 0.1° per hour. It draws the chart for a generated
 * forecast into a 1084×282 bitmap and passes if any pixel is not fully transparent.
 */
using System;
using System.Linq;
using BrameLor.Tests.Charts;
using BrameLor.Tests.Sync;
using SkiaSharp;
using WetterApp.Charts;
using Xunit;

namespace BrameLor.Tests.Weather
{
    public class TemperaturChartTests
    {
        [Fact]
        public void Overlay_marks_zero_degrees_when_the_hours_cross_it_between_whole_degrees()
        {
            using var chart = new TemperaturChart { IsOverlay = true };
            var data = Forecast.Data(1, DateTime.UtcNow.AddHours(2));
            for (int i = 0; i < data.Hours.Count; i++)
                data.Hours[i].AirTemperature = -2.5 + i * 0.1;

            // The overlay draws nothing but the "0° Celsius" label.
            using var bitmap = ChartDrawTests.Draw(chart, data, ChartDataMode.Hour, new SKImageInfo(1084, 282));
            Assert.Contains(bitmap.Pixels, p => p.Alpha != 0);
        }
    }
}
