/*
 * Queues writes of pulled data per SyncType and later runs them in version order. After a type's
 * updates have run, its VersionEntry is marked as caught up with the server. AddUpdate and
 * TryGetMaxVersion share the dictionary under one lock. FlushPendingPullUpdates takes the same
 * lock while it runs every queued action, so an add made during a flush waits until the flush
 * ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppToolsV3.Logging;
using AppToolsV3.Sync.Controller.DB;
using Xamarin.Forms.Internals;
using LiteDB;

namespace AppToolsV3.Sync
{
    public static class PullUpdateHelper
    {
        static readonly Logger _logger = new Logger();
        static readonly object _lock = new object();

        /// <summary>
        /// Per type, the queued updates in the order they were added. Duplicate versions are
        /// allowed.
        /// </summary>
        private static readonly Dictionary<SyncType, List<(long version, Action action)>> _pendingPullUpdates = new Dictionary<SyncType, List<(long, Action)>>();

        public static void AddUpdate(SyncType table, long version, Action update)
        {
            lock (_lock)
            {
                if (!_pendingPullUpdates.TryGetValue(table, out var updates))
                {
                    updates = new List<(long, Action)>();
                    _pendingPullUpdates.Add(table, updates);
                }

                updates.Add((version, update));
            }
        }

        /// <summary>
        /// Returns the highest version of the updates added, in whatever order they were added.
        /// </summary>
        public static bool TryGetMaxVersion(SyncType table, out long version)
        {
            lock (_lock)
            {
                if (_pendingPullUpdates.TryGetValue(table, out var updates))
                {
                    // A list exists only after one update was added, so Max never sees an empty
                    // list.
                    version = updates.Max(x => x.version);
                    return true;
                }

                version = 0;
                return false;
            }
        }

        public static void FlushPendingPullUpdates()
        {
            // This count is read outside the lock as a quick exit. An update added at that moment
            // is run by a later flush.
            if (_pendingPullUpdates.Count == 0)
                return;

            lock (_lock)
            {
                var sw = DateTime.Now;
                _logger.Debug("Start FlushPendingPullUpdates");
                // ToList copies the pairs, so entries can be removed from the dictionary inside
                // the loop.
                foreach (var kvp in _pendingPullUpdates.ToList())
                {
                    var type = kvp.Key;
                    try
                    {
                        // OrderBy is stable, so updates with equal versions run in the order they
                        // were added. For example, versions 5, 3, 5 run as 3, then the first 5,
                        // then the second 5.
                        kvp.Value.OrderBy(x => x.version).ForEach(item => item.action());
                        var versionEntry = VersionEntryDBController.FindById(type);
                        // LastVersion takes the server version stored for the type, not the
                        // highest queued version.
                        versionEntry.LastVersion = versionEntry.CurrentServerVersion;
                        VersionEntryDBController.Update(versionEntry);
                    }
                    catch (Exception e)
                    {
                        // A throwing action, or a null VersionEntry, ends up here. Actions that
                        // already ran stay applied, and the other types still flush.
                        _logger.Fatal("Flush update fehlgeschlagen. Das sollte nicht passieren!", e, new object[] { "Tabelle", type, "Version", kvp.Value.Last().version });
                    }

                    // The queue is dropped even after an error, so its updates are not retried.
                    _pendingPullUpdates.Remove(type);
                }

                _logger.Debug($"Finished FlushPendingPullUpdates ({(DateTime.Now - sw).TotalMilliseconds:0}ms)");
            }
        }

    }
}
