/*
 * Queues pulled updates per key for a single sync table, so they can be applied later in version
 * order. AddUpdate fills the shared dictionary. Flush(key) or FlushAll runs the queued actions and
 * removes the keys. Finish instead discards everything and moves the table's LastVersion up to
 * CurrentServerVersion. Callers must keep calls on one thread, since nothing here is synchronized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppToolsV3.Logging;
using AppToolsV3.Sync.Controller.DB;
using Xamarin.Forms.Internals;

namespace AppToolsV3.Sync
{
    /// <summary>
    /// Per-key queue of pulled updates for one table. It does no locking, unlike PullUpdateHelper.
    /// </summary>
    public class UpdateQueueHelper<TKey>
    {
        readonly Logger _logger = new Logger();
        /// <summary>
        /// A key's list is created only together with its first update, so a stored list is never
        /// empty.
        /// </summary>
        readonly Dictionary<TKey, List<(long version, Action action)>> _pendingPullUpdates = new Dictionary<TKey, List<(long, Action)>>();

        public UpdateQueueHelper(SyncType table)
        {
            Table = table;
        }

        public SyncType Table { get; }

        public void AddUpdate(TKey key, long version, Action update)
        {
            if (!_pendingPullUpdates.TryGetValue(key, out var updates))
            {
                updates = new List<(long, Action)>();
                _pendingPullUpdates.Add(key, updates);
            }

            updates.Add((version, update));
        }

        public bool TryGetMaxVersion(TKey key, out long version)
        {
            if (_pendingPullUpdates.TryGetValue(key, out var updates))
            {
                // Max ignores insertion order: updates added as versions 5, 3, 8 give 8. It cannot
                // throw here, since stored lists are never empty.
                version = updates.Max(x => x.version);
                return true;
            }

            version = 0;
            return false;
        }


        public void Clear() => _pendingPullUpdates.Clear();

        /// <summary>
        /// Drops pending updates without applying them and marks the table as caught up to
        /// CurrentServerVersion.
        /// </summary>
        public void Finish()
        {
            Clear();
            var versionEntry = VersionEntryDBController.FindById(Table);
            versionEntry.LastVersion = versionEntry.CurrentServerVersion;
            VersionEntryDBController.Update(versionEntry);
        }
        public void Remove(TKey key) => _pendingPullUpdates.Remove(key);

        
        /// <summary>
        /// Flushing runs the actions only; unlike Finish, it leaves the table's VersionEntry
        /// untouched.
        /// </summary>
        public void FlushAll()
        {
            if (_pendingPullUpdates.Count == 0)
                return;

            var sw = DateTime.Now;
            _logger.Debug("Start FlushAll");
            // The copy is needed because Flush removes each key, and changing the dictionary while
            // enumerating it directly would throw.
            foreach (var kvp in _pendingPullUpdates.ToList())
            {
                Flush(kvp.Key, kvp.Value);
            }
            _logger.Debug($"Finished FlushAll ({(DateTime.Now - sw).TotalMilliseconds:0}ms)");
        }


        public bool Flush(TKey key)
        {
            if (!_pendingPullUpdates.TryGetValue(key, out var value))
                return false;
            Flush(key, value);
            return true;
        }

        /// <summary>
        /// An exception stops the remaining updates for this key. The key is removed anyway, so
        /// those updates are lost.
        /// </summary>
        void Flush(TKey key, List<(long version, Action action)> updates)
        {
            var sw = DateTime.Now;
            _logger.Debug($"Start Flush ({key})");
            try
            {
                // OrderBy is a stable sort, so updates with equal versions run in the order they
                // were added.
                updates.OrderBy(x => x.version).ForEach(item => item.action());
            }
            catch (Exception e)
            {
                _logger.Fatal("Flush update fehlgeschlagen. Das sollte nicht passieren!", e, new object[] { "Key", key, "Version", updates.Last().version });
            }

            _pendingPullUpdates.Remove(key);
            _logger.Debug($"Finished Flush for {updates.Count} Items ({(DateTime.Now - sw).TotalMilliseconds:0}ms) ({key})");
        }

    }
}
