/*
 * Thin wrappers over the VersionEntries collection of the shared DBContext.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using AppToolsV3.LocalDB.LiteDB;

namespace AppToolsV3.Sync.Controller.DB
{
    public static class VersionEntryDBController
    {
        /// <summary>
        /// The id is a SyncType id, because VersionEntry uses Tabelle as its BsonId and SyncType is
        /// stored as its Id.
        /// </summary>
        public static VersionEntry FindById(int id) 
            => DBContext.Instance.VersionEntries().FindById(id);

        /// <summary>
        /// Returns false when no entry with that id exists. Upsert inserts in that case instead.
        /// </summary>
        public static bool Update(VersionEntry versionEntry) 
            => DBContext.Instance.VersionEntries().Update(versionEntry);

        public static bool Upsert(VersionEntry versionEntry)
            => DBContext.Instance.VersionEntries().Upsert(versionEntry);

        public static IEnumerable<VersionEntry> GetAll() 
            => new List<VersionEntry>(DBContext.Instance.VersionEntries().FindAll());
    }
}
