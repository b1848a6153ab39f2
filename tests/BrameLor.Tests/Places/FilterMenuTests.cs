using System.Linq;
using Xunit;
using static BrameLor.Tests.Places.Places;

namespace BrameLor.Tests.Places
{
    public class FilterMenuTests
    {
        static int ChartWidth(Phone phone) => int.Parse(phone.Screen.First(l => l.Contains("SKCanvasView canvas")).Split("canvas ")[1].Split('x')[0]);

        [Fact]
        public void A_parameter_switched_off_and_five_scrolling_columns_hold_on_the_weather_view_after_a_restart()
        {
            string folder;
            using (var phone = StartWithMuenchen())
            {
                var allColumns = ChartWidth(phone);
                phone.Show();
                phone.Do("tap " + (Last(phone, "zahnrad_green") + 1));
                phone.Show(1);
                phone.Do("tap " + (Last(phone, "\"Wind\" [LblTitle]") + 1));
                phone.Show();
                phone.Do("tap " + (Last(phone, "[Icon5Spalten]") + 1));
                phone.Show(1);
                phone.Do("tap " + (Last(phone, "[BtnClose]") + 2));

                var shown = phone.Show(1.5);
                Assert.DoesNotContain("FilterMenuView", shown);
                Assert.DoesNotContain("\"Wind\" [LblTitle]", shown);
                Assert.Contains("\"Temperatur\" [LblTitle]", shown);
                Assert.True(ChartWidth(phone) > allColumns);
                folder = phone.DataFolder;
            }

            using var again = new Phone(folder);
            var restarted = again.Show(3);
            Assert.DoesNotContain("\"Wind\" [LblTitle]", restarted);
            Assert.True(ChartWidth(again) > 413);
        }
    }
}
