/*
 * Creates each chart type and draws it in hour and day mode onto an offscreen 411x160 Skia
 * surface, using a generated forecast. The check is only that the picture is not a single colour.
 * Draw feeds the chart as its canvas would: data, mode and a size change, then a first update, the
 * animation run to its end and a final update. It returns a bitmap snapshot of the result.
 */
using System;
using System.Linq;
using BrameLor.Tests.Sync;
using SkiaSharp;
using WetterApp.Charts;
using Xunit;

namespace BrameLor.Tests.Charts
{
    public class ChartDrawTests
    {
        [Theory]
        [InlineData(typeof(HeadChart), ChartDataMode.Hour)]
        [InlineData(typeof(HeadChart), ChartDataMode.Day)]
        [InlineData(typeof(OverviewChart), ChartDataMode.Hour)]
        [InlineData(typeof(OverviewChart), ChartDataMode.Day)]
        [InlineData(typeof(NiederschlagChart), ChartDataMode.Hour)]
        [InlineData(typeof(NiederschlagChart), ChartDataMode.Day)]
        [InlineData(typeof(TemperaturChart), ChartDataMode.Hour)]
        [InlineData(typeof(TemperaturChart), ChartDataMode.Day)]
        [InlineData(typeof(WindChart), ChartDataMode.Hour)]
        [InlineData(typeof(WindChart), ChartDataMode.Day)]
        [InlineData(typeof(LuftfeuchteChart), ChartDataMode.Hour)]
        [InlineData(typeof(LuftfeuchteChart), ChartDataMode.Day)]
        [InlineData(typeof(LuftdruckChart), ChartDataMode.Hour)]
        [InlineData(typeof(LuftdruckChart), ChartDataMode.Day)]
        public void Each_chart_draws_the_forecast(Type chartType, ChartDataMode mode)
        {
            // Activator needs a public parameterless constructor on each listed type, and the cast
            // gives the shared ChartBase drawing calls.
            using var chart = (ChartBase)Activator.CreateInstance(chartType);
            using var bitmap = Draw(chart, Forecast.Data(1, DateTime.UtcNow.AddHours(2)), mode, new SKImageInfo(411, 160));
            // The most frequent colour is taken as background; any other pixel proves the chart
            // drew something.
            var background = bitmap.Pixels.GroupBy(p => p).OrderByDescending(g => g.Count()).First().Key;
            Assert.Contains(bitmap.Pixels, p => p != background);
        }

        /// <summary>Draws the chart as its canvas does: the first frame starts the grow-in animation, the last shows the full values.</summary>
        internal static SKBitmap Draw(ChartBase chart, BrameLor.Sync.Models.Dto.WeatherDataDto data, ChartDataMode mode, SKImageInfo info)
        {
            // There is no view to redraw, so invalidate requests go nowhere.
            chart.Invalidate = () => { };
            chart.Data = data;
            chart.ChangeDataMode(mode);
            chart.HasSizeChange = true;
            using var surface = SKSurface.Create(info);

            chart.DoUpdate(surface.Canvas, surface, info);
            // Loops until the chart leaves its start state; a chart that never leaves it would
            // hang the test here.
            while (chart.IsStart)
                chart.Animate();
            chart.DoUpdate(surface.Canvas, surface, info);

            // The snapshot keeps the pixels after the surface is disposed on return; the caller
            // disposes the returned bitmap.
            using var image = surface.Snapshot();
            return SKBitmap.FromImage(image);
        }
    }
}
