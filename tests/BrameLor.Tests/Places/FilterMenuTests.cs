/*
 * Switches off the wind parameter and turns on the five-column view in the filter menu. It then
 * checks that the chart grows wider and that both choices hold after the app restarts on the same
 * data folder. StartWithMuenchen, Last and WaitFor come from the Places helpers.
 */
using System.Linq;
using Xunit;
using static BrameLor.Tests.Places.Places;

namespace BrameLor.Tests.Places
{
    public class FilterMenuTests
    {
        /// <summary>
        /// Reads the chart's width as the number between "canvas " and the x on the canvas line.
        /// </summary>
        static int ChartWidth(Phone phone) => int.Parse(phone.Screen.First(l => l.Contains("SKCanvasView canvas")).Split("canvas ")[1].Split('x')[0]);

        [Fact]
        public void A_parameter_switched_off_and_five_scrolling_columns_hold_on_the_weather_view_after_a_restart()
        {
            string folder;
            using (var phone = StartWithMuenchen())
            {
                // The width with all columns shown is the baseline for the later comparison.
                var allColumns = ChartWidth(phone);
                phone.Show();
                phone.Do("tap " + (Last(phone, "zahnrad_green") + 1));
                phone.ShowUntil("\"Wind\" [LblTitle]");
                phone.Do("tap " + (Last(phone, "\"Wind\" [LblTitle]") + 1));
                phone.Show();
                phone.Do("tap " + (Last(phone, "[Icon5Spalten]") + 1));
                phone.ShowUntil("[BtnClose]");
                phone.Do("tap " + (Last(phone, "[BtnClose]") + 2));

                var shown = phone.ShowUntil(s => !s.Contains("FilterMenuView"));
                Assert.DoesNotContain("FilterMenuView", shown);
                Assert.DoesNotContain("\"Wind\" [LblTitle]", shown);
                Assert.Contains("\"Temperatur\" [LblTitle]", shown);
                // Five scrolling columns on the same chart make the canvas wider than the
                // baseline.
                Assert.True(ChartWidth(phone) > allColumns);
                folder = phone.DataFolder;
            }

            // The new phone reopens the same device, so the stored filter choices must apply at
            // start.
            using var again = new Phone(folder);
            WaitFor(again, "München");
            var restarted = again.Show();
            Assert.DoesNotContain("\"Wind\" [LblTitle]", restarted);
            Assert.True(ChartWidth(again) > 413);
        }
    }
}
