/*
 * Draws relative humidity as a line chart with dots and per-column percent labels. UpdateData
 * fills LuftData from hourly or daily humidity according to DataMode, Animate steps it toward its
 * targets, and Update draws the current values. SizeChange sets the stroke width on LuftPaint, so
 * InitPaint must have created that paint first.
 */
using BrameLor.Sync.Api;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;

namespace WetterApp.Charts
{
    /// <summary>
    /// Relative humidity chart, laid out like the air pressure chart but with a percent unit.
    /// </summary>
    public class LuftfeuchteChart : ChartBase
    {
        SKColor LuftColor = SKColor.Parse("#2E9592");
        DataLens LuftData { get; set; } = new DataLens();

        SKPaint LuftPaint { get; set; }
        SKPaint LuftPaintUnit { get; set; }
        SKPaint DotPaint { get; set; }

        public override void InitPaint()
        {
            base.InitPaint();

            LuftPaint = new SKPaint()
            { IsAntialias = true, IsStroke = false, Color = LuftColor, Typeface = BaseTypeface };
            // The unit paint is a separate copy, so the stroke width set later on LuftPaint does
            // not carry over to it.
            LuftPaintUnit = LuftPaint.Clone();
            DotPaint = new SKPaint()
            { IsAntialias = true, Color = SKColors.White, Typeface = BaseTypeface };

            DrawAlternatingColumns = true;
        }

        public float FontSize { get; set; }
        public float FontSizeUnit { get; set; }
        float FontSpaceY;

        public override void UpdateData()
        {
            base.UpdateData();

            if (DataMode == ChartDataMode.Hour)
                LuftData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.RelativeHumidity));
            else
                LuftData.UpdateDay(() => Data.Days.Select(mu => (float)mu.AverageRelativeHumidity));

            // Fixed 0 to 100 scale, so the line height is the percentage itself and does not
            // depend on the data range.
            LuftData.TargetMax = 100;
            LuftData.TargetMin = 0;
        }

        internal override void SizeChange(SKImageInfo info)
        {
            base.SizeChange(info);

            // The line thickness follows the canvas height: an 800 pixel high canvas gives an 8
            // pixel line.
            LuftPaint.StrokeWidth = info.Rect.Height * 0.01f;
        }

        public override void Animate()
        {
            base.Animate();

            LuftData.Animate(Animin);
        }

        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            // Clearing first keeps the previous frame from showing through, because the canvas is
            // redrawn on every update.
            canvas.Clear(SKColors.Transparent);

            base.Update(canvas, surface, info);

            var dayRec = DayAnimUpdate(canvas, surface, info);

            // Rows split the day area into 15% top space, 60% chart and 25% value labels.
            CS.ForEachRow(new List<float> { 0.15f, 0.6f, 0.25f }, dayRec, (ri, r) =>
            {
                if (ri == 1)
                {
                    DrawChart(LuftData, canvas, LuftPaint, r, GraphCloseType.sheer);
                    DrawDots(LuftData, canvas, LuftPaint, DotPaint, r);
                }
                if (ri == 2)
                {
                    CS.ForEachColumn(r, (ci, di, col) =>
                    {
                        // A 0.2 vertical inset on a row 40 high leaves a 24 high text box.
                        col = CS.PaddRect(col, 0.3f, 0.2f);

                        // The previous and next columns get a null data index and no label; the
                        // first data column reads TargetVals[0].
                        if (di != null)
                            DrawText(canvas, col, $"{LuftData.TargetVals[di.Value]}", LuftPaint, ref TextMin, "%", LuftPaintUnit, true);
                    });
                }
            });

            DrawBackForward(canvas, dayRec, dayRec.Width, $"buttonweiter_d");
        }
    }
}
