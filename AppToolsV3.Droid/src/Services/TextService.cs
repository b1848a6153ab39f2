/*
 * Measures the room a string takes in a given font for layout code. The size in device-independent
 * units is scaled by the display density to pixels, measured with an Android Paint, then scaled
 * back.
 */
using Android.Graphics;
using AppToolsV3.Services;

namespace AppToolsV3.Droid.Services
{
    public class TextService : ITextService
    {
        public double CalculateRequiredWidth(string text, double size, string fontName)
            => GetTextSize(text, size, fontName).Width;

        /// <summary>
        /// Measures in pixels with the device's paint and returns device-independent units.
        /// </summary>
        public Xamarin.Forms.Size GetTextSize(string text, double fontSize, string fontName)
        {
            var density = DroidStaticValues.MainActivity.Resources.DisplayMetrics.Density;
            var paint = new Paint { TextSize = (float)fontSize * density };
            paint.SetTypeface(Typeface.Create(fontName, TypefaceStyle.Normal));
            // With density 2 and font size 10, the paint uses 20 px, so a measured width of 100 px
            // becomes 50 units.
            return new Xamarin.Forms.Size(paint.MeasureText(text) / density, paint.FontSpacing / density);
        }
    }
}
