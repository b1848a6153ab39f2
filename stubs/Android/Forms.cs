// Stand-in for Xamarin.Forms.Platform.Android: Forms.Init (installs the stand-in platform) and FormsAppCompatActivity,
// the activity that hosts a Xamarin.Forms application and forwards the activity's lifecycle to it.
using Android.App;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            // Fixes the platform services, the phone idiom and left-to-right flow, unlike
            // Xamarin.Forms, which takes these from the device.
            Device.PlatformServices = new StandinPlatformServices();
            Device.Info = new StandinDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            Device.SetFlowDirection(FlowDirection.LeftToRight);
            DependencyService.Register<ISystemResourcesProvider, StandinSystemResources>();
            Registrar.RegisterEffects(TouchPlatformEffect.ResolutionGroup, new[] { new ExportEffectAttribute(typeof(TouchPlatformEffect), TouchPlatformEffect.EffectName) });
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        Application _application;
        bool _started;

        /// <summary>The application this activity shows; the screen draws its MainPage.</summary>
        internal Application Application => _application;

        protected void LoadApplication(Application application)
        {
            _application = application;
            Application.SetCurrentApplication(application);
            Screen.Current?.ApplicationLoaded(this);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (_started || _application == null)
                return;
            _started = true;
            _application.SendStart();
        }

        bool _paused;

        protected override void OnPause()
        {
            base.OnPause();
            if (_application == null || _paused)
                return;
            _paused = true;
            _application.SendSleep();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_application == null || !_paused)
                return;
            _paused = false;
            _application.SendResume();
        }

        public override void OnBackPressed()
        {
            if (_application?.MainPage?.SendBackButtonPressed() == true)
                return;
            base.OnBackPressed();
        }
    }
}
