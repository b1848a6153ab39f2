/*
 * Keeps a local LiteDB collection of T in step with a server, using the Version stored on each
 * item as a change marker. Pushing sends local changes: items at version 0 are created, items at
 * long.MaxValue are updated and items at -1 are deleted on the server, and the server replies
 * replace the local copies. Pulling asks for changes after the last known version for the
 * configured SyncType and queues the reply with PullUpdateHelper, so that HandlePullData merges it
 * later and settles conflicts by comparing GeaendertAm timestamps. Each push kind and the version
 * pull add or clear an error entry for their SyncType and request kind, so a failure stays on
 * record until a later run succeeds.
 */
using AppToolsV3.Api;
using AppToolsV3.Helpers.Extensions;
using AppToolsV3.Logging;
using AppToolsV3.Sync.DTOs;

using DATEN;

using LiteDB;

using ServiceStack;
using System.Linq;
using ServiceStack.Text;
using Xamarin.Essentials;
using AppToolsV3.LocalDB.LiteDB;
using AppToolsV3.Data.LocalDB.LiteDB;
using AppToolsV3.Sync.Controller.DB;

using static ServiceStack.Diagnostics.Events;


using System.Collections.Generic;
using System.Threading.Tasks;
using System;

namespace AppToolsV3.Sync
{
    /// <summary>
    /// Base for per-type sync controllers. T must expose a Version through IVersion, and all
    /// behaviour comes from the SyncConfig given to the constructor.
    /// </summary>
    public abstract class BaseSyncController<T> : BaseController
        where T : IVersion
    {
        /// <summary>
        /// Collection, request factories and callbacks that a derived controller supplies. The
        /// three Get*Request delegates are invoked without a null check, while the On* hooks and
        /// ValidateBeforeUpsert are optional.
        /// </summary>
        public class SyncConfig
        {
            /// <summary>
            /// Local store that is both the source of pending pushes and the target of pulled data.
            /// Items are addressed in it by GetId() wrapped in a BsonValue.
            /// </summary>
            public ILiteCollection<T>            Collection              { get; set; }
            /// <summary>
            /// Key for request error entries and for the PullUpdateHelper queue, and, cast to int,
            /// the id of the VersionEntry that PullAsync reads.
            /// </summary>
            public SyncType                     Type                    { get; set; }
            public Func<T, IReturn<T>>          GetCreateRequest        { get; set; }
            public Func<T, IReturn<T>>          GetUpdateRequest        { get; set; }
            public Func<T, ISuccessReturn>      GetDeleteRequest        { get; set; }
            /// <summary>
            /// Receives the original local item first and the server result second, after the store
            /// already holds the result.
            /// </summary>
            public Action<T, T>                 OnPushedCreate          { get; set; }
            public Action<T, T>                 OnPushedUpdate          { get; set; }
            public Action<T>                    OnPushedDelete          { get; set; }
            /// <summary>
            /// Filter for pulled inserts and updates. An item that returns false is left out of the
            /// store write and out of the OnPulled callbacks. Null accepts every item.
            /// </summary>
            public Func<T, bool>                ValidateBeforeUpsert    { get; set; }

            /// <summary>
            /// Run after the batch write, once for each item that passed validation. The delete
            /// hook runs for every listed item, whether or not it existed locally.
            /// </summary>
            public Action<T>                   OnPulledCreate           { get; set; }
            public Action<T>                   OnPulledUpdate           { get; set; }
            public Action<T>                   OnPulledDelete           { get; set; }
            public SyncConfig()
            {

            }
        }

        #region Properties

        #endregion

        #region Private Fields

        static readonly Logger _logger = new Logger();

        #endregion

        #region Public Properties

        /// <summary>
        /// Set once by the constructor. Every sync step reads the collection, the type and the
        /// hooks from it.
        /// </summary>
        public SyncConfig Config { get; }

        #endregion

        #region Constructors

        protected BaseSyncController(DATEN.BaseService service, SyncConfig config) : base(service)
        {
            this.Config = config;
        }
        #endregion

        /// <summary>
        /// Starts the create, update and delete pushes together and returns true only if all three
        /// report true. Each of them already writes its own error entry, so this method only adds a
        /// debug line.
        /// </summary>
        protected async Task<bool> PushAsync()
        {
            string typeName = typeof(T).Name;

            var tasks = new List<Task<bool>>()
                        {
                            PushCreateAsync(),
                            PushUpdateAsync(),
                            PushDeleteAsync()
                        };

            var results = await Task.WhenAll(tasks).ConfigureAwait(false);

            bool pushed = results.All(x => x);
            if (!pushed)
            {
                _logger.Debug($"Push für {typeof(T).Name} fehlgeschlagen");
            }

            return pushed;
        }
        /// <summary>
        /// Wraps the batch create in error bookkeeping. Success clears the PushCreate error entry
        /// for Config.Type, and failure stores one with countFailed, which the local function below
        /// sets from its results before the entry is written.
        /// </summary>
        protected async Task<bool> PushCreateAsync()
        {
            string requestPath = null;
            int countFailed = 0;
            bool pushed = await PushCreateInternalAsync().ConfigureAwait(false);

            if (pushed)
            {
                TypeRequestErrorEntryDBController.RemoveRequestError(Config.Type, TypeRequestErrorEntry.RequestError.RequestType.PushCreate);
            }
            else
            {
                TypeRequestErrorEntryDBController.AddRequestError(Config.Type,
                                                           new TypeRequestErrorEntry.RequestError()
                                                           {
                                                               Type = TypeRequestErrorEntry.RequestError.RequestType.PushCreate,
                                                               Funktionspfad = requestPath,
                                                               CountFailed = countFailed
                                                           });

               
                _logger.Debug($"Push für {typeof(T).Name} fehlgeschlagen");
            }

            return pushed;

            // Sends every item still at version 0 in parallel. A single failed item makes the
            // whole batch false, and an exception is logged and also reported as false. Example: 5
            // pending items with 1 rejected give countFailed 1, countCreated 4 and a result of
            // false.
            async Task<bool> PushCreateInternalAsync()
            {
                string typeName = typeof(T).Name;
                int countCreated = 0;

                try
                {
                    // Skip 0 and a limit of int.MaxValue read every matching item in one query.
                    var itemsToCreate = Config.Collection.Find(x => x.Version == 0L, 0, int.MaxValue).ToList();

                    var tasks = new List<Task<bool>>();
                    foreach (var item in itemsToCreate)
                    {
                        tasks.Add(this.PushCreateInternalAsync(item));
                    }

                    var results = await Task.WhenAll(tasks).ConfigureAwait(false);
                    countFailed = results.Count(x => !x);
                    countCreated = results.Length - countFailed;

                    if (countCreated > 0)
                    {
                        _logger.Debug($"Push: {typeName}: Created {countCreated} entries");
                    }

                    return results.All(x => x);
                }
                catch (Exception e)
                {
                    _logger.Error("Fehler in PushCreateAsync", e,
                                        "Type", typeName,
                                        "Count created", countCreated);
                    return false;
                }
            }
        }

        /// <summary>
        /// Creates one item on the server and swaps in the server's copy. A null response with HTTP
        /// 409 Conflict counts as already created: the local item is set to version 1 so it is no
        /// longer picked up as pending, and true is returned. Any other null response leaves the
        /// item at version 0 for the next push.
        /// </summary>
        private async Task<bool> PushCreateInternalAsync(T item)
        {
            string typeName = typeof(T).Name;

            var request = Config.GetCreateRequest(item);
            var requestResult = await PostDataWithResultAsync(request).ConfigureAwait(false);
            var result = requestResult.ResponseItem;

            if (result is null)
            {
                if (requestResult.Message?.StatusCode == System.Net.HttpStatusCode.Conflict)
                {
                    _logger.Warn("Element bereits erzeugt", null, "Typ", typeof(T).Name, "Id", item.GetId());
                    item.Version = 1L;

                    Config.Collection.Update(item);
                    return true;
                }
                else
                {
                    _logger.Debug($"Push: Create für {typeName} mit Id '{item.GetId()}' fehlgeschlagen");
                    return false;
                }
            }

            // A returned version of 0 is raised to 1; otherwise the stored result would match the
            // pending-create query again and be sent a second time.
            if(result.Version == 0L)
            {
                result.Version = 1L;
            }

            // The local draft is removed by its own id and the result is inserted fresh, so the
            // stored document is exactly the server result, including its id.
            Config.Collection.Delete(new BsonValue(item.GetId()));
            Config.Collection.Insert(result);

            Config.OnPushedCreate?.Invoke(item, result);
            return true;
        }

        /// <summary>
        /// Same bookkeeping as PushCreateAsync, for the PushUpdate kind. Here requestPath receives
        /// the type name of the first failing request, so the error entry names that request.
        /// </summary>
        protected async Task<bool> PushUpdateAsync()
        {
            string requestPath = null;
            int countFailed = 0;

            bool pushed = await PushUpdateInternalAsync().ConfigureAwait(false);
            if (pushed)
            {
                TypeRequestErrorEntryDBController.RemoveRequestError(Config.Type, TypeRequestErrorEntry.RequestError.RequestType.PushUpdate);
            }
            else
            {
                TypeRequestErrorEntryDBController.AddRequestError(Config.Type,
                                                           new TypeRequestErrorEntry.RequestError()
                                                           {
                                                               Type = TypeRequestErrorEntry.RequestError.RequestType.PushUpdate,
                                                               Funktionspfad = requestPath,
                                                               CountFailed = countFailed
                                                           });
                _logger.Debug($"Push für {typeof(T).Name} fehlgeschlagen");
            }

            return pushed;

            async Task<bool> PushUpdateInternalAsync()
            {
                string typeName = typeof(T).Name;
                int countUpdated = 0;

                try
                {
                    // long.MaxValue marks locally edited items that wait to be sent.
                    var itemsToUpdate = Config.Collection.Find(x => x.Version == long.MaxValue, 0, int.MaxValue).ToList();

                    var tasks = new List<Task<bool>>();
                    foreach (var item in itemsToUpdate)
                    {


                        // Each update runs on the thread pool through Task.Run, so the items are
                        // sent concurrently and WhenAll below waits for all of them.
                        tasks.Add(System.Threading.Tasks.Task.Run(() => UpdateItem(item)));

                        async Task<bool> UpdateItem(T item)
                        {
                            var request = Config.GetUpdateRequest(item);

                            var requestResult = await PutDataWithResultAsync(request).ConfigureAwait(false);

                            var result = requestResult.ResponseItem;

                            if (result is null)
                            {
                                // 404 Not Found means the server does not have the item, so it is
                                // created instead. That path swaps the local copy and fires
                                // OnPushedCreate, not OnPushedUpdate, and its result counts as
                                // this item's result.
                                if (requestResult.Message?.StatusCode == System.Net.HttpStatusCode.NotFound)
                                {
                                    return await PushCreateInternalAsync(item).ConfigureAwait(false);
                                }
                                else
                                {
                                    _logger.Debug($"Push: Update für {typeName} mit Id '{item.GetId()}' fehlgeschlagen");
                                    countFailed++;
                                    if (requestPath == null)
                                    {
                                        requestPath = request.GetType().FullName;
                                    }
                                    return false;
                                }
                            }

                            // Raised from 0 to 1 so the stored result is not picked up by the next
                            // create push.
                            if (result.Version == 0L)
                            {
                                result.Version = 1L;
                            }
                            // Written with Update because the item already exists under its id.
                            // The stored version becomes the server's in place of the pending
                            // marker.
                            Config.Collection.Update(result);
                            Config.OnPushedUpdate?.Invoke(item, result);
                            countUpdated++;


                            return true;
                        }
                    }

                    var results = await Task.WhenAll(tasks).ConfigureAwait(false);

                    if (countUpdated > 0)
                    {
                        _logger.Debug($"Push: {typeName}: Updated {countUpdated} entries");
                    }

                    return results.All(x => x);
                }
                catch (Exception e)
                {
                    _logger.Error("Fehler in PushUpdateAsync", e,
                                        "Type", typeName,
                                        "Count updated", countUpdated);
                    return false;
                }
            }
        }              
        /// <summary>
        /// Same bookkeeping for the PushDelete kind, with requestPath and countFailed filled in by
        /// the loop below.
        /// </summary>
        protected async Task<bool> PushDeleteAsync()
        {
            string requestPath = null;
            int countFailed = 0;
            bool pushed = await PushDelteInternalAsync().ConfigureAwait(false);
            if (pushed)
            {
                TypeRequestErrorEntryDBController.RemoveRequestError(Config.Type, TypeRequestErrorEntry.RequestError.RequestType.PushDelete);
            }
            else
            {
                TypeRequestErrorEntryDBController.AddRequestError(Config.Type,
                                                           new TypeRequestErrorEntry.RequestError()
                                                           {
                                                               Type = TypeRequestErrorEntry.RequestError.RequestType.PushDelete,
                                                               Funktionspfad = requestPath,
                                                               CountFailed = countFailed
                                                           });
                _logger.Debug($"Push für {typeof(T).Name} fehlgeschlagen");
            }

            return pushed;

            // Unlike create and update, deletes are sent one after another. A failed item stays at
            // version -1 and is retried by a later push, while a successful one is removed locally
            // and passed to OnPushedDelete. The result is false if any delete failed or if an
            // exception stops the loop; items after that point are left for the next run.
            async Task<bool> PushDelteInternalAsync()
            {
                string typeName = typeof(T).Name;
                bool wasSuccessful = true;
                int countDeleted = 0;
                try
                {
                    // Version -1 marks items deleted locally that still exist on the server.
                    var itemsToDelete = Config.Collection.Find(x => x.Version == -1L, 0, int.MaxValue).ToList();

                    foreach (var item in itemsToDelete)
                    {
                        var request = Config.GetDeleteRequest(item);
                        var success = await DeleteDataAsync(request).ConfigureAwait(false);
                        if (!success)
                        {
                            _logger.Debug($"Push: Delete für {typeName} mit Id '{item.GetId()}' fehlgeschlagen");
                            wasSuccessful = false;
                            countFailed++;
                            if (requestPath == null)
                            {
                                requestPath = request.GetType().FullName;
                            }
                        }
                        else
                        {
                            Config.Collection.Delete(new BsonValue(item.GetId()));
                            Config.OnPushedDelete?.Invoke(item);
                            countDeleted++;
                        }

                    }
                }
                catch (Exception e)
                {
                    _logger.Error("Fehler in PushDeleteAsync", e,
                                        "Type", typeName,
                                        "Count deleted", countDeleted);
                    return false;
                }

                if (countDeleted > 0)
                {
                    _logger.Debug($"Push: {typeName}: Deleted {countDeleted} entries");
                }

                return wasSuccessful;
            }
        }

        /// <summary>
        /// Fetches changes and, when there are any, queues their merge under the returned version
        /// instead of merging here. Null results (already up to date) only clear the PullVersion
        /// error. A failed pull stores the request's type name as the error path.
        /// </summary>
        protected async Task<bool> PullAndHandleAsync<TReturn>(TReturn versionRequest) where TReturn : IReturn<List<T>>, IVersionRequest
        {
            var (success, results, version) = await PullAsync(versionRequest).ConfigureAwait(false);

            if (success)
            {
                if(results != null)
                {
                    PullUpdateHelper.AddUpdate(
                        Config.Type,
                        version,
                        () => HandlePullData(results));
                }
                TypeRequestErrorEntryDBController.RemoveRequestError(Config.Type, TypeRequestErrorEntry.RequestError.RequestType.PullVersion);
            }
            else
            {
                TypeRequestErrorEntryDBController.AddRequestError(Config.Type,
                                                           new TypeRequestErrorEntry.RequestError()
                                                           {
                                                               Type = TypeRequestErrorEntry.RequestError.RequestType.PullVersion,
                                                               Funktionspfad = versionRequest.GetType().FullName,                                                              
                                                           });
            }

            
            return success;
        }

        /// <summary>
        /// Merges a server batch into the collection. Each server item is sorted into an insert,
        /// update or delete list by comparing it with a snapshot of the local items keyed by
        /// GetId(); Vorgang "D" marks a server delete. The lists are then written in that order:
        /// inserts, updates, deletes.
        /// </summary>
        protected void HandlePullData(List<T> results)
        {
            // Applied to every pulled item before it is compared or stored.
            results.ForEach(x => x.SetBaseVersion());

            string typeName = typeof(T).Name;

            var itemsToInsert = new List<T>();
            var itemsToUpdate = new List<T>();
            var itemsToDelete = new List<T>();

            // The snapshot is taken once before the loop, and every merge decision below uses it.
            var localItems = Config.Collection.FindAll().ToDictionary(x => x.GetId());
            var localIds = new HashSet<object>(localItems.Keys);
            results.ForEach(serverItem =>
            {
                var id = serverItem.GetId();
                // An unknown id is inserted unless the server reports it deleted. A delete for an
                // item that was never stored locally is dropped.
                if (!localIds.Contains(id))
                {
                    if (serverItem.Vorgang != "D")
                    {
                        itemsToInsert.Add(serverItem);
                    }
                    return;
                }

                var localItem = localItems[id];
                // A locally changed item keeps its local state when MustPreferLocalItem says so,
                // and the server item is then not written.
                if (localItem.GetIsChanged() && MustPreferLocalItem())
                {
                    if (serverItem.Vorgang == "D")
                    {
                        // Items whose runtime type is named NotizDto are the exception: a server
                        // delete removes them even when they were changed locally.
                        if (serverItem.GetType().Name == "NotizDto")
                        {
                            itemsToDelete.Add(serverItem);
                            return;
                        }

                        // For other types the changed local item survives the server delete;
                        // SetCreated is applied to it and the local copy is saved.
                        localItem.SetCreated();
                        Config.Collection.Update(localItem);
                    }
                    return;
                }

                if (serverItem.Vorgang == "D")
                {
                    itemsToDelete.Add(serverItem);
                    return;
                }

                itemsToUpdate.Add(serverItem);

                // The local item wins when either timestamp is missing or equals
                // DateTime.MinValue, or when the local one is the same as or newer than the
                // server's. Example: server 10:00 and local 10:05 give true, so the server change
                // is skipped. Server 10:05 and local 10:00 give false, so the server item is
                // updated or deleted as usual.
                bool MustPreferLocalItem()
                {
                    var serverDate = GetGeaendertAm(serverItem);
                    if ((serverDate ?? DateTime.MinValue) == DateTime.MinValue)
                    {
                        return true;
                    }
                    var localDate = GetGeaendertAm(localItem);
                    if ((localDate ?? DateTime.MinValue) == DateTime.MinValue)
                    {
                        return true;
                    }
                    if (localDate >= serverDate)
                    {
                        return true;
                    }

                    return false;
                }
            });

            InsertItems(itemsToInsert);
            UpdateItems(itemsToUpdate);
            DeleteItems(itemsToDelete);

            // Without a validator every item passes.
            bool ValidateBeforeUpsert(T x) => Config.ValidateBeforeUpsert?.Invoke(x) ?? true;

            // Upsert accepts ids that already exist in the collection instead of failing on them.
            // Its returned count is what gets logged as created entries.
            void InsertItems(List<T> items)
            {
                if (Config.ValidateBeforeUpsert != null)
                {
                    items = items.Where(x => ValidateBeforeUpsert(x)).ToList();
                }

                var createdCount = Config.Collection.Upsert(items);
                if (createdCount > 0)
                {
                    _logger.Debug($"Pull: {typeName}: Created {createdCount} entries");
                }

                if (Config.OnPulledCreate != null)
                {
                    items.ForEach(x => Config.OnPulledCreate(x));
                }
            }

            void UpdateItems(List<T> items)
            {
                if (Config.ValidateBeforeUpsert != null)
                {
                    items = items.Where(x => ValidateBeforeUpsert(x)).ToList();
                }
                // Update only affects ids that are already in the collection. The returned count
                // is what gets logged.
                int updatedCount = Config.Collection.Update(items);
                if (updatedCount > 0)
                {
                    _logger.Debug($"Pull: {typeName}: Updated {updatedCount} entries");
                }

                if (Config.OnPulledUpdate != null)
                {
                    items.ForEach(x => Config.OnPulledUpdate(x));
                }
            }

            // Counts only the ids that actually existed locally, but OnPulledDelete still runs for
            // every listed item.
            void DeleteItems(List<T> items)
            {
                int deleteCount = 0;
                foreach (var item in items)
                {
                    if (Config.Collection.Delete(new BsonValue(item.GetId())))
                    {
                        deleteCount++;
                    }
                }

                if (deleteCount > 0)
                {
                    _logger.Debug($"Pull: {typeName}: Deleted {deleteCount} entries");
                }

                if (Config.OnPulledDelete != null)
                {
                    items.ForEach(x => Config.OnPulledDelete(x));
                }
            }
        }

        /// <summary>
        /// Builds a version request from the stored VersionEntry for Config.Type and fetches the
        /// changes after that version. It returns (true, null, CurrentServerVersion) when
        /// LastVersion already equals CurrentServerVersion, (true, results, LastVersion) on
        /// success, (false, null, the requested version) when the fetch yields null, and (false,
        /// null, 0) on any exception.
        /// </summary>
        protected async Task<(bool success, List<T> results, long version)> PullAsync<TReturn>(TReturn versionRequest) where TReturn : IReturn<List<T>>, IVersionRequest
        {
            
            try
            {
                string typeName = typeof(T).Name;
               
                var versionEntry = VersionEntryDBController.FindById((int)Config.Type);

                // A version reported by PullUpdateHelper for this type takes the place of the
                // stored LastVersion on the loaded entry before the comparison below.
                if (PullUpdateHelper.TryGetMaxVersion(Config.Type, out long pullUpdateVersion))
                {
                    versionEntry.LastVersion = pullUpdateVersion;
                }

                if (versionEntry.CurrentServerVersion == versionEntry.LastVersion)
                {
                    return (true, null, versionEntry.CurrentServerVersion);
                }

                // -1 is sent as version 0; any other LastVersion is sent as it is.
                if (versionEntry.LastVersion == -1L)
                {
                    versionRequest.Version = 0;
                }
                else
                {
                    versionRequest.Version = versionEntry.LastVersion;
                }
                // The request is scoped to the ID of the current Betrieb taken from the local
                // database context.
                versionRequest.IdBetrieb = DBContext.Instance.Betrieb().Item.ID;



                var results  = await GetDataAsync(versionRequest).ConfigureAwait(false);
                if (results == null)
                {
                    _logger.Debug($"Pull für {typeName} fehlgeschlagen");
                    return (false, null, versionRequest.Version);
                }

                // The returned version is the one the request started from, and PullAndHandleAsync
                // passes it to PullUpdateHelper.AddUpdate together with the results.
                return (true, results, versionEntry.LastVersion);
            }
            catch (Exception e)
            {
                _logger.Error($"Fehler in PullAsync", e, "Type", versionRequest.GetType().Name);

                return (false, null, 0);
            }
        }
        /// <summary>
        /// Reads GeaendertAm by property name and falls back to ErstelltAm. A value that is present
        /// but not a DateTime is logged and skipped, and null is returned when neither property
        /// yields a DateTime. Example: GeaendertAm null and ErstelltAm set returns ErstelltAm.
        /// </summary>
        internal static DateTime? GetGeaendertAm(T item)
        {
            var value = item.GetPropValue("GeaendertAm");

            if (value is not  null)
            {
                if (value is DateTime d)
                {
                    return d;
                }
                else
                {
                    _logger.Error("Der Wert von Geaendert am ist ungültig", null, "Typ", typeof(T).Name, "Id", item.GetId(), "Wert", value);
                }
            }
            value = item.GetPropValue("ErstelltAm");

            if (value is not null)
            {
                if (value is DateTime d)
                {
                    return d;
                }
                else
                {
                    _logger.Error("Der Wert von ErstelltAm am ist ungültig", null, "Typ", typeof(T).Name, "Id", item.GetId(), "Wert", value);
                }
            }

            return null;
        }

        private enum CUDType
        {
            Ignore = 0,
            Create = 1,
            Update = 2,
            Delete = 3,
        }
    }
}
