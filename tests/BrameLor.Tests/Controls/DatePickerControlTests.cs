using System;
using AppToolsV3;
using AppToolsV3.Views.Controls;
using Xunit;

namespace BrameLor.Tests.Controls
{
    /// <summary>The calendar on the stand-in phone: a tapped day or button is the chosen date.</summary>
    [Collection("LocalDB")]
    public class DatePickerControlTests
    {
        [Fact]
        public void Tomorrow_yesterday_and_a_day_of_the_next_month_are_chosen()
        {
            DatePickerControl picker = null;
            var chosen = 0;
            var phone = ControlScreen.Start(() => picker = new DatePickerControl());
            picker.Chosen += (sender, e) => chosen++;

            phone.Tap("morgen");
            Assert.Equal(StaticValues.DateTimeToday.AddDays(1), phone.Read(() => picker.Selected));
            phone.Tap("gestern");
            Assert.Equal(StaticValues.DateTimeToday.AddDays(-1), phone.Read(() => picker.Selected));

            var next = StaticValues.DateTimeToday.AddMonths(1);
            phone.Do("tap " + (int.Parse(phone.Find("prev_black.svg", last: true).TrimStart('#')) + 1)); // the arrow to the next month
            Assert.Contains("\"" + next.Year + "\"", phone.Show());
            phone.Tap("\"15\"");

            Assert.Equal(new DateTime(next.Year, next.Month, 15), phone.Read(() => picker.Selected));
            Assert.Equal(3, chosen);
            // The chosen day is marked by its circle in the days' grid, though the month was paged to.
            Assert.Contains("BoxView", phone.Show().Split("[DatumAufl]")[1]);
        }
    }
}
