// Stand-in for Forms9Patch.Image (Forms9Patch package): a Xamarin.Forms Image with the Fill, FailAction
// and TintColor members the app sets. Fill is carried over to the Image's Aspect.
using Xamarin.Forms;

namespace Forms9Patch
{
    public enum Fill { None, Fill, AspectFill, AspectFit, Tile }

    public enum FailAction { None, ShowAlert }

    public class Image : Xamarin.Forms.Image
    {
        public static readonly BindableProperty FillProperty = BindableProperty.Create(nameof(Fill), typeof(Fill), typeof(Image), Fill.None,
            propertyChanged: (b, o, n) => ((Image)b).Aspect = ToAspect((Fill)n));

        /// <summary>
        /// This stub only stores TintColor, while Forms9Patch tints the drawn image with it.
        /// </summary>
        public static readonly BindableProperty TintColorProperty = BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(Image), Color.Default);

        public static readonly BindableProperty FailActionProperty = BindableProperty.Create(nameof(FailAction), typeof(FailAction), typeof(Image), FailAction.ShowAlert);

        public Fill Fill
        {
            get => (Fill)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }

        public FailAction FailAction
        {
            get => (FailAction)GetValue(FailActionProperty);
            set => SetValue(FailActionProperty, value);
        }

        static Aspect ToAspect(Fill fill)
        {
            switch (fill)
            {
                case Fill.Fill: return Aspect.Fill;
                case Fill.AspectFill: return Aspect.AspectFill;
                // Here Tile and None both fall back to AspectFit, while Forms9Patch repeats the
                // image for Tile.
                default: return Aspect.AspectFit;
            }
        }
    }
}
