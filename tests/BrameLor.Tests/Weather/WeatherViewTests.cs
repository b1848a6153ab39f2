using System;
using System.Linq;
using System.Text.RegularExpressions;
using BrameLor.Sync.Api;
using BrameLor.Sync.Controller;
using SkiaSharp;
using Xunit;
using static BrameLor.Tests.Weather.StoredPlace;

namespace BrameLor.Tests.Weather
{
    /// <summary>The weather screen of a stored place, from the app's start on the stand-in phone.</summary>
    public class WeatherViewTests : IClassFixture<StoredPlace>
    {
        readonly StoredPlace place;

        public WeatherViewTests(StoredPlace place) => this.place = place;

        /// <summary>The start of the date label of the day so many days from today.</summary>
        static string Day(int days) => "\"" + DateTime.Today.AddDays(days).ToString("dd.MM.") + (days == 0 ? " (heute)" : days == 1 ? " (morgen)" : " · ");

        [Fact]
        public void Day_view_shows_place_date_sun_moon_and_drawn_charts()
        {
            using var phone = place.Start();
            var shown = ShowUntil(phone, s => s.Split('\n').Count(l => l.Contains(" SKCanvasView canvas ")) == 10);
            var today = Forecast().Days[0];

            Assert.Contains("\"München\"", shown);
            Assert.Contains(Day(0), shown);
            Assert.Contains($"\"{today.Sunrise.ToLocalTime():H:mm}\"", shown);
            Assert.Contains($"\"{today.Sunset.ToLocalTime():H:mm}\"", shown);
            Assert.Contains($"\"{today.Moon.GetMoonPhaseName()}\"", shown);

            // Both head strips, the overview table and the five parameter charts with the wind legend; the temperature
            // overlay (the fifth) holds only the 0° label, drawn when zero lies within the week's temperatures.
            var canvases = Canvases(phone);
            Assert.Equal(10, canvases.Length);
            Assert.All(canvases.Where((c, i) => i != 4), c => Assert.True(IsDrawn(Png(phone, c.Number)), $"canvas #{c.Number} is blank"));
        }

        [Fact]
        public void Saying_of_the_day_is_the_synced_one_where_its_picture_is_there_else_the_built_in_one()
        {
            using var phone = place.Start();

            var ofToday = Sayings().FirstOrDefault(s => s.Datum.Date == DateTime.Today);
            var hasPicture = ofToday != null && typeof(BrameLor.App).Assembly.GetManifestResourceInfo($"BrameLor.Resources.Jpg.Wetterbilder.{ofToday.Bild}@3x.jpg") != null;
            var expected = hasPicture ? ofToday : SpruchDefinitionDBController.StandardSpruchDefinition;
            var shown = ShowUntil(phone, s => s.Contains($"Wetterbilder.{expected.Bild}@3x.jpg"));
            Assert.Contains(expected.Spruch.Replace("\n", "\\n"), shown.Split('\n').Single(l => l.Contains("[LblText]")));
            Assert.Contains($"Wetterbilder.{expected.Bild}@3x.jpg", shown);
        }

        [Fact]
        public void Arrows_and_chart_columns_move_one_day_and_stop_at_the_forecast_ends()
        {
            using var phone = place.Start();
            phone.Show(1);
            var firstDay = Png(phone, Canvases(phone)[2].Number);
            // One arrow in each of the two headers: on the first day only forward.
            Assert.Equal(2, phone.Screen.Count(l => l.Contains("pfeil_kreis_black")));

            for (int days = 1; days <= 6; days++)
            {
                // Forward is the last arrow of the fixed header.
                phone.Do("tap " + ButtonBelow(phone, "pfeil_kreis_black", last: true));
                Assert.Contains(Day(days), ShowUntil(phone, s => s.Contains(Day(days))));
                if (days == 1)
                    Assert.NotEqual(firstDay, Png(phone, Canvases(phone)[2].Number));
            }
            // On the last day only back.
            Assert.Equal(2, ShowUntil(phone, s => s.Split('\n').Count(l => l.Contains("pfeil_kreis_black")) == 2).Split('\n').Count(l => l.Contains("pfeil_kreis_black")));

            // With five scrolling columns, the charts' first and last columns go back and forward.
            phone.Do("tap " + ButtonBelow(phone, "zahnrad"));
            ShowUntil(phone, s => s.Contains("5 Spalten"));
            phone.Do("tap " + ButtonBelow(phone, "5 Spalten"));
            phone.Do("back");
            phone.Show(1);
            phone.Do($"tap {Canvases(phone)[2].Number} 10 10");
            Assert.Contains(Day(5), ShowUntil(phone, s => s.Contains(Day(5))));
            var rain = Canvases(phone)[2];
            phone.Do($"tap {rain.Number} {rain.Width - 10} 10");
            Assert.Contains(Day(6), ShowUntil(phone, s => s.Contains(Day(6))));
        }

