// Stand-in for the Android half of Forms9Patch (Forms9Patch.Droid.Settings): started by the head with its activity.
using Android.App;

namespace Forms9Patch.Droid
{
    public static class Settings
    {
        public static Activity Activity { get; private set; }

        public static string LicenseKey { get; private set; }

        public static void Initialize(Activity activity, string licenseKey)
        {
            Activity = activity;
            LicenseKey = licenseKey;
        }
    }
}
