/*
 * Draws the header strip of the weather overview: an upper row with one weather icon per column
 * and a lower row with a time or day label. UpdateData takes the visible slice of hourly data and
 * all daily data, pads both lists to at least eight entries, and looks up the day record that
 * matches the second hour. Update splits the area into rows by the Spacings shares and walks every
 * column and row, picking the hour or day source by DataMode. InitPaint has to run before Update,
 * because Update draws with the paints it builds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SkiaSharp;

namespace WetterApp.Charts
{
    public class OverviewHeadChart : ChartBase
    {
        private float barWidth;
        private float barSpace;
        private float FontSize;
        /// <summary>
        /// Height shares handed to ForEachRow: row 0 holds the icons and row 1 holds the labels.
        /// GetWhiteHeadHeight also reads the first share, so both must change together.
        /// </summary>
        public List<float> Spacings { get; set; } = new List<float> { 0.3f, 0.7f };

        private SKColor BackgroundColor = SKColor.Parse("#293D4F");
        private SKColor ColumnColor = SKColor.Parse("#939da6");
        private SKColor ColumnColor2 = SKColor.Parse("#5A8A9B");
        private SKColor BackgroundColorWoche = SKColor.Parse("#365069");

        private SKPaint BorderPaint { get; set; }
        private SKPaint Border2Paint { get; set; }
        private SKPaint BackgroundPaint { get; set; }
        private SKPaint BackgroundPaintWoche { get; set; }

        private float FontSizeUnit;
        private float FontSpaceY;

        float step = 0.1f;
        public override void InitPaint()
        {
            base.InitPaint();

            // Stroke paint for the separator drawn at the right edge of each data column in the
            // label row; Border2Paint does the same for every label-row cell.
            BorderPaint = new SKPaint() {  };
            BorderPaint.Style = SKPaintStyle.Stroke;
            BorderPaint.Color = ColumnColor;

            BorderPaint.IsStroke = true;
            BorderPaint.StrokeCap = SKStrokeCap.Square;
            BorderPaint.Typeface = BaseTypeface;

            Border2Paint = new SKPaint() {  };
            Border2Paint.Style = SKPaintStyle.Stroke;
            Border2Paint.Color = ColumnColor2;

            Border2Paint.IsStroke = true;
            Border2Paint.StrokeCap = SKStrokeCap.Square;
            Border2Paint.Typeface = BaseTypeface;

            // Fills the label row in hour mode; BackgroundPaintWoche is used in every other mode.
            BackgroundPaint = new SKPaint()
            {
                IsAntialias = true,
                Color = BackgroundColor,
                StrokeCap = SKStrokeCap.Round,
                Typeface = BaseTypeface
            };

            BackgroundPaintWoche = new SKPaint()
            {
                IsAntialias = true,
                Color = BackgroundColorWoche,
                StrokeCap = SKStrokeCap.Round,
                Typeface = BaseTypeface
            };

            // Alternating column shading is switched off here, while TemperaturChart switches it
            // on.
            DrawAlternatingColumns = false;
        }

        public List<BrameLor.Sync.Api.HourDto> CurrentData { get; private set; }
        public List<BrameLor.Sync.Api.DayDto> CurrentDayData { get; private set; }

        public override void UpdateData()
        {
            base.UpdateData();
            // Keeps Take hours, starting after the first Skip.
            CurrentData = Data.Hours.Skip(Skip).Take(Take).ToList();
            CurrentDayData = Data.Days.ToList();

            // Padding with empty records means the CurrentData[1] lookup below and column indexes
            // 0 to 7 always find an entry; with 5 hours, three blank HourDto objects are appended.
            while (CurrentData.Count < 8)
                CurrentData.Add(new BrameLor.Sync.Api.HourDto() { });

            while (CurrentDayData.Count < 8)
                CurrentDayData.Add(new BrameLor.Sync.Api.DayDto() { });

            // Matches on the date of the second hour. The result is null when no day has that
            // date, and then every hour falls to the night icon set below.
            CurrentDay = Data.Days.FirstOrDefault(mu => mu.Timestamp.Date == CurrentData[1].Timestamp.Date);
        }
        public double GetWhiteHeadHeight(double height)
        {
            // With a height of 200 and the default first share of 0.3, this gives 60.
            return height * Spacings[0];
        }

        BrameLor.Sync.Api.DayDto CurrentDay { get; set; }

        internal override void SizeChange(SKImageInfo info)
        {
            base.SizeChange(info);
        }

        public override void Animate()
        {
            base.Animate();
        }
        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            // Clears to white before the base class draws, so nothing from the previous frame is
            // left behind.
            canvas.Clear(SKColors.White);
            base.Update(canvas, surface, info);

            var rect = DayAnimUpdate(canvas, surface, info);

            var size = CS;

            // First pass: fills only the label row across the whole area, with a paint that
            // depends on the mode.
            size.ForEachRow(Spacings, rect, (r, row) =>
            {
                if (r == 1)
                    if (DataMode == ChartDataMode.Hour)
                        canvas.DrawRect(row, BackgroundPaint);
                    else
                        canvas.DrawRect(row, BackgroundPaintWoche);

            });

            {
                // di is the data index of the column and is null for columns without data. Such
                // columns, except column 0, get a "0:00" placeholder in the label row.
                size.ForEachColumn(rect, (c, di, col) =>
                {



                    size.ForEachRow(Spacings, col, (r, row) =>
                    {
                        SKRect reff = row;
                        // Label text sits in the row with its bottom 40% kept empty.
                        reff = size.PaddRect(row, bottom: 0.4f);
                        var textsize = TextMin;

                        if (c != 0)
                        {
                            if (r == 1 && !di.HasValue)
                            {
                                DrawText(canvas, reff, "0:00", BackgroundPaint, ref textsize);
                            }
                        }
                        if (r == 1)
                            canvas.DrawLine(row.Right, row.Top, row.Right, row.Bottom, Border2Paint);


                        if (di.HasValue)
                        {
                            if (r == 0)
                            {
                                // The weather type number becomes part of the image file name; in
                                // day mode the day record's type replaces the hourly one.
                                var imgId = (int)CurrentData[di.Value].WetterType;

                                if (DataMode == ChartDataMode.Day)
                                    imgId = (int)CurrentDayData[di.Value].WeatherType;

                                // A type of 0 draws no icon.
                                if (imgId != 0)
                                {
                                    SKBitmap img = null;

                                    // Uses the day image in day mode, or when the hour's timestamp
                                    // lies between sunrise and sunset of CurrentDay, both ends
                                    // included.
                                    if (DataMode == ChartDataMode.Day ||
                                            CurrentDay != null && CurrentDay.Sunrise <= CurrentData[di.Value].Timestamp
                                            && CurrentDay.Sunset >= CurrentData[di.Value].Timestamp)
                                        img = Draw.ResourceLoader.Current.GetWeatherImage("semrw_" + imgId + ".png", "day", "large");
                                    else
                                        img = Draw.ResourceLoader.Current.GetWeatherImage("semrw_" + imgId + ".png", "night", "large");

                                    // Fits the image into the padded cell and keeps its aspect
                                    // ratio.
                                    var rec = CS.PaddRect(row, 0, 0.11f);

                                    var ratW = rec.Width / img.Width;
                                    var ratH = rec.Height / img.Height;
                                    SKRect recSize;
                                    // The smaller scale factor wins. For a 100x50 cell and a 64x64
                                    // image, ratW is 1.5625 and ratH is 0.78125, so the image
                                    // becomes 50x50 and is then centred in the cell.
                                    if (ratW < ratH)
                                        recSize = new SKRect(rec.Left, rec.Top, rec.Right, rec.Top + img.Height * ratW);
                                    else
                                        recSize = new SKRect(rec.Left, rec.Top, rec.Left + img.Width * ratH, rec.Bottom);

                                    recSize = size.CenterRect(recSize, rec);
                                    canvas.DrawBitmap(img, recSize);
                                }

                            }
                            else if (r == 1)
                            {
                                string txt;

                                var dt = CurrentData[di.Value].Timestamp;
                                // Hour mode shows the time without a leading zero on the hour, as
                                // in "7:00".
                                txt = dt.ToString("H:mm");
                                if (DataMode == ChartDataMode.Day)
                                {
                                    dt = CurrentDayData[di.Value].Timestamp;
                                    // Whole days between the day record and today's date; a record
                                    // timestamped tomorrow at 00:00 gives Days = 1, which shows
                                    // "morgen".
                                    var diff = dt.Subtract(AppToolsV3.StaticValues.DateTimeNow.Date);
                                    if (diff.Days == 0)
                                        txt = "heute";
                                    else if (diff.Days == 1)
                                        txt = "morgen";
                                    else if (diff.Days == -1)
                                        txt = "gestern";
                                    else
                                        txt = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(CurrentDayData[di.Value].Timestamp.DayOfWeek);
                                }

                                // Separator at the right edge of each data column in the label
                                // row.
                                canvas.DrawLine(row.Right, row.Top, row.Right, row.Bottom, BorderPaint);
                                DrawText(canvas, reff, txt, BackgroundPaint, ref textsize);
                            }

                        }
                    });
                });
            }
        }
    }
}
