/*
 * Tracks, per SyncType, the server version and the last version applied locally. -1 means nothing
 * has been applied yet.
 */
using LiteDB;

namespace AppToolsV3.Sync
{
    public class VersionEntry
    {
        [BsonId]
        public SyncType Tabelle { get; set; }
        public long CurrentServerVersion { get; set; }
        public long LastVersion { get; set; } = -1;
    }
}
