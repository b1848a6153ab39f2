/*
 * Retry waits for sync: 15 seconds after an error, and 30 minutes when the data is not ready yet.
 */
using AppToolsV3;
using LiteDB;
using System;

namespace BrameLor.Sync
{
    public static class SyncStaticValues
    {
        public static readonly TimeSpan SyncErrorRetryInterval = TimeSpan.FromSeconds(15);
        public static readonly TimeSpan SyncDataNotReadyRetryInterval = TimeSpan.FromMinutes(30);
    }
}
