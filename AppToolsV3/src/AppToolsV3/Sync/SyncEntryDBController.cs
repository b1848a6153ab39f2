/*
 * Keeps the stored sync history in an observable in-memory collection. The collection is loaded
 * from the database on first access. AddEntry writes each new entry to the database and to that
 * collection, and readers see it through the read-only wrapper.
 */
using System.Collections.Generic;
using AppToolsV3.Collections;
using AppToolsV3.LocalDB.LiteDB;

namespace AppToolsV3.Sync
{
    public static class SyncEntryDBController
    {
        private static ObservableReadOnlyCollection<SyncEntry> _readOnlySyncEntryCollection;
        private static System.Collections.ObjectModel.ObservableCollection<SyncEntry> _syncEntryCollection;
        private static System.Collections.ObjectModel.ObservableCollection<SyncEntry> SyncEntryCollection => _syncEntryCollection ?? (_syncEntryCollection = new System.Collections.ObjectModel.ObservableCollection<SyncEntry>(GetAllEntries()));

        /// <summary>
        /// Wraps the same underlying collection, so entries added later appear in it.
        /// </summary>
        public static ObservableReadOnlyCollection<SyncEntry> ReadOnlySyncEntryCollection => _readOnlySyncEntryCollection ?? (_readOnlySyncEntryCollection = new ObservableReadOnlyCollection<SyncEntry>(SyncEntryCollection));


        public static void AddEntry(SyncEntry entry)
        {
            // Forcing the initial load before the insert keeps the new entry from being loaded
            // from the database and then added a second time.
            var collection = SyncEntryCollection;
            DBContext.Instance.SyncEntries().Insert(entry);
            collection.Add(entry);
        }

        public static IEnumerable<SyncEntry> GetAllEntries()
        {
            return DBContext.Instance.SyncEntries().FindAll();
        }
    }
}
