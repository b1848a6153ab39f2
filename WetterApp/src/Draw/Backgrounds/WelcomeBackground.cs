/*
 * Renders a scroll-driven background in two steps: Update records, on a thread-pool thread, an
 * SKPicture holding a bitmap shifted sideways by Scroll and a shadowed translucent oval that moves
 * up as Scroll grows. FinalizeDraw then replays that picture onto the surface and disposes it, so
 * each Update must complete before its FinalizeDraw. InitPaint must run before Update, because
 * Update draws with the paints it creates. The instance owns the bitmap passed to its constructor
 * and disposes it with itself.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using System.Threading.Tasks;

namespace WetterApp.Draw.Backgrounds
{
    public class WelcomeBackground : DrawBase
    {
        private float scroll;
        private SKPath pathX;
        /// <summary>
        /// Holds the picture from the last Update until FinalizeDraw draws and releases it, after
        /// which it is null again.
        /// </summary>
        public SKPicture pic;

        public float Scroll
        {
            get { return scroll; }
            set
            {
                scroll = value;
            }
        }

        SKPaint paintDrop { get; set; }
        SKPaint paintImage { get; set; }
        SKPaint paintImageBlur { get; set; }
        SKBitmap img { get; set; }
        public WelcomeBackground(SKBitmap hintergrundBild)
        {
            img = hintergrundBild;
        }

        public override List<SKPaint> InitPaint()
        {
            paintImage = new SKPaint();
            paintImage.FilterQuality = SKFilterQuality.Low;
            paintImage.IsAntialias = true;
            paintImage.IsDither = false;
            paintImageBlur = new SKPaint();
            paintImageBlur.FilterQuality = SKFilterQuality.Low;
            paintImageBlur.IsAntialias = true;
            paintImageBlur.IsDither = false;
            paintImageBlur.ImageFilter = SKImageFilter.CreateBlur(5, 5);

            paintDrop = new SKPaint();
            paintDrop.IsAntialias = true;
            paintDrop.Color = SKColor.Parse("#A5293D4F");
            paintDrop.ImageFilter = SKImageFilter.CreateDropShadow(0, -5, 8, 8, SKColors.Black);

            // The paints live in this instance's properties, so the returned list is always empty.
            return new List<SKPaint>();
        }

        public override async Task Update(SKSurface Surface, SKImageInfo Info)
        {
            // Recording happens off the caller's thread, and the result is handed over only
            // through pic.
            await Task.Run(() =>
            {
                var rec = new SKPictureRecorder();
                var cr = rec.BeginRecording(Info.Rect);
                cr.Save();

                if (pathX == null)
                {
                    pathX = new SKPath();
                    pathX.MoveTo(-20, Info.Height * 0.2f);
                    int cp = Info.Width / 4;
                    pathX.CubicTo(cp, Info.Height * 0.1f,
                        cp * 3, Info.Height * 0.1f,
                        Info.Width + 20, Info.Height * 0.2f);
                    pathX.LineTo(Info.Width + 20, Info.Height);
                    pathX.LineTo(-20, Info.Height);
                    pathX.Close();
                }
      

                // Scroll times 4 is mapped piecewise: rise follows it up to 1, stays at 1 until 3,
                // then climbs 10 per unit, so scroll 1 gives scrollCenter 4 and rise 11.
                float scrollCenter = scroll * 4;

                float rise = 0;
                if (scrollCenter < 1)
                {
                    rise = scrollCenter;
                }
                else if (scrollCenter < 3)
                {
                    rise = 1;
                }
                else
                {
                    rise = 1 + (scrollCenter - 3) * 10;
                }

                // The oval top is 0.43H - 0.05H*rise. It is at 0.43H when rise is 0 and
                // -0.12H when it is 11.
                SKRect ovalDrop = getOvalRect(Info.Width / 2f, Info.Height * 1.78f - (Info.Height * 0.05f) * rise, Info.Height * 1.5f, Info.Height * 1.35f);

                // The bitmap is drawn at twice the view width, with its height scaled to keep the
                // aspect ratio; it starts W/1.1 left of the view and a tenth of its own height
                // above the top.
                var fWidth = Info.Width * 2f;
                var parallax = Info.Width * 0.6f;
                var fHeight = img.Height * (fWidth / img.Width);
                var fLeft = -(fWidth / 2.2f);
                var fTop = 0 - fHeight * 0.1f;

                // The bitmap moves right by 0.6 view widths per unit of scroll: with width 1000
                // and scroll 0.5, fLeft goes from about -909 to -609.
                fLeft += parallax * scroll;

                cr.DrawBitmap(img, new SKRect(0, 0, img.Width, img.Height), new SKRect(fLeft, fTop, fWidth + fLeft, fHeight + fTop), paintImage);

                // The oval is drawn after the bitmap, so it covers it.
                cr.DrawOval(ovalDrop, paintDrop);
                pic = rec.EndRecording();
            });
        }

        /// <summary>
        /// Draws the recorded picture exactly once and then disposes it, so every FinalizeDraw
        /// needs a completed Update before it.
        /// </summary>
        public void FinalizeDraw(SKSurface Surface, SKImageInfo Info)
        {
            Surface.Canvas.DrawPicture(pic);
            pic?.Dispose();
            pic = null;
        }

        /// <summary>
        /// Converts a center and radii into a bounding rectangle: (100, 50, 30, 20) gives left 70,
        /// top 30, right 130, bottom 70.
        /// </summary>
        SKRect getOvalRect(float cx, float cy, float rx, float ry)
        {
            return new SKRect(cx - rx, cy - ry, cx + rx, cy + ry);
        }

        /// <summary>
        /// Disposes the constructor's bitmap whatever the value of disposing, so the caller must
        /// not use it afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            img.Dispose();
            base.Dispose(disposing);
        }

        
    }
}
