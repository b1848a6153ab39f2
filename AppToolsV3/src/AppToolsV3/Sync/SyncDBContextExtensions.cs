/*
 * Teaches LiteDB how to store SyncType and gives the DBContext named collections for the sync
 * bookkeeping types.
 */
using System;
using AppToolsV3.LocalDB.LiteDB;
using LiteDB;


namespace AppToolsV3.Sync
{
    public static class SyncDBContextExtensions
    {
        /// <summary>
        /// The static constructor runs before any of these methods returns a collection. A SyncType
        /// is stored as its Id int and read back through SyncTypeManager, so an id that is not
        /// registered reads back as default, with Id 0 and Name null.
        /// </summary>
        static SyncDBContextExtensions()
        {
            BsonMapper.Global.RegisterType<SyncType>
            ( 
                serialize: (type) => type.Id,
                deserialize: (bson) => SyncTypeManager.TryGetSyncType(bson.AsInt32, out var syncType) ? syncType : default
            );
        }


        
        /// <summary>
        /// The collection name comes from nameof, so renaming a method changes the collection name
        /// it reads and writes.
        /// </summary>
        internal static ILiteCollection<SyncTypeVersionModel> SyncTypeVersionModels(this DBContext context)
            => context.GetNamedCollection<SyncTypeVersionModel>(nameof(SyncTypeVersionModels));

        public static ILiteCollection<VersionEntry> VersionEntries(this DBContext context)
            => context.GetNamedCollection<VersionEntry>(nameof(VersionEntries));

        public static ILiteCollection<TypeRequestErrorEntry> TypeRequestErrorEntries(this DBContext context)
            => context.GetNamedCollection<TypeRequestErrorEntry>(nameof(TypeRequestErrorEntries));

        internal static ILiteCollection<SyncEntry> SyncEntries(this DBContext context)
        {
            // EnsureIndex on SyncTime runs on every call of this method.
            var col = context.GetNamedCollection<SyncEntry>(nameof(SyncEntries));

            // Index document using a document property
            col.EnsureIndex(x => x.SyncTime);
            return col;
        }
    }
}
