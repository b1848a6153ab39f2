using System;
using BrameLor.Sync.Api;
using BrameLor.Sync.Models.Dto;
using SkiaSharp.Views.Forms;
using WetterApp.Charts;
using Xamarin.Forms;

namespace BrameLor.ViewModels.Chart
{
    /// <summary>
    /// Joins a canvas to the logic of one WetterApp chart: the canvas paints through the chart, the
    /// chart repaints through the canvas, and the canvas is sized from the view width. In scroll mode
    /// five data columns fill the width and the canvas runs wider inside its horizontal ScrollView.
    /// </summary>
    public class ChartViewBase : IDisposable
    {
        private const int _visibleColumnsInScrollMode = 5;

        private readonly ScrollView _hScroll;
        private readonly ScrollView _parallaxScroll;

        public ChartViewBase(SKCanvasView canvas, ChartBase logic, ScrollView hScroll, ScrollView parallaxScroll)
        {
            Canvas = canvas;
            ChartLogic = logic;
            _hScroll = hScroll;
            _parallaxScroll = parallaxScroll;

            ChartLogic.Invalidate = Invalidate;
            Canvas.PaintSurface += Canvas_PaintSurface;
        }

        public SKCanvasView Canvas { get; }

        public ChartBase ChartLogic { get; }

        /// <summary>
        /// Canvas height as a share of the view width.
        /// </summary>
        public double HeightMod { get; set; } = 0.26;

        /// <summary>
        /// When set, the start animation waits until the canvas is scrolled into view.
        /// </summary>
        public bool AnimateOnlyVisible { get; set; } = true;

        public Action<DayDto> OnChangeDay { get; set; }

        public Action OnNext { get; set; }

        public Action OnPrev { get; set; }

        /// <summary>
        /// Position of the canvas in the content of the vertical scroll at the last frame.
        /// </summary>
        public (double X, double Y) LastPos { get; private set; }

        public bool UpdateSizeNextFrame { get; set; }

        public double UpdateSizeNextFrameWidth { get; set; }

        /// <summary>
        /// Runs once after the next frame has been drawn.
        /// </summary>
        public Action AfterNextFrame { get; set; }

        public void Invalidate()
        {
            Canvas.InvalidateSurface();
        }

        public void UpdateData(WeatherDataDto data, double width)
        {
            ChartLogic.Data = data;
            UpdateSize(width);
        }

        public void ChangeDataMode(ChartDataMode dataMode, double width)
        {
            if (ChartLogic.DataMode != dataMode)
            {
                ChartLogic.ChangeDataMode(dataMode);
                ChartLogic.ResetAnimation();
            }
            UpdateSize(width);
        }

        public void ChangeMode(ChartMode mode, double width)
        {
            if (ChartLogic.ChartMode != mode)
                ChartLogic.ChangeMode(mode);
            UpdateSize(width);
        }

        /// <summary>
        /// Sizes the canvas for the width and has the chart take its new size at the next frame.
        /// </summary>
        public void UpdateSize(double width)
        {
            if (!SmallUpdateSize(width))
                return;
            ChartLogic.HasSizeChange = true;
            Invalidate();
        }

        /// <summary>
        /// Sizes the canvas for the width only; false while the width is not known yet.
        /// </summary>
        public bool SmallUpdateSize(double width)
        {
            if (width <= 0 || double.IsNaN(width) || double.IsInfinity(width))
                return false;

            var canvasWidth = width;
            if (ChartLogic.ChartMode == ChartMode.Scroll)
                canvasWidth = width / _visibleColumnsInScrollMode * ChartLogic.CS.ColCount;
            var canvasHeight = width * HeightMod;

            if (Canvas.WidthRequest != canvasWidth)
                Canvas.WidthRequest = canvasWidth;
            if (Canvas.HeightRequest != canvasHeight)
                Canvas.HeightRequest = canvasHeight;
            return true;
        }

        /// <summary>
        /// One animation step, called for every frame.
        /// </summary>
        public void Animate()
        {
            if (!ChartLogic.IsStart && !ChartLogic.IsDayAnim && !ChartLogic.NeedsUpdate)
                return;
            if (AnimateOnlyVisible && ChartLogic.IsStart && !ChartLogic.IsDayAnim && !IsInView())
                return;
            ChartLogic.Animate();
        }

        /// <summary>
        /// A tap at a point of the canvas: on the back or forward column it goes to the previous or
        /// next day, on a day column (day data) it chooses that day.
        /// </summary>
        public void CheckTouch(Point point)
        {
            var cs = ChartLogic.CS;
            var columns = cs.ColCount;
            if (Canvas.Width <= 0 || columns <= 0)
                return;

            var column = (int)Math.Floor(point.X / (Canvas.Width / columns));
            if (column < 0 || column >= columns)
                return;

            if (cs.HasPrevious && column == 0)
            {
                OnPrev?.Invoke();
                return;
            }
            if (cs.HasNext && column == columns - 1)
            {
                OnNext?.Invoke();
                return;
            }

            if (ChartLogic.DataMode != ChartDataMode.Day)
                return;
            var dayIndex = column - (cs.HasPrevious ? 1 : 0);
            var days = ChartLogic.Data?.Days;
            if (days == null || dayIndex >= days.Count)
                return;
            OnChangeDay?.Invoke(days[dayIndex]);
        }

        public void Dispose()
        {
            Canvas.PaintSurface -= Canvas_PaintSurface;
            ChartLogic.Invalidate = null;
            ChartLogic.Dispose();
        }

        private void Canvas_PaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            LastPos = GetPositionInScrollContent();

            ChartLogic.DoUpdate(e.Surface.Canvas, e.Surface, e.Info);

            if (UpdateSizeNextFrame)
            {
                UpdateSizeNextFrame = false;
                UpdateSize(UpdateSizeNextFrameWidth);
            }

            var afterNextFrame = AfterNextFrame;
            AfterNextFrame = null;
            afterNextFrame?.Invoke();
        }

        private (double X, double Y) GetPositionInScrollContent()
        {
            double x = 0, y = 0;
            Element element = Canvas;
            while (element is VisualElement visual && element != _parallaxScroll?.Content && element != _parallaxScroll)
            {
                x += visual.X + visual.TranslationX;
                y += visual.Y + visual.TranslationY;
                if (visual is ScrollView scroll && visual != _parallaxScroll)
                {
                    x -= scroll.ScrollX;
                    y -= scroll.ScrollY;
                }
                element = element.Parent;
            }
            return (x, y);
        }

        private bool IsInView()
        {
            if (_parallaxScroll == null || _parallaxScroll.Height <= 0)
                return true;
            var top = GetPositionInScrollContent().Y;
            return top + Canvas.Height > _parallaxScroll.ScrollY && top < _parallaxScroll.ScrollY + _parallaxScroll.Height;
        }
    }
}
