// Stand-in for Mono.Android: Android.Graphics.Paint, which measures text (estimated from length and text size, as the
// stand-in screen measures its views).
namespace Android.Graphics
{
    public class Paint
    {
        public float TextSize { get; set; } = 14;

        public Typeface Typeface { get; private set; }

        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;

        public float FontSpacing => TextSize * 1.2f;

        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize * 0.55f;
    }

    public enum TypefaceStyle
    {
        Normal, Bold, Italic, BoldItalic
    }

    public class Typeface
    {
        public string FamilyName { get; private set; }

        public static Typeface Create(string familyName, TypefaceStyle style) => new Typeface { FamilyName = familyName };
    }
}
