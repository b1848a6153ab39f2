
/*
 * Reports the device's connection state through a lazily created, replaceable singleton, with a
 * forced-offline flag taking priority over the platform's network check.
 */
namespace AppToolsV3.Services
{
    public sealed class ConnectionService : IConnectionService
    {
        static IConnectionService _instance;
        public static IConnectionService Instance
        {
            // Built on first read only if nothing was assigned earlier.
            get => _instance ??= new ConnectionService();
            set => _instance = value;
        }
        public ConnectionState Connection
        {
            get
            {
                // Checked first, so forced offline wins even when internet access exists.
                if (StaticValues.IsForceOffline)
                    return ConnectionState.ForcedOffline;
                else if (Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet)
                    return ConnectionState.Online;
                else
                    return ConnectionState.Offline;
            }
        }

        /// <summary>
        /// Private, so Instance is the only way to get this class.
        /// </summary>
        private ConnectionService()
        {
        }
    }
}
