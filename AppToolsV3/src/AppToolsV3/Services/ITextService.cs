/*
 * Measures text for a given font name and size, either as the required width or as a full size.
 */
using Xamarin.Forms;

namespace AppToolsV3.Services
{
    public interface ITextService
    {
        double CalculateRequiredWidth(string text, double size, string fontName);
        Size GetTextSize(string text, double fontSize, string fontName);
    }
}
