/*
 * Runs one full data sync at a time and reports its outcome through events, a last-sync timestamp
 * and a stored SyncEntry. A sync starts a batch of load tasks in parallel: the shared base loads
 * and whatever derived classes supply through GetSyncTasks. It finishes when every task completes
 * or when a task ends it early through a shared TaskCompletionSource. If a token renewal occurred,
 * a failed run is retried once. SyncVersionen offers derived classes a pull, push, pull sequence
 * that refreshes local version entries before each pull round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AppToolsV3.Api;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.Logging;
using static AppToolsV3.Models.MessagingEvents;
using AppToolsV3.Services;
using AppToolsV3.Sync.Controller.DB;

namespace AppToolsV3.Sync
{
    public abstract partial class SyncController
    {
        #region Properties

        /// <summary>
        /// Guards against overlapping syncs; it is set before the work starts and reset on both the
        /// normal path and the exception path.
        /// </summary>
        public bool IsSyncActive { get; protected set; }

        /// <summary>
        /// Each task's bool counts as its success; a single false fails the whole sync.
        /// </summary>
        protected abstract IEnumerable<Task<bool>> GetSyncTasks(bool isLogin, bool isRetry);
        /// <summary>
        /// Called before every pull round in GetMaxVersions; returning false aborts that round.
        /// </summary>
        protected abstract Task<bool> LoadVersionen();
        #endregion



        #region API-Funktionen
        // =======================================
        //          PUBLIC
        // =======================================

        public async Task<SyncResult> SyncAsync(bool isLogin = false)
        {
            // Offline is checked first, so an offline call returns Offline even while a sync is
            // running.
            if (ConnectionService.Instance.Connection != ConnectionState.Online)
            {
                return SyncResult.Offline;
            }

            if (IsSyncActive)
            {
                return SyncResult.AlreadySyncing;
            }

            try
            {
                IsSyncActive = true;
                _logger.Debug("Sync gestartet");
                ReloadStartedEvent.Send(this);
                var ret = await SyncAsyncInternal().ConfigureAwait(false);
                // The timestamp is updated whatever the result; the stored SyncEntry counts as
                // successful only for Successful.
                StaticValues.LastSyncTimeUTC = DateTime.UtcNow;
                _logger.Debug($"Sync abgeschlossen ({ret})");
                IsSyncActive = false;
                ReloadFinishedEvent.Send(this, ret);
                SyncEntryDBController.AddEntry(new SyncEntry { SyncTime = DateTime.UtcNow, WasSuccessful = ret == SyncResult.Successful });
                return ret;

                #region Local Function
                // isRetry is true only for the single retry after a token renewal.
                async Task<SyncResult> SyncAsyncInternal(bool isRetry = false)
                {
                    var startTime = DateTime.Now;
                    try
                    {
                        // On login the first-login data is loaded sequentially before the parallel
                        // batch, and the base-table block below is skipped.
                        if (isLogin)
                        {
                            var firstSync = await LoadFirstLoginData().ConfigureAwait(false);
                            if(firstSync != SyncResult.Successful)
                                return firstSync;
                        }


                        // Starts as Valid and is overwritten by LoadUserTask. On login that task
                        // isn't added, so it stays Valid and no retry can occur.
                        var tokenValidity = UserDataController.TokenValidity.Valid;
                        // Lets a running task end the sync with a specific result (TokenInvalid or
                        // MRNotParticipating) without waiting for the rest.
                        var breakTcs = new TaskCompletionSource<SyncResult>();
                        var allSyncTasks = new List<Task<bool>>();
                        #region Basis-Tabellen
                        if (!isLogin)
                        {
                            allSyncTasks.Add(new BetriebController().LoadBetriebAsync());
                            allSyncTasks.Add(new SeltefenController().LoadSeltefenData());
                            allSyncTasks.Add(LoadUserTask());
                            // The MR check is not repeated on the retry.
                            if (!isRetry)
                                allSyncTasks.Add(LoadMRTask());
                        }
                        #endregion

                        #region App-Spezifisch
                        {
                            var syncTasks = GetSyncTasks(isLogin, isRetry);
                            allSyncTasks.AddRange(syncTasks);
                        }
                        #endregion

                        var allTask = Task.WhenAll(allSyncTasks);
                        var breakTask = breakTcs.Task;
                        // Resumes when either every task has finished or a break result has been
                        // set.
                        await Task.WhenAny(allTask, breakTask).ConfigureAwait(false);
                        if (allTask.IsCompleted)
                        {
                            // Completes the break task so that later TrySetResult calls have no
                            // effect.
                            breakTcs.TrySetCanceled();
                            bool[] allSync;
                            bool isSuccess;
                            // WhenAll faults if any task threw; reading Result would then rethrow,
                            // so this case is handled without it.
                            if (allTask.Exception != null)
                            {
                                _logger.Error("allTask hat eine Exception",allTask.Exception);
                                allSync = Array.Empty<bool>();
                                isSuccess = false;
                            }
                            else
                            {
                                allSync = allTask.Result;
                                // For example, [true, false, true] gives false and later logs one
                                // failed operation. An empty task list counts as success.
                                isSuccess = allSync.All(x => x);
                            }

                            
                            if(!isSuccess)
                            {
                                // Retries only once, because the recursive call passes isRetry =
                                // true.
                                if (!isRetry && tokenValidity == UserDataController.TokenValidity.Renewed)
                                {
                                    _logger.Debug("Retry weil Token veraltet war");
                                    return await SyncAsyncInternal(true).ConfigureAwait(false);
                                }

                                // allSync is empty only in the exception case, so the count is
                                // skipped there.
                                if(allSync.Length > 0) _logger.Debug($"Fehler beim Laden! {allSync.Count(x => !x)} Vorgänge fehlgeschlagen.");
                                return SyncResult.UnexspectedError;
                            }

                            _logger.Debug("Alle geladen!");
                            _logger.Debug($"Gesamtdauer: {(DateTime.Now-startTime).TotalSeconds:N3} s");
                            
                            
                            return SyncResult.Successful;
                        }
                        else
                        {
                            // The break result is returned, and the remaining tasks are not
                            // awaited here.
                            return await breakTask.ConfigureAwait(false);
                        }

                        #region Local Funktions
                        async Task<bool> LoadUserTask()
                        {
                            var returnValue = await new UserDataController().LoadUserDataCheckTokenAsync().ConfigureAwait(false);
                            tokenValidity = returnValue.tokenValidity;
                            if (tokenValidity == UserDataController.TokenValidity.Invalid)
                            {
                                // sonst läuft ja die Anwendung kurz durch!
                                breakTcs.TrySetResult(SyncResult.TokenInvalid);
                            }
                            // Success means user data came back. An Invalid token also ends the
                            // whole sync with TokenInvalid.
                            return returnValue.userData != null;
                        }
                        async Task<bool> LoadMRTask()
                        {
                            var result = await LoadMRData().ConfigureAwait(false);
                            if (result == SyncResult.MRNotParticipating)
                            {
                                // Ends the sync with MRNotParticipating while this task itself
                                // reports failure.
                                breakTcs.SetResult(SyncResult.MRNotParticipating);
                                return false;
                            }

                            return result == SyncResult.Successful;
                        }
                        #endregion
                    }
                    catch (Exception e)
                    {
                        // Any exception becomes UnexspectedError, so SyncAsync still resets its
                        // flag, sends the finished event and stores an entry.
                        _logger.Error("SyncAsyncInternal", e);
                        return SyncResult.UnexspectedError;
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                // Reached only if the event sends, logging or entry storage throw. The flag is
                // reset and a failed entry is stored, but no finished event is sent.
                _logger.Error("SyncAsync",e);
                _logger.Debug("Sync abgeschlossen");
                IsSyncActive = false;
                SyncEntryDBController.AddEntry(new SyncEntry { SyncTime = DateTime.UtcNow, WasSuccessful = false });
                return SyncResult.UnexspectedError;
            }
        }

        /// <summary>
        /// Runs pull, push and pull again, each step stopping at the first failure, then calls
        /// onSuccess or onFailed according to the overall result.
        /// </summary>
        protected async Task<bool> SyncVersionen(string name, List<Func<Task<bool>>> pushes, List<Func<Task<bool>>> pulls, Action onSuccess = null, Action onFailed = null)
        {
            var startTime = DateTime.Now;
            _logger.Debug($"Sync {name} gestartet");
            var ret = await SendAndReceive().ConfigureAwait(false);
            _logger.Debug($"Sync {name} abgeschlossen");
            _logger.Debug($"Gesamtdauer: {(DateTime.Now-startTime).TotalSeconds:N3} s");
            if (ret) onSuccess?.Invoke();
            else onFailed?.Invoke();
            
            return ret;


            async Task<bool> SendAndReceive()
            {
                // Pulling before pushing brings local data up to the server versions. The second
                // round reloads versions and pulls again after the push.
                if (!await GetMaxVersions(pulls).ConfigureAwait(false)) return false;
                if (!await Send(pushes).ConfigureAwait(false)) return false;
                if (!await GetMaxVersions(pulls).ConfigureAwait(false)) return false;

                return true;
            }

        }

        /// <summary>
        /// Shared by every instance and by the static helpers.
        /// </summary>
        private static readonly Logger _logger = new Logger();
        #endregion

        #region Funktionen

        // =======================================
        //          PRIVATE
        // =======================================
        private async Task<bool> GetMaxVersions(List<Func<Task<bool>>> pulls)
        {
            // Fresh server versions must be loaded before the pulls, which depend on the version
            // entries written by SyncVersionen.
            if(!await LoadVersionen().ConfigureAwait(false)) return false;

            // Vrsionsliste neu auswerten. Das geht viel schneller, 
            // als jedesmal bei jedem einzelnen Datensatz Versionen zu suchen, 
            // zu prüfen und dann wieder einzutragen.
            // Das hält den GUI-Thread frei!
            SyncVersionen();


            // paralles Ausführen
            var pullTasks = new List<Task<bool>>();
            // Every Func is invoked here, so all pulls start at once, and WhenAll waits for all of
            // them even when one fails early.
            pullTasks.AddRange(pulls.Select(x => x()));
            var allPulls = await Task.WhenAll(pullTasks).ConfigureAwait(false);
            if (!allPulls.All(x => x))
            {
                var anz = allPulls.Count(x => !x);
                _logger.Debug($"{anz} Pulls fehlgeschlagen");
                return false;
            }

            // Pending pull updates are flushed only when every pull succeeded.
            PullUpdateHelper.FlushPendingPullUpdates();
            
            return true;
        }
        /// <summary>
        /// Starts every push at once and succeeds only if each one returns true, logging how many
        /// failed.
        /// </summary>
        internal static async Task<bool> Send(List<Func<Task<bool>>> pushes)
        {
            // paralles Ausführen
            var pushTasks = new List<Task<bool>>();
            pushTasks.AddRange(pushes.Select(x => x()));
            var allPushes = await Task.WhenAll(pushTasks).ConfigureAwait(false);
            if (!allPushes.All(x => x))
            {
                var anz = allPushes.Count(x => !x);
                _logger.Debug($"{anz} Pushes fehlgeschlagen");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies each stored type's server version into its VersionEntry, creating the entry when
        /// it is missing. For example, a model with Version 5 and no matching entry becomes a new
        /// entry with CurrentServerVersion 5. Entries without a model are left unchanged.
        /// </summary>
        internal static void SyncVersionen()
        {
            var versions = VersionEntryDBController.GetAll().ToList();

            foreach (var model in SyncTypeVersionModelDBController.GetAll())
            {
                // Linear search over the list loaded once above, rather than a database query per
                // model.
                var entry = versions.Find(x => x.Tabelle == model.Type);
                if (entry == null)
                {
                    entry = new VersionEntry();
                    entry.Tabelle = model.Type;
                }
                entry.CurrentServerVersion = model.Version;

                VersionEntryDBController.Upsert(entry);
            }
            
        }
        #endregion
    }
}
