/*
 * Stores one version number per SyncType, keyed by the type's id.
 */
using System;
using LiteDB;

namespace AppToolsV3.Sync
{
    public class SyncTypeVersionModel
    {
        [BsonId]
        public SyncType Type { get; set; }
        public long Version { get; set; }
    }
}
