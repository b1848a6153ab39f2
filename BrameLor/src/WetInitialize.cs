/*
 * Performs app startup: it starts App Center analytics and crash reporting, initializes the shared
 * toolkit with the app id and build timestamp, and adds the installation id as a custom
 * BaseService header. In debug mode it then enables the debug page. Otherwise it routes logging to
 * App Center.
 */
using AppToolsV3;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Logging;
using DATEN;
using BrameLor.Models;
using BrameLor.Sync.Api.Controller;
using BrameLor.Sync.Controller;
using BrameLor.Views.Pages;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace BrameLor
{
    public static class WetInitialize
    {
        readonly static Logger _logger = new Logger();

        public static void Init()
        {
            AppCenter.Start("ios={ios-app-secret};android={android-app-secret}",
               typeof(Analytics), typeof(Crashes));

            AppToolsV3.Initialize.Init(true, "de.syterio.wetterapp", Builtin.CompileTime);

            // On first run, reading InstallationId creates and stores a new GUID, so later
            // launches send the same value.
            BaseService.CustomHeaders.Add(("InstallationId", WetStaticValues.InstallationId.ToString()));

            if (StaticValues.IsDebugMode)
            {
                DebugPage.ActivateDebug(true);
                // Returning here keeps StaticValues.Logger from being replaced with the App Center
                // logger in debug mode.
                return;
            }

            StaticValues.Logger = new CombinedLogger(new AppCenterLogger());
        }
    }
}
