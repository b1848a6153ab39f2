/*
 * Records one sync run with its time and a success flag.
 */
using System;
using LiteDB;

namespace AppToolsV3.Sync
{
    public class SyncEntry
    {
        [BsonId]
        public int Id { get; set; }
        public DateTime SyncTime { get; set; }
        public bool WasSuccessful { get; set; }
    }
}
