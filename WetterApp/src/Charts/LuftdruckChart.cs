/*
 * Draws air pressure through DrawChart and DrawDots, with a per-column value label in hPa, using
 * hourly pressure in Hour mode and daily averages otherwise. UpdateData loads the values into a
 * DataLens and widens its target range, Animate advances it, and Update draws from its target
 * values before adding the back/forward control on top.
 */
using BrameLor.Sync.Api;
using SkiaSharp;
using System.Collections.Generic;
using System.Linq;

namespace WetterApp.Charts
{
    public class LuftdruckChart : ChartBase
    {
        SKColor LuftColor = SKColor.Parse("#F58F29");
        DataLens LuftData { get; set; } = new DataLens();

        SKPaint LuftPaint { get; set; }
        SKPaint LuftPaintUnit { get; set; }
        SKPaint DotPaint { get; set; }

        public override void InitPaint()
        {
            base.InitPaint();

            LuftPaint = new SKPaint()
            { IsAntialias = true, IsStroke = false, Color = LuftColor, Typeface = BaseTypeface };
            LuftPaintUnit = LuftPaint.Clone();
            DotPaint = new SKPaint()
            { IsAntialias = true, Color = SKColors.White, Typeface = BaseTypeface };

            DrawAlternatingColumns = true;
        }

        public override void UpdateData()
        {
            base.UpdateData();

            if (DataMode == ChartDataMode.Hour)
                LuftData.Update(Skip, Take, () => Data.Hours.Select(mu => (float)mu.AirPressure));
            else
                LuftData.UpdateDay(() => Data.Days.Select(mu => (float)mu.AverageAirPressure));

            // Widens the range by 15 % of its span on each side, so 1000 to 1020 becomes 997 to
            // 1023; a flat range stays flat.
            var diff = LuftData.TargetMax - LuftData.TargetMin;
            LuftData.TargetMin -= diff * 0.15f;
            LuftData.TargetMax += diff * 0.15f;
        }

        internal override void SizeChange(SKImageInfo info)
        {
            base.SizeChange(info);

            // Stroke width follows the surface height at 1 %, so a height of 800 gives 8.
            LuftPaint.StrokeWidth = info.Rect.Height * 0.01f;
        }

        public override void Animate()
        {
            base.Animate();

            LuftData.Animate(Animin);
        }

        internal override void Update(SKCanvas canvas, SKSurface surface, SKImageInfo info)
        {
            canvas.Clear(SKColors.Transparent);

            base.Update(canvas, surface, info);

            var dayRec = DayAnimUpdate(canvas, surface, info);

            // Rows take 15 %, 60 % and 25 % of the height, and nothing is drawn in the top row
            // here.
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
                        // Insets the label cell by 30 % of its width on each side and 20 % of its
                        // height at top and bottom.
                        col = CS.PaddRect(col, 0.3f, 0.2f);

                        // TextMin itself is passed by reference, so any value DrawText assigns
                        // carries over to later columns, unlike the per-row copy in HeadChart.
                        if (di != null)
                            DrawText(canvas, col, $"{LuftData.TargetVals[di.Value]}", LuftPaint, ref TextMin, "hPa", LuftPaintUnit, true);
                    });
                }
            });

            DrawBackForward(canvas, dayRec, dayRec.Width, $"buttonweiter_d");
        }
    }
}
