/*
 * Draws a table-style overview in which each column is a time slot and each row shows
 * precipitation, temperature, wind, humidity or air pressure as text. Each row type can be
 * switched off with its Draw flag. UpdateData takes a snapshot of the hourly window, the day list
 * and a per-day maximum risk, each padded to 8 entries. On every Update, UpdateDrawnItem rebuilds
 * the row order and the normalized row heights from the flags. The columns are then walked, and
 * each row type is drawn from the hourly or daily snapshot depending on DataMode. Values are
 * printed directly from the DTOs, with no DataLens scaling or animation.
 */
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Extensions;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WetterApp.Charts
{
    public class OverviewChart : ChartBase
    {
        private SKColor BackgroundColor = SKColor.Parse("#293D4F");
        private SKColor BackgroundColorWoche = SKColor.Parse("#365069");
        private SKColor ColumnColor = SKColor.Parse("#5A8A9B");
        private SKColor NiederschlagBarColor = SKColor.Parse("#FFFFFF");
        private SKColor NiederschlagProzentColor = SKColor.Parse("#33293D4F");
        /// <summary>
        /// The Draw flags are read on every frame by UpdateDrawnItem, so changing one takes effect
        /// at the next redraw.
        /// </summary>
        public bool DrawNiederschlag { get; set; } = true;
        public bool DrawTemp { get; set; } = true;
        public bool DrawWind { get; set; } = true;
        public bool DrawFeucht { get; set; } = true;
        public bool DrawDruck { get; set; } = true;

        /// <summary>
        /// Maps each visible row index to its row key. The keys are always dense, running from 0 to
        /// the number of enabled rows minus one, in the fixed order precipitation, temperature,
        /// wind, humidity, pressure.
        /// </summary>
        public Dictionary<int, string> ElementOrder { get; set; } = new Dictionary<int, string>();
        /// <summary>
        /// Sum of the raw row shares before normalization. It stays 1 until UpdateDrawnItem first
        /// runs, and becomes 0 if every Draw flag is off.
        /// </summary>
        public float Total { get; set; } = 1;
        /// <summary>
        /// Row height fractions that run parallel to ElementOrder and add up to 1 after
        /// normalization.
        /// </summary>
        List<float> Spacing { get; set; } = new List<float>();
        float step = 0.1f;
        public OverviewChart()
        {

        }

        public override void InitPaint()
        {
            base.InitPaint();

            BorderPaint = new SKPaint()
            {
                Style = SKPaintStyle.Stroke,
                Color = ColumnColor,
                IsStroke = true,
                StrokeCap = SKStrokeCap.Square,
                Typeface = BaseTypeface,
            };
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


            BarPaintSmall = BarPaint.Clone();
            ProzentPaintSmall = ProzentPaint.Clone();


            DrawAlternatingColumns = false;
        }
        SKPaint BorderPaint { get; set; }
        SKPaint BarPaint { get; set; }
        SKPaint BarPaintSmall { get; set; }
        SKPaint ProzentPaint { get; set; }
        SKPaint ProzentPaintSmall { get; set; }




        float barWidth;
        float barSpace;



        public List<HourDto> CurrentData { get; private set; }
        public List<DayDto> CurrentDayData { get; private set; }
        public List<float> NPercent { get; private set; }

        float FontSize;
        float FontSizeUnit;
        float FontSpaceY;
        public override void UpdateData()
        {
            base.UpdateData();
            CurrentData = Data.Hours.Skip(Skip).Take(Take).ToList();
            CurrentDayData = Data.Days.ToList();

            // Daily risk is the highest hourly PrecipitationRisk per calendar date of Timestamp;
            // in day mode it takes the place of a per-day risk field.
            NPercent = Data.Hours.GroupBy(mu => mu.Timestamp.Date).Select(mu => (float)mu.Max(mx => mx.PrecipitationRisk)).ToList();

            //fill with dummy data
            while (CurrentData.Count < 8)
                CurrentData.Add(new HourDto());
            while (CurrentDayData.Count < 8)
                CurrentDayData.Add(new DayDto());
            // Padding with zeros keeps NPercent indexable by the same column indices as the padded
            // day list.
            while (NPercent.Count < 8)
                NPercent.Add(0);

        }


        internal override void SizeChange(SKImageInfo info)
        {
            base.SizeChange(info);
        }

        public void UpdateDrawnItem()
        {
            // The base shares are indexed by row type, not by visible position. In hour mode,
            // precipitation (two sub-rows) and pressure get 0.25 and the rest get 1/6. In day
            // mode, precipitation and temperature get 0.25 because both split into two sub-rows.
            List<float> baseSpacing = new List<float> { 0.25f, 0.16666f, 0.16666f, 0.16666f, 0.25f };
            if (DataMode == ChartDataMode.Day)
                baseSpacing = new List<float> { 0.25f, 0.25f, 0.16666f, 0.16666f, 0.16666f };
            // Both collections are cleared first because this runs every frame; adding existing
            // keys to the dictionary again would throw.
            ElementOrder.Clear();
            Spacing.Clear();
            int index = 0;
            if (DrawNiederschlag)
            {
                ElementOrder.Add(index++, "niederschlag");
                Spacing.Add(baseSpacing[0]);
            }

            if (DrawTemp)
            {
                ElementOrder.Add(index++, "temp");
                Spacing.Add(baseSpacing[1]);
            }
            if (DrawWind)
            {
                ElementOrder.Add(index++, "wind");
                Spacing.Add(baseSpacing[2]);
            }
            if (DrawFeucht)
            {
                ElementOrder.Add(index++, "feucht");
                Spacing.Add(baseSpacing[3]);
            }
            if (DrawDruck)
            {
                ElementOrder.Add(index++, "druck");
                Spacing.Add(baseSpacing[4]);
            }
            // Dividing by the total rescales the enabled rows to fill the column. For example, in
            // day mode with only precipitation and temperature enabled, 0.25 / 0.5 gives 0.5 each.
            // With all five enabled in hour mode, the total is about 1, so the shares stay nearly
            // unchanged.
            Total = Spacing.Sum();
            for (int i = 0; i < Spacing.Count; i++)
            {
                Spacing[i] = Spacing[i] / Total;
            }
        }

        public override void Animate()
        {
            base.Animate();

        }
        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            // The background colour depends on the mode, so hourly and daily views look different.
            if (DataMode == ChartDataMode.Hour)
                canvas.Clear(BackgroundColor);
            else
                canvas.Clear(BackgroundColorWoche);

            base.Update(canvas, surface, info);

            var canvasSize = DayAnimUpdate(canvas, surface, info);

            // Row layout is rebuilt before drawing so the Draw flags and DataMode are applied on
            // this frame.
            UpdateDrawnItem();

            #region columns
            CS.ForEachColumn(canvasSize, (ci, di, col) =>
            {

                // The right-hand divider is drawn before the null check, so every column gets one,
                // even a column that has no data index.
                canvas.DrawLine(col.Right, col.Top, col.Right, col.Bottom, BorderPaint);
                col = CS.PaddRect(col, 0.3f, 0);
                if (di != null)
                    CS.ForEachRow(Spacing, col, (r, row) =>
                    {
                        // A divider is drawn under every row except the last, so none appears at
                        // the bottom edge.
                        if (r < ElementOrder.Count - 1)
                            canvas.DrawLine(row.Left, row.Bottom, row.Right, row.Bottom, BorderPaint);
                        if (!ElementOrder.ContainsKey(r))
                            return;
                        string rowType = ElementOrder[r];
                        if (rowType == "niederschlag")
                        {
                            // Precipitation is split into a 10% margin, a 39% amount line, a 2%
                            // gap, a 39% risk line and a 10% margin; only sub-rows 1 and 3 hold
                            // text.
                            CS.ForEachRow(new List<float> { 0.1f, 0.39f, 0.02f, 0.39f, 0.1f }, row, (ri, rowX) =>
                            {
                                string u = "";
                                // Snow types switch the amount unit to the snow unit;
                                // anything else uses the rain unit.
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


                                if (DataMode == ChartDataMode.Hour)
                                {
                                    if (ri == 1)
                                    {
                                        // Hourly mode shows the raw hourly amount and risk of the
                                        // slot.
                                        DrawText(canvas, rowX, CurrentData[di.Value].Precipitation.ToString(), BarPaint, ref TextMin, u, BarPaintSmall);
                                    }
                                    else if (ri == 3)
                                    {
                                        DrawText(canvas, rowX, CurrentData[di.Value].PrecipitationRisk.ToString(), BarPaint, ref TextMin, "%", BarPaintSmall, false, 1.2f);
                                    }
                                }
                                else
                                {
                                    if (ri == 1)
                                    {
                                        // Day mode shows the day's PrecipitationSum and the
                                        // grouped maximum risk from NPercent.
                                        DrawText(canvas, rowX, CurrentDayData[di.Value].PrecipitationSum.ToString(), BarPaint, ref TextMin, u, BarPaintSmall);
                                    }
                                    else if (ri == 3)
                                    {
                                        DrawText(canvas, rowX, NPercent[di.Value].ToString(), BarPaint, ref TextMin, "%", BarPaintSmall, false, 1.2f);
                                    }
                                }
                            });
                        }
                        else if (rowType == "temp")
                        {
                            if (DataMode == ChartDataMode.Hour)
                            {
                                // Hourly temperature is a single line. Day mode reuses the
                                // precipitation split to show the maximum above the minimum.
                                DrawText(canvas, row, CurrentData[di.Value].AirTemperature.ToString() + "°", BarPaint, ref TextMin);
                            }
                            else
                            {
                                CS.ForEachRow(new List<float> { 0.1f, 0.39f, 0.02f, 0.39f, 0.10f }, row, (ri, rowX) =>
                                {
                                    if (ri == 1)
                                    {
                                        DrawText(canvas, rowX, CurrentDayData[di.Value].TemperatureMax.ToString() + "°", BarPaint, ref TextMin);
                                    }
                                    else if (ri == 3)
                                    {
                                        DrawText(canvas, rowX, CurrentDayData[di.Value].TemperatureMin.ToString() + "°", BarPaint, ref TextMin);
                                    }
                                });

                            }

                        }
                        else if (rowType == "wind")
                        {
                            if (DataMode == ChartDataMode.Hour)
                            {
                                // Wind and pressure pass true as an extra DrawText argument that
                                // the humidity and percent calls leave at false.
                                DrawText(canvas, row, CurrentData[di.Value].Windspeed.ToString(), BarPaint, ref TextMin, "km/h", BarPaintSmall, true);
                            }
                            else
                            {
                                DrawText(canvas, row, CurrentDayData[di.Value].AverageWindspeed.ToString(), BarPaint, ref TextMin, "km/h", BarPaintSmall, true);
                            }
                        }
                        else if (rowType == "feucht")
                        {
                            if (DataMode == ChartDataMode.Hour)
                            {
                                // Humidity uses the same "%" formatting arguments, including the
                                // 1.2 factor, as the risk percentages.
                                DrawText(canvas, row, CurrentData[di.Value].RelativeHumidity.ToString(), BarPaint, ref TextMin, "%", BarPaintSmall, false, 1.2f);
                            }
                            else
                            {
                                DrawText(canvas, row, CurrentDayData[di.Value].AverageRelativeHumidity.ToString(), BarPaint, ref TextMin, "%", BarPaintSmall, false, 1.2f);
                            }
                        }
                        else if (rowType == "druck")
                        {
                            if (DataMode == ChartDataMode.Hour)
                            {
                                DrawText(canvas, row, CurrentData[di.Value].AirPressure.ToString(), BarPaint, ref TextMin, "hPa", BarPaintSmall, true);
                            }
                            else
                            {
                                DrawText(canvas, row, CurrentDayData[di.Value].AverageAirPressure.ToString(), BarPaint, ref TextMin, "hPa", BarPaintSmall, true);
                            }
                        }
                    });
            });
            #endregion 

            //back  forward button

            SKRect back = CS.PaddRect(canvasSize, 0, 0, 0, 0.2f);

            // Uses the "buttonweiter" image key, unlike the "_d" key of the precipitation chart.
            DrawBackForward(canvas, back, canvasSize.Width, "buttonweiter");

        }

    }
}
