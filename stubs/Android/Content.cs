// Stand-in for Mono.Android: Android.Content (Context, Intent), Android.Content.Res (Resources, Configuration),
// Android.Content.PM (PackageManager) and Android.Net.Uri of the stand-in phone.
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public class Intent
    {
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(string action, Net.Uri uri)
        {
            Action = action;
            Data = uri;
        }

        public string Action { get; }

        public Net.Uri Data { get; }

        public IDictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public Intent PutExtra(string name, string value)
        {
            Extras[name] = value;
            return this;
        }
    }

    public class ContentResolver
    {
    }

    public class Context
    {
        Resources _resources;

        public PackageManager PackageManager { get; } = new PackageManager();

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>The phone shows what the intent asks for: a store page for store links, else the viewer for the address.</summary>
        public void StartActivity(Intent intent)
        {
            var uri = intent.Data?.ToString() ?? "";
            var isStore = uri.StartsWith("market:") || uri.Contains("play.google.com/store");
            App.Screen.Print("[device] " + (isStore ? "store " : "open ") + uri);
        }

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
    /// <summary>
    /// Returns null for every package name, this app's own included. Android returns an intent for
    /// an installed package that has a launcher activity.
    /// </summary>
    public class PackageManager
    {
        /// <summary>No other app is installed on the stand-in phone.</summary>
        public Intent GetLaunchIntentForPackage(string packageName) => null;
    }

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

namespace Android.Net
{
    public sealed class Uri
    {
        readonly string _text;

        Uri(string text) => _text = text;

        public static Uri Parse(string uriString) => new Uri(uriString);

        public override string ToString() => _text;
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string DefaultInputMethod = "default_input_method";

            /// <summary>The stand-in phone's secure settings: its keyboard is the stock Android one.</summary>
            public static string GetString(Content.ContentResolver resolver, string name)
                => name == DefaultInputMethod ? "com.android.inputmethod.latin/.LatinIME" : null;
        }
    }
}
