/*
 * Runs one app-wide data sync at a time and shares it among concurrent callers: SyncAsync starts
 * SyncInternalSync only when no run is pending, and every caller awaits that same task.
 * SyncInternalSync starts the location update and, when online, five further loaders in parallel,
 * then folds their outcomes into one SyncResult. On failure it starts the retry that matches the
 * result. The retries call SyncAsync again, so they join or start runs through the same shared
 * task. Three flags stop a second retry of the same kind while one is pending, and IsSyncActive
 * stays true from the start of a run until a caller clears the shared task.
 */
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Models;
using AppToolsV3.Services;
using BrameLor.Sync.Api;
using BrameLor.Sync.Api.Controller;
using static BrameLor.Sync.Models.SyncMessageEvents;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace BrameLor.Sync.Controller
{
    public sealed class SyncController
    {
        #region Fields

        private static readonly Logger _logger = new Logger();
        private readonly object _syncLock = new object();
        private readonly LocationsController _locationsController = new LocationsController();
        /// <summary>
        /// Each flag is true while a retry of its kind is pending; SyncInternalSync checks it so
        /// that repeated failures do not stack loops or subscriptions.
        /// </summary>
        private bool _offlineRetryActive;
        private bool _errorRetryActive;
        private bool _dataNotReadyRetryActive;
        /// <summary>
        /// Holds the run in progress, or null. It is read and written only under _syncLock, so
        /// callers arriving during a run get this task instead of starting another.
        /// </summary>
        private Task<SyncResult> _syncTask;

        #endregion Fields

        #region Properties

        public static SyncController Instance { get; } = new SyncController();
        public bool IsSyncActive { get; private set; }

        #endregion Properties

        #region Constructors

        private SyncController()
        {
        }

        #endregion Constructors

        #region Methods

        public async Task<SyncResult> SyncAsync()
        {
            _logger.Debug(Environment.NewLine.Times(2) + "Sync gestartet");
            // Old forecast entries are pruned on every call, including calls that only join a run
            // already in progress.
            WeatherDataDBController.RemoveOldData();

            Task<SyncResult> syncTask;
            lock (_syncLock)
                syncTask = _syncTask ?? (_syncTask = SyncInternalSync());
            SyncResult result;
            try
            {
                result = await syncTask.ConfigureAwait(false);
            }
            catch
            {
                // On failure the task is cleared just as on success, so the next call starts a
                // fresh run, but SyncDoneEvent is not sent and the exception reaches every
                // awaiting caller.
                lock (_syncLock)
                    if (_syncTask == syncTask)
                    {
                        _syncTask = null;
                        IsSyncActive = false;
                    }
                throw;
            }

            // Only the first caller to resume clears the shared task and raises SyncDoneEvent.
            // Later callers find it cleared or replaced and just return the same result, so the
            // event fires once per run.
            lock (_syncLock)
                if (_syncTask == syncTask)
                {
                    _syncTask = null;
                    IsSyncActive = false;
                    SyncDoneEvent.Send(this, result);
                    _logger.Debug($"Sync-Result: {result.ToString()}");
                }

            return result;
        }

        private async Task<SyncResult> SyncInternalSync()
        {
            IsSyncActive = true;
            var updateAllLocationDataResult = SyncResult.Successful;
            var result = SyncResult.Successful;

            SyncStartedEvent.Send(this);

            var tasks = new List<Task<bool>>
            {
                _locationsController.UpdateAllLocationData().ContinueWith(task =>
                {
                    updateAllLocationDataResult = task.Result;
                    return task.Result == SyncResult.Successful;
                })
            };

            if (ConnectionService.Instance.Connection == ConnectionState.Online)
            {
                tasks.Add(new SpruchDefinitionController().LoadSpruchDefinitionenAsync());
                tasks.Add(new SpruchFarbschemaController().LoadSpruchFarbschemasAsync());
                tasks.Add(new WerbeanzeigenController().LoadWerbeanzeigenAsync());
                tasks.Add(new WerbeanzeigenController().LoadZeitplanungenAsync());
                tasks.Add(new WerbeanzeigenController().PushClicks());
            }
            else
            {
                // When offline only the location update runs, and this preset makes the run report
                // Offline whatever that update returns.
                result = SyncResult.Offline;
            }

            var results = await Task.WhenAll(tasks).ConfigureAwait(false);
            result = GetSyncResult();

            if (result == SyncResult.Successful)
            {
                // Pictures are fetched only after a fully successful run.
                new WerbeanzeigenBilderController().LoadPictures();
            }
            else
            {
                // The retry a run starts calls SyncAsync, and those later runs return here with
                // the matching flag still set, so repeated failures do not start a second loop.
                switch (result)
                {
                    case SyncResult.UnknownError:
                        if (!_errorRetryActive)
                            ErrorRetry();
                        break;
                    case SyncResult.DataNotReady:
                        if (!_dataNotReadyRetryActive)
                            DataNotReadyRetry();
                        break;
                    case SyncResult.Offline:
                        if (!_offlineRetryActive)
                            OfflineRetry();
                        break;
                    case SyncResult.Successful:
                    case SyncResult.AlreadySyncing:
                        break;

                    // Any other value throws, which faults the run and reaches callers through the
                    // catch in SyncAsync.
                    default:
                        throw new NotImplementedException(result.ToString());
                }
            }
            return result;

            // Offline wins first, then the location result, then any loader returning false.
            // Example: online, location Successful and one loader false gives UnknownError;
            // online, location DataNotReady and one loader false gives DataNotReady.
            SyncResult GetSyncResult()
            {
                if (result != SyncResult.Successful)
                    return result;

                result = updateAllLocationDataResult;
                if (result != SyncResult.Successful)
                    return result;

                if (results.Any(x => !x))
                    return SyncResult.UnknownError;

                return SyncResult.Successful;
            }
        }

        /// <summary>
        /// Loops in the background: wait SyncDataNotReadyRetryInterval, sync, and repeat while the
        /// result stays DataNotReady. Any other result ends the loop, and that run may start its
        /// own retry.
        /// </summary>
        private void DataNotReadyRetry()
        {
            Task.Run(async () =>
            {
                _dataNotReadyRetryActive = true;
                do
                {
                    await Task.Delay(SyncStaticValues.SyncDataNotReadyRetryInterval).ConfigureAwait(false);
                    _logger.Debug("Retry data not ready");
                }
                while (await SyncAsync().ConfigureAwait(false) == SyncResult.DataNotReady);

                _logger.Debug("No longer data not ready");
                _dataNotReadyRetryActive = false;
            });
        }

        /// <summary>
        /// Same loop as DataNotReadyRetry, repeating while the result is UnknownError and waiting
        /// SyncErrorRetryInterval between attempts.
        /// </summary>
        private void ErrorRetry()
        {
            Task.Run(async () =>
            {
                _errorRetryActive = true;
                do
                {
                    await Task.Delay(SyncStaticValues.SyncErrorRetryInterval).ConfigureAwait(false);
                    _logger.Debug("Retry error");
                }
                while (await SyncAsync().ConfigureAwait(false) == SyncResult.UnknownError);

                _logger.Debug("No longer error");
                _errorRetryActive = false;
            });
        }

        /// <summary>
        /// Waits for connectivity changes instead of polling, and each change triggers a sync. The
        /// subscription stays while the result is Offline; any other result removes it and clears
        /// the flag, even an error that then starts its own retry.
        /// </summary>
        private void OfflineRetry()
        {
            _offlineRetryActive = true;
            MessagingEvents.ConnectivityChanged.Subscribe(this, async () =>
            {
                if (await SyncAsync().ConfigureAwait(false) == SyncResult.Offline)
                {
                    _logger.Debug("Immer noch offline");
                    return;
                }

                MessagingEvents.ConnectivityChanged.Unsubscribe(this);
                _offlineRetryActive = false;
            });
        }

        #endregion Methods

        #region Enums

        public enum SyncResult
        {
            Successful,
            AlreadySyncing,
            Offline,
            UnknownError,
            DataNotReady
        }

        #endregion Enums
    }
}
