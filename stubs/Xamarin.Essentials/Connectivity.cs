// Stand-in for Xamarin.Essentials (the device): Connectivity. The machine is online (wired)
// unless the device setting says offline (STANDIN_OFFLINE=1 or StandinDevice.Offline).
using System;
using System.Collections.Generic;

namespace Xamarin.Essentials
{
    /// <summary>
    /// This stub has only three access levels. The package also has Unknown and
    /// ConstrainedInternet, so the numbers behind these values differ from the package's.
    /// </summary>
    public enum NetworkAccess
    {
        None,
        Local,
        Internet
    }

    /// <summary>
    /// Only WiFi and Ethernet exist here. The package also has Bluetooth, Cellular and Unknown.
    /// </summary>
    public enum ConnectionProfile
    {
        WiFi,
        Ethernet
    }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> connectionProfiles)
        {
            NetworkAccess = access;
            ConnectionProfiles = connectionProfiles;
        }

        public NetworkAccess NetworkAccess { get; }

        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess => StandinDevice.Offline ? NetworkAccess.None : NetworkAccess.Internet;

        public static IEnumerable<ConnectionProfile> ConnectionProfiles =>
            StandinDevice.Offline ? new ConnectionProfile[0] : new[] { ConnectionProfile.Ethernet };

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        internal static void OnChanged() =>
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
    }
}
