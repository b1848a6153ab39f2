/*
 * Drives app start and resume: OnStart runs pending data updates, then hands StartUsual to the
 * version check as its callback. StartUsual, on a background task, installs the root page and then
 * starts one immediate sync and three endless timer loops. The loops sync at fixed UTC hours,
 * clear old data after local midnight, and sync after UTC midnight. Each loop recomputes its wait
 * from the current time, adds 15 seconds so it wakes past the boundary, and logs the time
 * remaining.
 */
using AppToolsV3;
using AppToolsV3.Api;
using AppToolsV3.Helpers;
using AppToolsV3.Logging;
using AppToolsV3.Modules.VersionCheck;
using AppToolsV3.Views.Navigation;
using BrameLor.Sync.Controller;
using BrameLor.Views.Pages.Intro;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace BrameLor.Models.Helpers
{
    public class StartupHelper
    {
        static readonly Logger _logger = new Logger();

        public void OnStart()
        {
            InitListener();
            // Runs before the version check; UpdateIfNecessary rethrows on failure, so a failed
            // update ends OnStart here.
            UpdateHelper.UpdateIfNecessary();

            VersionController versionController = new VersionController(MRService.Instance);
            UpdatePageHelper updatePageHelper = new UpdatePageHelper(versionController);

            updatePageHelper.CheckStartUsual(StartUsual);
        }

        private void StartUsual()
        {
            Task.Run(async () =>
            {
                try
                {
                    DateTime start = DateTime.Now;
                    // Only a LiteDB.LiteException from building the page is caught and logged;
                    // after it the sync and the loops below are still started.
                    await OpenMainPage().ConfigureAwait(false);
                    _logger.Debug("Init-Zeit: " + (DateTime.Now - start).TotalMilliseconds.ToString("0") + "ms");
                }
                catch (LiteDB.LiteException e)
                {
                    _logger.Fatal("App wiederherstellen fehlgeschlagen.", e);
                }

                StartSync();
                StartSyncInterval();
                StartMidnightClearInterval();
                StartMidnightUpdateInterval();
            });
        }

        private static void StartSyncInterval()
        {
            Task.Run(async () => 
            {
                while (true)
                {
                    DateTime now = StaticValues.DateTimeUTCNow;
                    // Picks the next of hours 5, 11, 17 and 23 after the current hour: hour 4
                    // gives 5, hour 5 gives 11, and hour 23 gives 29, which AddHours turns into
                    // 05:00 of the next day.
                    int nexthour6Interval = ((now.Hour + 1) / 6) * 6 + 5;
                    DateTime nextUpdateTime = StaticValues.DateTimeUTCNow.Date.AddHours(nexthour6Interval);

                    TimeSpan difference = nextUpdateTime - StaticValues.DateTimeUTCNow;
                    difference += TimeSpan.FromSeconds(15);

                    // The %h, %m and %s formats print only the hour, minute and second components
                    // of the TimeSpan, so whole days are not shown.
                    _logger.Debug(string.Format("Noch {0:%h} Stunde(n), {1:%m} Minute(n) und {2:%s} Sekunde(n) bis Update", difference, difference, difference));
                    await Task.Delay(difference).ConfigureAwait(false);

                    SyncController.Instance.SyncAsync();
                }
            });
        }

        private void StartMidnightClearInterval()
        {
            // Start interval at midnight to clear old data
            Task.Run(async () =>
            {
                while (true)
                {
                    TimeSpan difference = StaticValues.DateTimeToday.AddDays(1) - StaticValues.DateTimeNow;
                    difference += TimeSpan.FromSeconds(15);

                    _logger.Debug(string.Format("Noch {0:%h} Stunde(n), {1:%m} Minute(n) und {2:%s} Sekunde(n) bis Mitternacht", difference, difference, difference));
                    await Task.Delay(difference).ConfigureAwait(false);

                    WeatherDataDBController.RemoveOldData();
                }
            });
        }

        private void StartMidnightUpdateInterval()
        {
            // Start interval at midnight of UTC timezone to update missing data
            Task.Run(async () =>
            {
                while (true)
                {
                    // Same scheme as the local midnight loop, but measured against the UTC day
                    // taken from StaticValues.
                    TimeSpan difference = (StaticValues.DateTimeUTCToday.AddDays(1) - StaticValues.DateTimeUTCNow);
                    difference += TimeSpan.FromSeconds(15);

                    _logger.Debug(string.Format("Noch {0:%h} Stunde(n), {1:%m} Minute(n) und {2:%s} Sekunde(n) bis UTC-Mitternacht", difference, difference, difference));
                    await Task.Delay(difference).ConfigureAwait(false);

                    SyncController.Instance.SyncAsync();
                }
            });
        }

        public void OnResume()
        {
            // Starts one sync and the update check only; no interval loops are started on resume.
            StartSync();

            VersionController versionController = new VersionController(MRService.Instance);
            UpdatePageHelper updatePageHelper = new UpdatePageHelper(versionController);

            updatePageHelper.CheckForUpdate();
        }

        public static Task OpenMainPage()
        {
            return DeviceHelper.InvokeOnMainThreadAsync(() =>
            {
                Page page;

                // Without any stored weather data the IntroPage is shown instead of the MainPage.
                if (WeatherDataDBController.HasAnyWeatherData())
                    page = MainPageHelper.CreateMainPage();
                else
                    page = new IntroPage();

                NavigationPage navigationPage = NavigationPageHelper.GetPlattformNavigationPage(page);
                navigationPage.BarTextColor = Color.White;

                // Setting Application.Current.MainPage replaces the whole navigation stack with
                // this new root.
                Application.Current.MainPage = navigationPage;
            });
        }

        private static void StartSync()
        {
            Task.Run(() =>
            {
                return SyncController.Instance.SyncAsync();
            });
        }

        private void InitListener()
        {
        }
    }
}
