/*
 * Holds the shared main activity and builds Resources from a configuration reset to defaults, so
 * the device's own configuration values are not applied.
 */
using Android.App;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Xamarin.Forms.Platform.Android;

namespace AppToolsV3.Droid
{
    public static class DroidStaticValues
    {
        /// <summary>
        /// Assigned by Initialize.Init and null until then.
        /// </summary>
        public static FormsAppCompatActivity MainActivity { get; set; }

        public static Android.Content.Res.Resources GetCustomResources(FormsAppCompatActivity activity, Android.Content.Res.Resources baseResource)
        {
            var configuration = new Configuration();
            configuration.SetToDefaults();
            // API 25 and later get a separate configuration context, while older versions update
            // the passed resources in place and return them.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.NMr1)
            {
                var context = activity.CreateConfigurationContext(configuration);
                return context.Resources;
            }

            baseResource.UpdateConfiguration(configuration, baseResource.DisplayMetrics);
            return baseResource;
        }
    }
}
