/*
 * Draws a wind chart on a SkiaSharp canvas: wind speed and gust graphs with dots, and beneath them
 * per-column cells with a direction arrow and both values in km/h. UpdateData fills three DataLens
 * series from hourly or daily data, Animate steps the speed and gust series, and Update lays out
 * rows and columns through CS and draws into them. InitPaint must run before SizeChange and
 * Update, since those use the paints it creates. In overlay mode only the rotated row labels and
 * the threshold legend are drawn, not the graphs or values.
 */
namespace WetterApp.Charts
{
    using SkiaSharp;
    using System.Collections.Generic;
    using System.Linq;

    public class WindChart : ChartBase
    {
        SKColor WindColor = SKColor.Parse("#489015");
        SKColor BoenColor = SKColor.Parse("#65B32E");
        DataLens WindData { get; set; } = new DataLens();
        DataLens BoenData { get; set; } = new DataLens();
        DataLens WDData { get; set; } = new DataLens();

        private float FontSpaceY;

        private SKPaint WindPaint { get; set; }
        private SKPaint WindPaintUnit { get; set; }

        private SKPaint BoenPaint { get; set; }
        private SKPaint BoenPaintUnit { get; set; }

        private SKPaint DotPaint { get; set; }

        private SKPaint ArrowPaint { get; set; }

        private SKPaint DashPaint { get; set; }

        public override void InitPaint()
        {
            base.InitPaint();
            WindPaint = new SKPaint { IsAntialias = true, IsStroke = false, Color = WindColor, Typeface = BaseTypeface };
            // Cloned so the unit paint is a separate SKPaint object from the value paint.
            WindPaintUnit = WindPaint.Clone();

            BoenPaint = new SKPaint { IsAntialias = true, IsStroke = false, Color = BoenColor, Typeface = BaseTypeface };
            BoenPaintUnit = BoenPaint.Clone();

            DotPaint = new SKPaint { IsAntialias = true, Color = SKColors.White, Typeface = BaseTypeface };

            DashPaint = DefaultTextPaint.Clone();
            DashPaint.IsStroke = true;
            // Dashes are 8 on and 8 off, starting 20 units into the pattern.
            DashPaint.PathEffect = SKPathEffect.CreateDash([8, 8], 20);
            DashPaint.Typeface = BaseTypeface;

            ArrowPaint = DefaultTextPaint.Clone();
            ArrowPaint.IsStroke = true;
            ArrowPaint.StrokeCap = SKStrokeCap.Round;
            ArrowPaint.StrokeJoin = SKStrokeJoin.Round;
            ArrowPaint.Typeface = BaseTypeface;

            DrawAlternatingColumns = true;
        }

        public float FontSize { get; set; }
        public float FontSizeUnit { get; set; }

