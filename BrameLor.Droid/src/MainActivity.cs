using Android.App;
using Android.Content.PM;
using Android.OS;
using AppToolsV3.Droid;
using Xamarin.Forms.Platform.Android;

namespace BrameLor.Droid
{
    [Activity(Label = "Wetter | Landhof", Theme = "@style/MainTheme", MainLauncher = true, ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Xamarin.Forms.Forms.Init(this, savedInstanceState);
            Initialize.Init(this);
            LoadApplication(new App());
            // Needs Application.Current, so it follows LoadApplication.
            DroidFeatures.ActivateRespectOpenKeyboard();
        }

        /// <summary>
        /// The app's layouts use fixed text sizes, so the user's font scale is not applied.
        /// </summary>
        public override Android.Content.Res.Resources Resources => DroidStaticValues.GetCustomResources(this, base.Resources);
    }
}
