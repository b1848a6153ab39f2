using System;
using BrameLor.Tests.Sync;
using WetterApp.Charts;
using Xunit;

namespace BrameLor.Tests.Charts
{
    public class DayWindowTests
    {
        // One day of 8 hours at a time (Skip = day index x 8) out of 7 days: arrow columns only
        // where there is a day to go to.
        [Theory]
        [InlineData(0, false, true)]
        [InlineData(24, true, true)]
        [InlineData(48, true, false)]
        public void Scrolled_hours_offer_previous_and_next_only_where_a_day_is(int skip, bool previous, bool next)
        {
            using var chart = new HeadChart { Data = Forecast.Data(1, DateTime.UtcNow.AddHours(2)) };
            chart.ChangeMode(ChartMode.Scroll);
            chart.Skip = skip;

            chart.DoUpdateData();

            Assert.Equal((previous, next), (chart.CS.HasPrevious, chart.CS.HasNext));
        }
    }
}
