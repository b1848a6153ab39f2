/*
 * Runs the Android start-up steps: it stores the activity, registers services and then passes the
 * activity to two library initializers.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Content.Res;
using Forms9Patch.Droid;
using FormsControls.Droid;
using Xamarin;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Settings = Forms9Patch.Droid.Settings;
using Android.OS;
using AppToolsV3.Droid.Services;

namespace AppToolsV3.Droid
{
    public static class Initialize
    {
        #region -- Public methods --

        public static void Init(FormsAppCompatActivity mainActivity)
        {
            // Stored first, so the later calls in this sequence can already read
            // DroidStaticValues.MainActivity.
            DroidStaticValues.MainActivity = mainActivity;
            ServiceRegistry.InitServices();
            Main.Init(mainActivity);
            Settings.Initialize(mainActivity, null);
        }
        #endregion
    }
}
