/*
 * Draws a header strip over the chart's columns: each column's upper 60 % shows a weather icon and
 * its lower 40 % a time or day label. UpdateData takes a Skip/Take slice of the hourly data plus
 * all daily data and pads both to at least eight entries, which Update relies on when it indexes
 * them by data index and reads CurrentData[1]. Update clears the canvas, lets the base class draw,
 * then fills the rectangle returned by DayAnimUpdate column by column and row by row.
 */
using BrameLor.Sync.Api;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using WetterApp.Draw;

namespace WetterApp.Charts
{
    public class HeadChart : ChartBase
    {
        SKColor BackgroundColor = SKColor.Parse("#293D4F");
        SKColor ColumnColor = SKColor.Parse("#939da6");
        SKColor NiederschlagBarColor = SKColor.Parse("#FFFFFF");
        SKColor NiederschlagProzentColor = SKColor.Parse("#33293D4F");

        SKPaint BorderPaint { get; set; }

        SKPaint BarPaint { get; set; }
        SKPaint BarPaintSmall { get; set; }

        SKPaint ProzentPaint { get; set; }
        SKPaint ProzentPaintSmall { get; set; }

        public override void InitPaint()
        {
            base.InitPaint();

            BorderPaint = new SKPaint() { Style = SKPaintStyle.Stroke, Color = ColumnColor, IsStroke = true, StrokeCap = SKStrokeCap.Square, Typeface = BaseTypeface };

            BarPaint = new SKPaint() { IsAntialias = true, Color = BackgroundColor, StrokeCap = SKStrokeCap.Round, Typeface = BaseTypeface };
            ProzentPaint = new SKPaint() { IsAntialias = true, Color = NiederschlagProzentColor, StrokeCap = SKStrokeCap.Round, Typeface = BaseTypeface };

            BarPaintSmall = BarPaint.Clone();
            ProzentPaintSmall = ProzentPaint.Clone();

            DrawAlternatingColumns = false;
        }

        public List<HourDto> CurrentData { get; private set; }
        public List<DayDto> CurrentDayData { get; private set; }

        DayDto CurrentDay { get; set; }

        public override void UpdateData()
        {
            base.UpdateData();

            CurrentData = Data.Hours.Skip(Skip).Take(Take).ToList();
            CurrentDayData = Data.Days.ToList();

            // Padding with empty DTOs keeps indexes up to 7 valid even when fewer hours or days
            // are available.
            while (CurrentData.Count < 8)
                CurrentData.Add(new HourDto());
            while (CurrentDayData.Count < 8)
                CurrentDayData.Add(new DayDto());

            // Picks the day whose date matches the second hour entry, used for sunrise and sunset
            // below; it is null when no day matches.
            CurrentDay = Data.Days.FirstOrDefault(mu => mu.Timestamp.Date == CurrentData[1].Timestamp.Date);
        }

        float step = 0.1f;

        internal override void SizeChange(SKImageInfo info)
        {
            base.SizeChange(info);
        }

        public override void Animate()
        {
            base.Animate();
        }

        public bool HideWeatherIcons { get; set; } = false;

        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            canvas.Clear();

            base.Update(canvas, surface, info);

            var dayRec = DayAnimUpdate(canvas, surface, info);

            CS.ForEachColumn(dayRec, (ci, di, col) =>
            {
                CS.ForEachRow(new List<float> { 0.6f, 0.4f }, col, (ri, row) =>
                {
                    SKRect visRec = row;
                    visRec = CS.PaddRect(row, 0, 0, 0, 0.1f);

                    // DrawText gets a copy of TextMin by reference, so any value it writes stays
                    // within this row and leaves TextMin unchanged.
                    float textMinLoc = TextMin;
                    // Columns other than index 0 that carry no data index get a 0:00 label in
                    // their lower row.
                    if (ci != 0 && ri == 1 && di == null)
                    {
                        DrawText(canvas, visRec, "0:00", BarPaint, ref textMinLoc);
                    }
                    if (di != null && ri == 0)
                    {
                        if (HideWeatherIcons == false)
                        {
                            int wettertype = (int)CurrentData[di.Value].WetterType;
                            if (DataMode == ChartDataMode.Day)
                                wettertype = (int)CurrentDayData[di.Value].WeatherType;
                            // A weather type of 0 ends only this row's callback, leaving the
                            // column without an icon.
                            if (wettertype == 0)
                            {
                                return;
                            }

                            SKBitmap img;
                            // Day mode always uses the day image; hourly data uses it only when
                            // the hour lies within CurrentDay's sunrise to sunset, inclusive, and
                            // the night image otherwise, including when CurrentDay is null.
                            if (DataMode == ChartDataMode.Day || (CurrentDay != null && CurrentDay.Sunrise <= CurrentData[di.Value].Timestamp && CurrentDay.Sunset >= CurrentData[di.Value].Timestamp))
                            {
                                img = ResourceLoader.Current.GetWeatherImage($"semrw_{wettertype}.png", ResourceLoader.WeatherImageLoadMode.day, ResourceLoader.WeatherImageLoadSize.large);
                            }
                            else
                            {
                                img = ResourceLoader.Current.GetWeatherImage($"semrw_{wettertype}.png", ResourceLoader.WeatherImageLoadMode.night, ResourceLoader.WeatherImageLoadSize.large);
                            }

                            // Fits the image into the unpadded row by the smaller of the two scale
                            // ratios, then centres it: a 50 by 100 row with a 100 by 100 image
                            // gives ratios 0.5 and 1, so the icon becomes 50 by 50.
                            float rel1 = row.Width / img.Width;
                            float rel2 = row.Height / img.Height;
                            SKRect newRec;
                            if (rel1 < rel2)
                            {
                                newRec = new SKRect(row.Left, row.Top, row.Right, row.Top + img.Height * rel1);
                            }
                            else
                            {
                                newRec = new SKRect(row.Left, row.Top, row.Left + img.Width * rel2, row.Bottom);
                            }
                            newRec = CS.CenterRect(newRec, row);
                            canvas.DrawBitmap(img, newRec);
                        }
                    }
                    else if (di != null && ri == 1)
                    {
                        string text = "";

                        var dto = CurrentData[di.Value].Timestamp;
                        text = dto.ToString("H:mm");

                        if (DataMode == ChartDataMode.Day)
                        {
                            dto = CurrentDayData[di.Value].Timestamp;

                            // Diff.Days is the whole-day part of the span from today's midnight,
                            // so a timestamp tomorrow at 12:00 gives 1.5 days, Days 1, and the
                            // label morgen.
                            var Diff = dto.Subtract(AppToolsV3.StaticValues.DateTimeNow.Date);

                            if (Diff.Days == 0)
                                text = "heute";
                            else if (Diff.Days == 1)
                                text = "morgen";
                            else if (Diff.Days == -1)
                                text = "gestern";
                            else
                            {
                                var dtfi = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
                                dto = CurrentDayData[di.Value].Timestamp;
                                text = dtfi.GetAbbreviatedDayName(dto.DayOfWeek);
                            }
                        }

                        // Only labelled data rows get a separator along their right edge.
                        canvas.DrawLine(row.Right, row.Top, row.Right, row.Bottom, BorderPaint);

                        DrawText(canvas, visRec, text, BarPaint, ref textMinLoc);
                    }
                });
            });
        }
    }
}
