/*
 * Draws a precipitation chart: a tall upper band shows the rain-risk curve behind rounded amount
 * bars, each with a snow or drop icon, and two thin bands below print the amount with its unit and
 * the risk in percent. UpdateData fills the two DataLens objects from hourly or daily data and
 * fixes their scale. Animate advances them. Update then draws bars and icons from the animated
 * CurrentVals and the text from TargetVals. InitPaint must run before SizeChange, which sets
 * stroke widths on paints that InitPaint creates.
 */
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WetterApp.Charts
{
    public class NiederschlagChart : ChartBase
    {
        private SKColor NiederschlagBarColor = SKColor.Parse("#67A2B7");
        private SKColor NiederschlagProzentColor = SKColor.Parse("#33293D4F");
        private SKColor DropBorderColor = SKColor.Parse("#67A2B7");

        /// <summary>
        /// Holds the rain-risk series, drawn as the background curve and as the percent text row.
        /// </summary>
        public DataLens PercentData { get; set; } = new DataLens();
        /// <summary>
        /// Holds the precipitation amount series, drawn as bar heights and as the amount text row.
        /// </summary>
        public DataLens BarData { get; set; } = new DataLens();

        public NiederschlagChart()
        {

        }


        public override void InitPaint()
        {
            base.InitPaint();

            // All paints are rebuilt here; the Small variants are clones so they can later be
            // sized apart from their parents.
            BarPaint = new SKPaint()
            {
                IsAntialias = true,
                Color = NiederschlagBarColor,
                StrokeCap = SKStrokeCap.Round,
                Typeface = BaseTypeface,
            };
            ProzentPaint = new SKPaint()
            {
                IsAntialias = true,
                Color = NiederschlagProzentColor,
                StrokeCap = SKStrokeCap.Round,
                Typeface = BaseTypeface,
            };

            SnowflakePaint = new SKPaint()
            {
                IsAntialias = true,
                Color = SKColors.White,
                StrokeCap = SKStrokeCap.Round,
                IsStroke = true,
                Typeface = BaseTypeface,
            };
            DropPaint = new SKPaint()
            {
                IsAntialias = true,
                Color = SKColors.White,
                StrokeCap = SKStrokeCap.Round,
                Typeface = BaseTypeface,
            };
            DropBorderPaint = new SKPaint()
            {
                IsAntialias = true,
                Color = DropBorderColor,
                StrokeCap = SKStrokeCap.Round,
                IsStroke = true,
                Typeface = BaseTypeface,
            };

            BarPaintSmall = BarPaint.Clone();
            ProzentPaintSmall = ProzentPaint.Clone();

            // Turns on the base class's alternating column backgrounds for this chart.
            DrawAlternatingColumns = true;
        }
        SKPaint BarPaint { get; set; }
        SKPaint BarPaintSmall { get; set; }
        SKPaint ProzentPaint { get; set; }
        SKPaint ProzentPaintSmall { get; set; }
        SKPaint SnowflakePaint { get; set; }
        SKPaint DropPaint { get; set; }
        SKPaint DropBorderPaint { get; set; }
        float barWidth;

        public List<HourDto> CurrentData { get; private set; }
        public List<DayDto> CurrentDayData { get; private set; }

        public override void UpdateData()
        {
            base.UpdateData();
            if (DataMode == ChartDataMode.Hour)
            {
                // Hourly mode windows the hourly list with Skip and Take and reads risk and amount
                // as floats.
                PercentData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.PrecipitationRisk));
                BarData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.Precipitation));
            }
            else
            {
                // Day mode has no per-day risk field, so it groups the hours by calendar date and
                // takes each day's highest hourly risk; amounts come from the daily
                // PrecipitationSum.
                PercentData.UpdateDay(() =>
                Data.Hours.GroupBy(mu => mu.Timestamp.Date).Select(mu => (float)mu.Max(mx => mx.PrecipitationRisk)));

                BarData.UpdateDay(() => Data.Days.Select(mu => (float)mu.PrecipitationSum));

            }

            // These lists are used only to look up the weather type (for icon and unit) by column
            // index.
            CurrentData = Data.Hours.Skip(Skip).Take(Take).ToList();
            CurrentDayData = Data.Days.ToList();
            //fill with dummy data
            while (CurrentData.Count < 8)
                CurrentData.Add(new HourDto());
            // Padding both lists to 8 entries keeps indices 0–7 valid even when the feed returns
            // fewer rows; padded entries are default-constructed DTOs.
            while (CurrentDayData.Count < 8)
                CurrentDayData.Add(new DayDto());
            // The floor of 5 keeps small amounts from filling the full height. It is applied
            // before the 15% headroom, so the smallest scale is 5.75. For example, a maximum of 2
            // becomes 5 and then 5.75, and a maximum of 10 becomes 11.5.
            if (BarData.TargetMax < 5)
                BarData.TargetMax = 5;
            PercentData.TargetMax = PercentData.TargetMax * 1.15f;
            BarData.TargetMax = BarData.TargetMax * 1.15f;
            // Both scales start at zero so bar heights and the risk curve are measured from the
            // bottom of the band.
            PercentData.TargetMin = BarData.TargetMin = 0;
        }


        internal override void SizeChange(SKImageInfo info)
        {
            // The snowflake and drop outline are the only stroked paints, so only they need the
            // default stroke width.
            SnowflakePaint.StrokeWidth = StrokeWidthDefault;
            DropBorderPaint.StrokeWidth = StrokeWidthDefault;
            base.SizeChange(info);
        }

        public override void Animate()
        {
            base.Animate();
            PercentData.Animate(Animin);
            BarData.Animate(Animin);
        }
        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            // Clearing to transparent lets whatever lies behind the view show through, since this
            // chart paints no background of its own.
            canvas.Clear(SKColors.Transparent);

            base.Update(canvas, surface, info);

            var canvasSizeday = DayAnimUpdate(canvas, surface, info);

            // Splits the area into a 78% graph band (row 0), an 11% amount text band (row 1) and
            // an 11% percent text band (row 2).
            CS.ForEachRow(new List<float>() { 0.78f, 0.11f, 0.11f }, canvasSizeday, (ri, r) =>
            {

                if (ri == 0)
                {
                    //lines
                    DrawChart(PercentData, canvas, ProzentPaint, r, GraphCloseType.sheer);

                    // All bars are collected into one path and filled with a single DrawPath call.
                    using (SKPath path = new SKPath())
                    {
                        CS.ForEachColumn(r, (ci, di, col) =>
                        {
                            if (di != null)
                            {
                                col = CS.PaddRect(col, 0.22f, 0f);
                                // The bar height is col.Height scaled by value / TargetMax. For
                                // example, with a height of 200, a TargetMax of 5.75 and a value
                                // of 2.3, the bar is 80 tall and y = Bottom − 80. A value of 0
                                // gives y = Bottom.
                                float y = col.Bottom - (col.Height / BarData.TargetMax) * BarData.CurrentVals[di.Value];

                                path.AddRect(new SKRect(col.Left, y, col.Right, col.Bottom), SKPathDirection.Clockwise);
                                // A rounded rect of the same height, shifted up by 7% of the width
                                // with a corner radius of 10% of the width, is added in the same
                                // direction as the plain rect. Under the default winding fill the
                                // two merge, giving the bar a rounded cap that pokes 7% above y.
                                path.AddRoundRect(new SKRect(col.Left, y - col.Width * 0.07f, col.Right, col.Bottom - col.Width * 0.07f), col.Width * 0.10f, col.Width * 0.10f, SKPathDirection.Clockwise);
                            }
                        });
                        canvas.DrawPath(path, BarPaint);

                    }
                    CS.ForEachColumn(r, (ci, di, col) =>
                    {

                        if (di != null)
                        {
                            // Two paddings shrink the column to a small box for the icon.
                            col = CS.PaddRect(col, 0, 0.85f, 0, 0);
                            col = CS.PaddRect(col, 0.1f, 0.26f);
                            //icons
                            if (BarData.CurrentVals[di.Value] > 0)
                            {
                                // Snow is chosen from WetterType in hourly mode and WeatherType in
                                // day mode. Only snow showers and snowfall count; every other type gets
                                // the drop.
                                if ((DataMode == ChartDataMode.Day &&
                                    (CurrentDayData[di.Value].WeatherType == WetterType.BewoelktMitSchneeschauern ||
                                    CurrentDayData[di.Value].WeatherType == WetterType.DichtBewoelktMitSchneefall)) ||
                                    (DataMode == ChartDataMode.Hour &&
                                    (CurrentData[di.Value].WetterType == WetterType.BewoelktMitSchneeschauern ||
                                    CurrentData[di.Value].WetterType == WetterType.DichtBewoelktMitSchneefall)))
                                {
                                    // The snowflake is drawn as white strokes only.
                                    DrawSvgPaths(canvas, new List<string> { "m5.263 11.5v-11", "m6.88 1.471-1.618 1.294-1.618-1.294", "m3.645 10.529 1.618-1.294 1.618 1.294", "m0.5 8.75 9.526-5.5", "m9.992 5.136-1.93-0.754 0.159-1.028 0.156-1.024", "m0.532 6.864 1.93 0.754-0.312 2.048", "m10.026 8.75-9.526-5.5", "m2.15 2.334 0.156 1.02 0.156 1.024-0.963 0.376-0.965 0.377", "m8.377 9.666-0.312-2.048 1.93-0.754" }, new SKRect(col.Left, col.Top, col.Right, col.Bottom), SnowflakePaint);
                                }
                                else
                                {
                                    // The drop gets a little extra padding. Its outline is stroked
                                    // first and the white fill is drawn over it with the same
                                    // path, so the fill covers the inner half of the stroke.
                                    col = CS.PaddRect(col, 0, 0f, 0.05f, 0f);
                                    DrawSvgPaths(canvas, new List<string> { "m10.623 10.705a4.812 4.812 0 0 1-9.623 0c0-2.609 2.278-5.973 4.812-9.705 2.273 3.732 4.811 7.095 4.811 9.705z" }, new SKRect(col.Left, col.Top, col.Right, col.Bottom), DropBorderPaint);
                                    DrawSvgPaths(canvas, new List<string> { "m10.623 10.705a4.812 4.812 0 0 1-9.623 0c0-2.609 2.278-5.973 4.812-9.705 2.273 3.732 4.811 7.095 4.811 9.705z" }, new SKRect(col.Left, col.Top, col.Right, col.Bottom), DropPaint);
                                }
                            }
                        }

                    });
                }
                else
                {
                    //text 
                    CS.ForEachColumn(r, (ci, di, col) =>
                    {

                        if (di != null)
                        {
                            // Row 1 prints the final amount (TargetVals, not the animated value),
                            // choosing the snow or rain unit by the same weather-type rule as the
                            // icon.
                            if (ri == 1)
                            {
                                col = CS.PaddRect(col, 0.3f, 0.4f, 0.3f, 0f);
                                string u = "";
                                if (DataMode == ChartDataMode.Hour)
                                    u = CurrentData[di.Value].WetterType == WetterType.BewoelktMitSchneeschauern ||
                                        CurrentData[di.Value].WetterType == WetterType.DichtBewoelktMitSchneefall
                                    ? PrecipitationType.Schnee.GetUnit()
                                    : PrecipitationType.Regen.GetUnit();
                                else
                                    u = CurrentDayData[di.Value].WeatherType == WetterType.BewoelktMitSchneeschauern ||
                                        CurrentDayData[di.Value].WeatherType == WetterType.DichtBewoelktMitSchneefall
                                    ? PrecipitationType.Schnee.GetUnit()
                                    : PrecipitationType.Regen.GetUnit();
                                DrawText(canvas, col, BarData.TargetVals[di.Value].ToString(), BarPaint, ref TextMin, u, BarPaintSmall);
                            }
                            else if (ri == 2)
                            {
                                // Row 2 prints the risk with a "%" suffix; in day mode this is the
                                // daily maximum computed in UpdateData.
                                DrawText(canvas, col, PercentData.TargetVals[di.Value].ToString(), ProzentPaint, ref TextMin, "%", ProzentPaintSmall, false, 1.2f);
                            }
                        }
                    });

                }

            });

            //back  forward button
            DrawBackForward(canvas, canvasSizeday, canvasSizeday.Width, "buttonweiter_d");
        }
    }
}