        [Fact]
        public void Bottom_tabs_switch_day_week_and_menu_and_a_tapped_week_day_opens_that_day()
        {
            using var phone = place.Start();
            phone.Show(1);
            phone.Do("tap " + ButtonBelow(phone, "[BtnTage]"));
            ShowUntil(phone, s => s.Contains("7-Tage-Übersicht"));

            // The pressure chart, far below, animates once swiped into view: its dots then stand as the daily values do.
            var parallax = Regex.Match(phone.Screen.First(l => Regex.IsMatch(l, @"#\d+ ScrollView$")), @"#(\d+)").Groups[1].Value;
            phone.Do($"scroll {parallax} 5000");
            var pressures = Forecast().Days.Take(7).Select(d => d.AverageAirPressure).ToArray();
            ShowUntil(phone, s => FollowsTheValues(DotTops(Png(phone, Canvases(phone)[^2].Number)), pressures));
            phone.Do($"scroll {parallax} 0");
            ShowUntil(phone, s => s.Contains("7-Tage-Übersicht"));

            // Seven day columns fill the head strip: the last one is the sixth day from today.
            var head = Canvases(phone).Last();
            phone.Do($"tap {head.Number} {head.Width / 7 * 6 + 10} 10");
            Assert.Contains(Day(6), ShowUntil(phone, s => s.Contains(Day(6))));
            Assert.Contains("\"TAG\" [LblTitle]", ShowUntil(phone, s => s.Contains("\"TAG\" [LblTitle]")));

            phone.Do("tap " + ButtonBelow(phone, "[BtnMenu]"));
            var shown = ShowUntil(phone, s => !s.Contains("WeatherView"));
            Assert.Contains("MenuView", shown);
            Assert.DoesNotContain("WeatherView", shown);

            phone.Do("tap " + ButtonBelow(phone, "[BtnTag]"));
            shown = ShowUntil(phone, s => s.Contains("WeatherView") && !s.Contains("MenuView"));
            Assert.Contains(Day(6), shown);
        }

        /// <summary>The top of the pressure curve (its colour, #F58F29) at the centre of each of the seven day columns.</summary>
        static int[] DotTops(byte[] png)
        {
            using var bitmap = SKBitmap.Decode(png);
            return Enumerable.Range(0, 7).Select(c => Enumerable.Range(0, bitmap.Height)
                .FirstOrDefault(y => bitmap.GetPixel(bitmap.Width * (2 * c + 1) / 14, y) is var p && p.Red > 200 && p.Green > 110 && p.Green < 180 && p.Blue < 90)).ToArray();
        }

        /// <summary>True when a day of clearly higher pressure stands higher (a smaller row) than one of lower pressure.</summary>
        static bool FollowsTheValues(int[] tops, int[] values) =>
            Enumerable.Range(0, 7).All(i => Enumerable.Range(0, 7).All(j => values[i] <= values[j] + 1 || tops[i] < tops[j]));

        [Fact]
        public void Question_mark_opens_the_help_flyout()
        {
            using var phone = place.Start();
            phone.Show(1);
            phone.Do("tap " + ButtonBelow(phone, "fragezeichen_white_black"));
            Assert.Contains("\"HILFE UND INFO\"", ShowUntil(phone, s => s.Contains("HelpAndInfoFlyout")));
        }
    }
}
