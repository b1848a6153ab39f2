/*
 * Decides whether the installed app version is current, has an update available, must be updated,
 * or stays blocked because it cannot be checked. The stored version response remembers a
 * required-update status between checks. IsAppLocked reads that stored status when the device is
 * offline or loading fails. CheckVersion refreshes the store from server data and clears it when
 * no usable latest version arrives, which lifts any earlier lock.
 */
using System;
using System.Threading.Tasks;
using AppToolsV3.DI.Store;
using AppToolsV3.Logging;
using AppToolsV3.Services;
using Xamarin.Essentials;

namespace AppToolsV3.Modules.VersionCheck
{
    public class CheckVersionHelper
    {
        #region Fields

        private static readonly Logger _logger = new Logger();

        private readonly IStoreSingleData<ProduktVersionResponse> _localStore;
        private readonly IVersionController _versionController;
        private readonly IConnectionService _connectionService;

        #endregion

        #region Code

        #region Properties

        /// <summary>
        /// Locked only when the stored response has UpdateRequired; an empty store counts as
        /// unlocked.
        /// </summary>
        public bool IsAppLocked => GetIsAppLocked(_localStore);

        #endregion

        public CheckVersionHelper(
            IStoreSingleData<ProduktVersionResponse> localStore,
            IVersionController versionController,
            IConnectionService connectionService)
        {
            _localStore = localStore;
            _versionController = versionController;
            _connectionService = connectionService;
        }

        /// <summary>
        /// UpdateRequired is checked before LatestVersion is parsed, so a required update is stored
        /// and reported even when no parseable latest version comes with it.
        /// </summary>
        public async Task<CheckVersionResult> CheckVersion()
        {
            // Checking for internet connection
            if (_connectionService.Connection != ConnectionState.Online)
            {
                _logger.Debug("App is offline");
                if (IsAppLocked)
                    return CheckVersionResult.BlockedAndOffline;

                return CheckVersionResult.CurrentVersion;
            }
            
            var data = await GetVersionInfo().ConfigureAwait(false);

            // A failed load leaves the store untouched, so an earlier required-update lock still
            // holds.
            if (data == null)
            {
                _logger.Debug("Loading failed");
                if (IsAppLocked)
                    return CheckVersionResult.BlockedAndCheckFailed;

                return CheckVersionResult.CurrentVersion;
            }

            if (data.UpdateStatus == UpdateStatusEnum.UpdateRequired)
            {
                _logger.Debug("A newer version is required.");
                _localStore.SetValue(data);
                return CheckVersionResult.UpdateRequired;
            }

            if (data.LatestVersion == null)
            {
                // Clearing the store here lifts any earlier lock.
                _localStore.SetValue(null);
                return CheckVersionResult.CurrentVersion;
            }

            if (!Version.TryParse(data.LatestVersion, out var latestVersion))
            {
                _logger.Error("CheckVersion failed", null, "Reason", "latestVersion could not get parsed", "Value", data.LatestVersion ?? "null");
                _localStore.SetValue(null);
                return CheckVersionResult.CurrentVersion;
            }

            _localStore.SetValue(data);
            // Version compares component by component: installed 1.2.0 against latest 1.10.0
            // compares minor 2 with 10, giving UpdateAvailable.
            if (AppInfo.Version < latestVersion)
            {
                _logger.Debug("A newer version is available");
                return CheckVersionResult.UpdateAvailable;
            }

            _logger.Debug("Latest version is installed");
            return CheckVersionResult.CurrentVersion;
        }

        /// <summary>
        /// Static, so it needs only a store and no helper instance.
        /// </summary>
        public static bool GetIsAppLocked(IStoreSingleData<ProduktVersionResponse> localStore)
        {
            var item = localStore.GetValue();
            if (item == null)
                return false;

            return item.UpdateStatus == UpdateStatusEnum.UpdateRequired;
        }

        private async Task<ProduktVersionResponse> GetVersionInfo()
        {
            var result = await _versionController.LoadVersionInfo().ConfigureAwait(false);
            return result;
        }
        #endregion

        public enum CheckVersionResult
        {
            CurrentVersion = 0,
            UpdateAvailable = 1,
            UpdateRequired = 2,
            /// <summary>
            /// The two Blocked results occur only when a lock is stored and no fresh data could be
            /// read.
            /// </summary>
            BlockedAndCheckFailed = 3,
            BlockedAndOffline = 4
        }
    }
}
