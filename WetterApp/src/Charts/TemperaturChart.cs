/*
 * Draws temperature curves with dots whose colour switches from hot to cold at zero degrees, and
 * puts the values as numbers under each column. UpdateData fills two DataLens objects: in hour
 * mode TempData holds air temperatures for the visible hours; otherwise TempData holds daily
 * maxima and TempMinData daily minima, with their bounds crossed over so both curves share one
 * scale. Update splits the area into four rows: row 1 carries the curves and a zero line, and row
 * 3 carries the numbers. updateShader works out celszero, the zero position as a fraction of the
 * row height, and Update reads that value right after calling it. In overlay mode only the zero
 * label is drawn.
 */
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WetterApp.Charts
{
    public class TemperaturChart : ChartBase
    {
        private SKPaint PaintHot { get; set; }
        private SKPaint PaintCold { get; set; }
        private SKPaint PaintHotDot { get; set; }
        private SKPaint PaintColdDot { get; set; }

        private SKPaint ChartPaint { get; set; }
        private SKPaint ChartPaintDot { get; set; }
        private SKPaint DotPaint { get; set; }

        private float FontSpaceY;
        SKColor HotColor = SKColor.Parse("#F50000");
        SKColor ColdColor = SKColor.Parse("#73C4E2");

        /// <summary>
        /// Hourly temperatures in hour mode, daily maxima otherwise; TempMinData is loaded in every
        /// mode but drawn only in day mode.
        /// </summary>
        public DataLens TempData { get; set; } = new DataLens();
        public DataLens TempMinData { get; set; } = new DataLens();


        float step = 0.1f;
        public override void InitPaint()
        {
            base.InitPaint();
            ChartPaint = new SKPaint() { IsAntialias = true, IsStroke = true, Typeface = BaseTypeface };
            ChartPaintDot = new SKPaint() { IsAntialias = true, Typeface = BaseTypeface };
            DotPaint = new SKPaint() { IsAntialias = true, Color = SKColors.White, Typeface = BaseTypeface };

            PaintHot = new SKPaint() { IsAntialias = true, IsStroke = true, Color = HotColor, Typeface = BaseTypeface };
            PaintCold = new SKPaint() { IsAntialias = true, IsStroke = true, Color = ColdColor, Typeface = BaseTypeface };
            PaintHotDot = new SKPaint() { IsAntialias = true, IsStroke = false, Color = HotColor, Typeface = BaseTypeface };
            PaintColdDot = new SKPaint() { IsAntialias = true, IsStroke = false, Color = ColdColor, Typeface = BaseTypeface };
            DrawAlternatingColumns = true;
        }
        public float FontSize  { get; set; }
        public override void UpdateData()
        {
            base.UpdateData();
            // Daily minima are loaded in every mode.
            TempMinData.UpdateDay(() => Data.Days.Select(mu => (float)mu.TemperatureMin));

            if (DataMode != ChartDataMode.Hour)
            {
                TempData.UpdateDay(() => Data.Days.Select(mu => (float)mu.TemperatureMax));
                // After this swap, both lenses span from the minima series' lower bound up to the
                // maxima series' upper bound, so the two curves are plotted on one vertical scale.
                TempData.TargetMin = TempMinData.TargetMin;
                TempMinData.TargetMax = TempData.TargetMax;
            }
            else
                TempData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.AirTemperature));
        }

        /// <summary>
        /// Fraction of the chart row height at which zero lies. A value of 0 or 1 means zero is at
        /// or beyond an edge, and Update then skips the zero line and its label.
        /// </summary>
        private float celszero { get; set; } = 0;

        internal override void SizeChange(SKImageInfo info)
        {
            base.SizeChange(info);
            // Line width is 6% of the column width; a 50 px column gives 3 px.
            PaintCold.StrokeWidth = PaintHot.StrokeWidth = ChartPaint.StrokeWidth = CS.ColumnWidth * 0.06f;
        }
        public override void Animate()
        {
            base.Animate();
            TempData.Animate(Animin);
            TempMinData.Animate(Animin);
        }
        internal void updateShader(SKRect info)
        {
            // Temperature span and the gradient fraction for one degree.
            var diff = Math.Abs(TempData.TargetMin - TempData.TargetMax);
            var step = 1f / diff;

            var pos1 = 1f;
            var pos2 = 1f;

            var j = TempData.TargetMin;
            var counter = 0;
            // Counts up a degree at a time from the minimum until the degree that holds zero.
            // With -5 to 15, zero is at counter 5, so the stop is 0.05 * 15 = 0.75.
            while (j <= TempData.TargetMax)
            {
                if (j <= 0 && j + 1 > 0)
                {
                    celszero = pos2 = step * (diff - counter + j);
                    // Putting pos1 just below pos2 gives a sharp hot-to-cold edge at zero instead
                    // of a blend.
                    pos1 = pos2 - 0.00001f;
                }

                j++;
                counter++;
            }

            // If the whole range is below zero, stops of 0,0,0,1 turn the row fully cold and
            // celszero becomes 0. If the whole range is above zero, pos1 and pos2 stay at 1, the
            // row is fully hot and celszero becomes 1.
            if (TempData.TargetMax <= -1 || TempData.TargetMin >= 1)
            {
                if (TempData.TargetMax <= -1)
                {
                    pos1 = 0;
                    pos2 = celszero = 0f;
                }
                if (TempData.TargetMin >= 1)
                {
                    celszero = 1;
                }
            }
            else
            {
                // When zero is inside the range, both stops move up by a small fixed amount.
                pos1 -= 0.001f;
                pos2 -= 0.001f;
            }

            // A vertical gradient over the row's height: hot above the zero stop, cold below it.
            ChartPaint.Shader =
                ChartPaintDot.Shader =
                SKShader.CreateLinearGradient(new SKPoint(info.MidX, info.Top), new SKPoint(info.MidX, info.Bottom), new SKColor[] { HotColor, HotColor, ColdColor, ColdColor }, new[] { 0f, pos1, pos2, 1f }, SKShaderTileMode.Mirror);

        }

        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            canvas.Clear(SKColors.Transparent);
            base.Update(canvas, surface, info);

            var rect = DayAnimUpdate(canvas, surface, info);

            // Row shares: row 1 (45%) is the curve area and row 3 (35%) holds the value labels.
            CS.ForEachRow(new List<float> { 0.1f, 0.45f, 0.1f, 0.35f }, rect, (ri, r) =>
            {

                if (IsOverlay)
                {
                    if (ri == 1)
                    {
                        // The shader has to be rebuilt first, because it sets the celszero value
                        // checked on the next line.
                        updateShader(r);

                        if (this.celszero != 0 && this.celszero != 1)
                        {
                            var size = TextMin * 0.5f;
                            // A zero-height text box at the zero level, moved right and down by
                            // 1.5 times the text size.
                            SKRect recSize = new SKRect(r.Left + (size * 1.5f),
                                                        r.Top + r.Height * celszero + (size * 1.5f),
                                                        r.Left + this.CS.ColumnWidth,
                                                        r.Top + r.Height * celszero + (size * 1.5f));
                            DrawSimpleText(canvas, recSize, "0° Celsius", DefaultTextPaint, ref size);
                        }
                    }
                    
                }
                else if (ri == 1)
                {
                    updateShader(r);

                    if (DataMode == ChartDataMode.Day)
                    {
                        // Day mode draws two fixed-colour curves (max hot, min cold); other modes
                        // draw one curve with the zero-split gradient.
                        DrawChart(TempData, canvas, PaintHot, r);
                        DrawChart(TempMinData, canvas, PaintCold, r);

                        DrawDots(TempData, canvas, PaintHotDot, DotPaint, r);
                        DrawDots(TempMinData, canvas, PaintColdDot, DotPaint, r);
                    }
                    else
                    {
                        DrawChart(TempData, canvas, ChartPaint, r);
                        DrawDots(TempData, canvas, ChartPaintDot, DotPaint, r);
                    }

                    if (this.celszero != 0 && this.celszero != 1)
                    {
                        // The zero line is cut short by one column on each side that has a
                        // previous or next column.
                        var leftt = 0f;
                        var right = r.Width;
                        if (CS.HasPrevious)
                            leftt += CS.ColumnWidth;
                        if (CS.HasNext)
                            right -= CS.ColumnWidth;

                        canvas.DrawLine(leftt, r.Top + r.Height * celszero, right, r.Top + r.Height * celszero, DefaultTextPaint);
                    }



                }
                else if (ri == 3)
                {
                    CS.ForEachColumn(r, (ci, di, col) =>
                    {

                        var size = TextMin * 1.2f;

                        // Hour mode shows one value per column. Day mode splits the column into
                        // two rows, with the maximum in hot colour on top and the minimum in cold
                        // colour below.
                        if (DataMode == ChartDataMode.Hour)
                        {
                            SKRect refe = CS.PaddRect(col, 0.3f, 0.2f);
                            if (di != null)
                                DrawText(canvas, refe, TempData.TargetVals[di.Value] + "°", DefaultTextPaint, ref size);
                        }
                        else
                        {
                            CS.ForEachRow(2, col, (rxi, rx) =>
                            {
                                SKRect refe = CS.PaddRect(rx, 0.33f, 0.1f);

                                if (di != null)
                                {
                                    if (rxi == 0)
                                        DrawText(canvas, refe, TempData.TargetVals[di.Value] + "°", PaintHotDot, ref size);
                                    else
                                        DrawText(canvas, refe, TempMinData.TargetVals[di.Value] + "°", PaintColdDot, ref size);
                                }
                            });
                        }

                    });
                }
            });

            // Back and forward controls are drawn only when the chart is not an overlay.
            if (!IsOverlay)
                DrawBackForward(canvas, rect, rect.Width, "buttonweiter_d");

        }
    }
}