        /// <summary>
        /// Hour mode takes the Skip/Take window of hourly values. Day mode uses daily averages for
        /// speed and direction, while gusts come from the hourly data.
        /// </summary>
        public override void UpdateData()
        {
            base.UpdateData();

            // collect Data for Graphs
            if (DataMode == ChartDataMode.Hour)
            {
                WindData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.Windspeed));
                BoenData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.Windpeak));
                WDData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.WindDirection));
            }
            else
            {
                WindData.UpdateDay(() => Data.Days.Select(mu => (float)mu.AverageWindspeed));
                // Day gusts are the highest hourly peak within each calendar date, rounded, so one
                // day's maximum of 41.6 km/h becomes 42.
                BoenData.UpdateDay(() => Data.Hours.GroupBy(mu => mu.Timestamp.Date).Select(mu => (float)System.Math.Round(mu.Max(mx => mx.Windpeak))));
                WDData.UpdateDay(() => Data.Days.Select(mu => (float)mu.AverageWinddirection));
            }

            // Both graphs get the gust maximum and a floor of 0, so they share one vertical scale.
            // This has to run after the Update calls above.
            WindData.TargetMax = BoenData.TargetMax;
            BoenData.TargetMin = WindData.TargetMin = 0;
        }

        internal override void SizeChange(SKImageInfo info)
        {
            base.SizeChange(info);

            // Set after base.SizeChange, so these widths take whatever StrokeWidthDefault holds
            // once the base has run.
            BoenPaint.StrokeWidth = StrokeWidthDefault;

            ArrowPaint.StrokeWidth = StrokeWidthDefault;
        }

        public override void Animate()
        {
            base.Animate();

            // Only speed and gust are animated. The direction series is read straight from
            // WDData.TargetVals.
            WindData.Animate(Animin);
            BoenData.Animate(Animin);
        }

        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            // Clearing comes before the base drawing, so nothing from the previous frame stays
            // under it.
            canvas.Clear(SKColors.Transparent);

            base.Update(canvas, surface, info);

            // Create Root Cell and add for Animation
            var rcell = DayAnimUpdate(canvas, surface, info);

            // Row fractions of the root cell: row 1 holds the graphs and row 2 the value cells.
            // Day mode gives the graphs .55 and the cells .40.
            var height = new List<float> { .05f, .45f, .5f };
            if (DataMode == ChartDataMode.Day)
            {
                height = new List<float> { .05f, .55f, .40f };
            }

            // Stays true until the legend sub-row is drawn, so the overlay labels and legend
            // appear once rather than in every column.
            var first = true;

            // Sub-rows of each value column: arrow, wind, gust, legend. In Day mode the arrow row
            // shrinks to .0001, since arrows are only drawn outside Day mode.
            var space2 = new List<float> { .35f, .275f, .275f, .10f };
            if (DataMode == ChartDataMode.Day)
            {
                space2 = new List<float> { .0001f, .45f, .45f, .10f };
            }
            CS.ForEachRow(height, rcell, (ri, row) =>
            {
                if (ri == 1 && !IsOverlay)
                {
                    // Gusts are drawn first, so the wind graph and its dots sit on top.
                    DrawChart(BoenData, canvas, BoenPaint, row, GraphCloseType.sheer);
                    DrawDots(BoenData, canvas, BoenPaint, DotPaint, row, .8f);

                    DrawChart(WindData, canvas, WindPaint, row, GraphCloseType.sheer);
                    DrawDots(WindData, canvas, WindPaint, DotPaint, row, 1);
                }
                else if (ri == 2)
                {
                    CS.ForEachColumn(row, (c, di, col) =>
                    {
                        CS.ForEachRow(space2, col, (ri2, row) =>
                        {
                            if (di.HasValue && !IsOverlay)
                            {
                                var r = CS.PaddRect(row, 0, .2f);

                                if (ri2 == 0 && DataMode != ChartDataMode.Day)
                                {
                                    // An arrow is drawn only when the gust value is above 0.
                                    // Otherwise a short horizontal line takes its place.
                                    if (BoenData.TargetVals[di.Value] > 0)
                                    {
                                        var path = SKPath.ParseSvgPathData("m17.231 11.687-2.772-5.544 1.386-2.772 1.386-2.771-16.631 5.544 8.316 2.772z");

                                        // The scale makes the path one fifth of the row width. For
                                        // a row 100 wide and a path about 16.6 wide, scalex is
                                        // about 1.2.
                                        var scalex = (row.Width / 5) / path.Bounds.Width;
                                        // Rotation happens about the path's own centre, before
                                        // scaling, and adds 270 degrees to the direction value.
                                        path.Transform(SKMatrix.CreateRotationDegrees(WDData.TargetVals[di.Value] + 270, path.Bounds.MidX, path.Bounds.MidY));
                                        path.Transform(SKMatrix.CreateScale(scalex, scalex));

                                        canvas.Save();
                                        // Translating by the difference of centres places the
                                        // transformed path in the middle of the cell. Save/Restore
                                        // keeps the shift from reaching later drawing.
                                        canvas.Translate(row.MidX - path.Bounds.MidX, row.MidY - path.Bounds.MidY);
                                        canvas.DrawPath(path, ArrowPaint);
                                        canvas.Restore();


                                        var f2 = TextMin * .5f;
                                        // The compass label uses the bottom part of the cell,
                                        // below the arrow.
                                        var r2 = CS.PaddRect(row, 0, .8f, 0, 0);
                                        DrawText(canvas, r2, GetWindDirection(WDData.TargetVals[di.Value]).ToString(), DefaultTextPaint, ref f2, null, null, false);
                                    }
                                    else
                                    {
                                        var r2 = CS.PaddRect(row, .4f, 0f);
                                        canvas.DrawLine(r2.Left, r2.MidY, r2.Right, r2.MidY, ArrowPaint);
                                    }

                                }
                                else if (ri2 == 1)
                                {
                                    var f2 = TextMin * 1.2f;
                                    var value = WindData.TargetVals[di.Value];
                                    DrawText(canvas, r, value.ToString(), WindPaint, ref f2, "km/h", WindPaintUnit);
                                }
                                else if (ri2 == 2)
                                {
                                    var f2 = TextMin * 1.2f;
                                    var value = BoenData.TargetVals[di.Value];
                                    DrawText(canvas, r, value.ToString(), BoenPaint, ref f2, "km/h", BoenPaintUnit);
                                }
                            }
                            else if (IsOverlay)
                            {
                                var r = CS.PaddRect(row, 0, .2f);

                                if (ri2 == 1)
                                {
                                    if (first)
                                    {
                                        var r3 = CS.PaddRect(r, 0, 0, .6f, 0);
                                        var f3 = TextMin * .5f;
                                        canvas.Save();
                                        // The label is rotated -90 degrees about its own centre so
                                        // it reads vertically.
                                        canvas.RotateDegrees(-90, r3.MidX, r3.MidY);
                                        DrawText(canvas, r3, "Wind", DefaultTextPaint, ref f3, null, null, false);
                                        canvas.Restore();
                                    }
                                }
                                else if (ri2 == 2)
                                {
                                    if (first)
                                    {
                                        var r3 = CS.PaddRect(r, 0, 0, .6f, 0);
                                        var f3 = TextMin * .5f;
                                        canvas.Save();
                                        canvas.RotateDegrees(-90, r3.MidX, r3.MidY);
                                        DrawText(canvas, r3, "Böen", DefaultTextPaint, ref f3, null, null, false);
                                        canvas.Restore();
                                    }
                                }
                                else if (ri2 == 3)
                                {
                                    if (first)
                                    {
                                        // Cleared here, in the last sub-row, so the wind and gust
                                        // labels in the same column still see first as true when
                                        // rows are visited in order.
                                        first = false;
                                        var f3 = TextMin * .5f;
                                        var r3 = CS.PaddRect(r, 3f, .4f, 0, 0);
                                        r3 = new SKRect(r.MidX, r.Top, r.Right, r.Top + r.Height);

                                        DrawSimpleText(canvas, r3, "— — —  Grenzwert Pflanzenschutzausbringung 18,5 km/h", DefaultTextPaint, ref f3);
                                    }
                                }
                            }
                        });
                    });
                }
            });

            // Runs as a second pass after all graphs are drawn, so the dashed 18.5 km/h line lies
            // above them.
            if (!IsOverlay)
            {
                CS.ForEachRow(height, rcell, (ri, row) =>
                {
                    if (ri == 1)
                    {
                        DrawIndicator(WindData, 18.5f, canvas, DashPaint, row);
                    }
                });

                DrawBackForward(canvas, rcell, rcell.Width, "buttonweiter_d");
            }
        }

        /// <summary>
        /// Sectors are 45 degrees wide and centred on each direction. Checks run in order, so a
        /// shared boundary goes to the earlier sector: 22.5 gives N and 67.5 gives NO, while 45
        /// gives NO. Anything outside 0 to 360, or NaN, reaches the final return and gives N.
        /// </summary>
        public static WindDirection GetWindDirection(double d)
        {
            if ((d >= 0 && d <= 22.5) || (d >= 337.5 && d <= 360)) return WindDirection.N;
            if (d >= 22.5 && d <= 67.5) return WindDirection.NO;
            if (d >= 67.5 && d <= 112.5) return WindDirection.O;
            if (d >= 112.5 && d <= 157.5) return WindDirection.SO;
            if (d >= 157.5 && d <= 202.5) return WindDirection.S;
            if (d >= 202.5 && d <= 247.5) return WindDirection.SW;
            if (d >= 247.5 && d <= 292.5) return WindDirection.W;
            if (d >= 292.5 && d <= 337.5) return WindDirection.NW;
            return WindDirection.N;
        }
    }
}
