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
            using var chart = (ChartBase)Activator.CreateInstance(chartType);
            chart.Invalidate = () => { };
            chart.Data = Forecast.Data(1, DateTime.UtcNow.AddHours(2));
            chart.ChangeDataMode(mode);
            chart.HasSizeChange = true;
            var info = new SKImageInfo(411, 160);
            using var surface = SKSurface.Create(info);

            // The first frame starts the grow-in animation; the last frame shows the full values.
            chart.DoUpdate(surface.Canvas, surface, info);
            while (chart.IsStart)
                chart.Animate();
            chart.DoUpdate(surface.Canvas, surface, info);

            using var image = surface.Snapshot();
            using var bitmap = SKBitmap.FromImage(image);
            var background = bitmap.Pixels.GroupBy(p => p).OrderByDescending(g => g.Count()).First().Key;
            Assert.Contains(bitmap.Pixels, p => p != background);
        }
    }
}
