// Stand-in for Mono.Android: Android.Content (Context) and Android.Content.Res (Resources, Configuration) of the stand-in phone.
using Android.Content.Res;

namespace Android.Content
{
    public class Context
    {
        Resources _resources;

        public virtual Resources Resources => _resources ?? (_resources = new Resources(new Configuration()));

        public Context CreateConfigurationContext(Configuration overrideConfiguration)
            => new Context { _resources = new Resources(overrideConfiguration) };
    }
}

namespace Android.Content.Res
{
    public class Configuration
    {
        public Configuration() => SetToDefaults();

        public float FontScale { get; set; }

        public int DensityDpi { get; set; }

        public void SetToDefaults()
        {
            FontScale = 1f;
            DensityDpi = Util.DisplayMetrics.StandinDensityDpi;
        }
    }

    public class Resources
    {
        public Resources(Configuration configuration)
        {
            Configuration = configuration;
            DisplayMetrics = new Util.DisplayMetrics();
        }

        public Configuration Configuration { get; private set; }

        public Util.DisplayMetrics DisplayMetrics { get; private set; }

        public void UpdateConfiguration(Configuration config, Util.DisplayMetrics metrics)
        {
            Configuration = config;
            DisplayMetrics = metrics;
        }
    }
}

namespace Android.Content.PM
{
    [System.Flags]
    public enum ConfigChanges
    {
        Mcc = 1, Mnc = 2, Locale = 4, Touchscreen = 8, Keyboard = 16, KeyboardHidden = 32, Navigation = 64,
        Orientation = 128, ScreenLayout = 256, UiMode = 512, ScreenSize = 1024, SmallestScreenSize = 2048,
        Density = 4096, LayoutDirection = 8192, FontScale = 1073741824
    }

    public enum ScreenOrientation
    {
        Unspecified = -1, Landscape = 0, Portrait = 1
    }
}
