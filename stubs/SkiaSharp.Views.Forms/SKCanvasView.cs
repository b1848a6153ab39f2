// Stand-in for SkiaSharp.Views.Forms.SKCanvasView (package SkiaSharp.Views.Forms): a plain Xamarin.Forms view whose
// drawing surface is an offscreen SkiaSharp surface of the view's laid-out size in device pixels (units times the
// device's scaling factor, as a canvas view that does not ignore pixel scaling).
using System;
using System.IO;
using SkiaSharp;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    public class SKCanvasView : View
    {
        private readonly object _lock = new object();
        private SKSurface _surface;
        private SKImageInfo _info;
        private bool _invalidatePending;

        public event EventHandler<SKPaintSurfaceEventArgs> PaintSurface;

        /// <summary>Size of the drawing surface in pixels.</summary>
        public SKSize CanvasSize => new SKSize(_info.Width, _info.Height);

        /// <summary>Asks for a repaint; repaints of one main-loop turn are joined into one.</summary>
        public void InvalidateSurface()
        {
            lock (_lock)
            {
                if (_invalidatePending)
                    return;
                _invalidatePending = true;
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                lock (_lock)
                    _invalidatePending = false;
                Paint();
            });
        }

        /// <summary>
        /// Raises PaintSurface on the surface of the current size and returns what it shows,
        /// or null while the view has no size.
        /// </summary>
        public SKImage Paint()
        {
            lock (_lock)
            {
                var scale = Device.Info.ScalingFactor;
                var width = (int)Math.Round(Width * scale);
                var height = (int)Math.Round(Height * scale);
                if (width <= 0 || height <= 0)
                    return null;

                if (_surface == null || _info.Width != width || _info.Height != height)
                {
                    _surface?.Dispose();
                    _info = new SKImageInfo(width, height, SKImageInfo.PlatformColorType, SKAlphaType.Premul);
                    _surface = SKSurface.Create(_info);
                }

                PaintSurface?.Invoke(this, new SKPaintSurfaceEventArgs(_surface, _info));
                _surface.Canvas.Flush();
                return _surface.Snapshot();
            }
        }

        /// <summary>Paints the view and writes it as a PNG file; false while the view has no size.</summary>
        public bool DrawTo(string pngPath)
        {
            using (var image = Paint())
            {
                if (image == null)
                    return false;
                using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                using (var file = File.Create(pngPath))
                    data.SaveTo(file);
                return true;
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }

        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // A canvas has no content size of its own; it takes what WidthRequest/HeightRequest ask.
            return new SizeRequest(new Size(40, 40));
        }
    }

    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }
}
