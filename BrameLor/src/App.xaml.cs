/*
 * Sets up the app process and then routes lifecycle events. The static constructor runs once,
 * before the first App instance, and fixes German ("de-DE") culture, starts version tracking, runs
 * WetInitialize.Init and logs device details. Each instance loads its XAML, merges two resource
 * dictionaries and shows a SplashPage. Start and resume each send a messaging event first and then
 * call the shared StartupHelper; sleep only sends its event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Threading;
using AppToolsV3;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using static AppToolsV3.Models.MessagingEvents;
using BrameLor.Models.Helpers;
using BrameLor.Views.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace BrameLor
{
    [SuppressMessage("ReSharper", "InvalidXmlDocComment")]
    public partial class App
    {
        public static App Instance => (App) Current;

        private static readonly Logger _logger;

        /// <summary>
        /// The "as" cast yields null whenever MainPage is not a NavigationPage, such as while the
        /// SplashPage is still shown.
        /// </summary>
        public static NavigationPage CurrentNavigationPage => Current.MainPage as NavigationPage;


        static App()
        {
            _logger = new Logger();

            CultureInfo culture = new CultureInfo("de-DE");
            CultureInfo.DefaultThreadCurrentCulture = culture;
            CultureInfo.DefaultThreadCurrentUICulture = culture;
            // The defaults only cover threads created later, so the already running current thread
            // must be set explicitly.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            // VersionTracking must be tracked before its version properties are read.
            VersionTracking.Track();

            WetInitialize.Init();

            _logger.Debug($"{Environment.NewLine.Times(6)}#####   MR Wetter wird gestartet ({StaticValues.Version})   #####");
            _logger.Info($"Geräteinfo", null,
                         "Modell", DeviceInfo.Model,
                         "Hersteller", DeviceInfo.Manufacturer,
                         "Betriebssystem-Version", DeviceInfo.VersionString,
                         "Plattform", DeviceInfo.Platform,
                         "Idiom", DeviceInfo.Idiom,
                         "Typ", DeviceInfo.DeviceType);
        }


        private readonly StartupHelper _startupHelper = new StartupHelper();

        public App()
        {
            InitializeComponent();

            ImportResources();

            MainPage = new SplashPage();
        }

        private void ImportResources()
        {
            Resources.Add(new AppToolsV3.Resources.Xaml.Resources());
            Resources.Add(new BrameLor.Resources.Xaml.Resources());
        }

        protected override void OnStart()
        {
            // The event is sent before StartupHelper runs, so subscribers are notified before
            // startup work begins.
            StartEvent.Send(this);
            _startupHelper.OnStart();
        }

        protected override void OnSleep()
        {
            SleepEvent.Send(this);
        }

        protected override void OnResume()
        {
            ResumeEvent.Send(this);
            _startupHelper.OnResume();
        }
    }
}
