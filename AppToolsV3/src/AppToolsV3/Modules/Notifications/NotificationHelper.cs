/*
 * Decides how to react to a push notification based on connectivity. On receipt it reloads only
 * when WiFi is among the current connection profiles. On a click it reloads when the connection
 * service reports online, and otherwise runs the no-internet callback instead.
 */
using System;
using System.Linq;
using AppToolsV3.Logging;
using AppToolsV3.Modules.VersionCheck;
using AppToolsV3.Services;
using Xamarin.Essentials;

namespace AppToolsV3.Modules.Notifications
{
    public class NotificationHelper
    {
        /// <summary>
        /// Also true when WiFi is just one of several active profiles.
        /// </summary>
        public bool IsCurrentNetworkWLAN => Connectivity.ConnectionProfiles.Contains(ConnectionProfile.WiFi);

        public bool IsOnline => ConnectionService.Instance.Connection == ConnectionState.Online;

        public void HandleNotificationRecieved(Action onReload)
        {
            if (IsCurrentNetworkWLAN)
            {
                onReload();
            }
        }
        public void HandleNotificationClicked(Action onReload, Action onNoInternet)
        {
            if (!IsOnline)
            {
                onNoInternet();
                return;
            }
            onReload();
        }
    }
}
