// Stand-in for Mono.Android: Android.Util.DisplayMetrics of the stand-in phone (411 x 823 dp at 2.625 px/dp).
namespace Android.Util
{
    public class DisplayMetrics
    {
        internal const int StandinDensityDpi = 420;
        internal const double StandinWidth = 411;
        internal const double StandinHeight = 823;

        /// <summary>
        /// Fixed at 2.625 in this stub, while a new Android DisplayMetrics starts with zeros.
        /// </summary>
        public float Density { get; set; } = StandinDensityDpi / 160f;

        public int DensityDpi { get; set; } = StandinDensityDpi;

        public int WidthPixels { get; set; } = (int)System.Math.Round(StandinWidth * StandinDensityDpi / 160);

        public int HeightPixels { get; set; } = (int)System.Math.Round(StandinHeight * StandinDensityDpi / 160);
    }
}
