/*
 * Holds the latest request errors of one SyncType as a single document keyed by the type.
 * TypeRequestErrorEntryDBController keeps at most one error per RequestType in the list.
 */
using System;
using System.Collections.Generic;
using LiteDB;

namespace AppToolsV3.Sync
{  
    public class TypeRequestErrorEntry
    {
        [BsonId]
        public SyncType Type { get; set; }

        /// <summary>
        /// The list is initialized, so a new entry can take errors without a null check.
        /// </summary>
        public List<RequestError> RequestErrors { get; set; } = new List<RequestError>();

        public class RequestError
        {
            public enum RequestType
            {
                PushCreate,
                PushUpdate,
                PushDelete,
                Pull,
                PullVersion,
            }

            public RequestType Type { get; set; }
            public string ErrorText { get; set; }
            public string Funktionspfad { get; set; }
            public int CountFailed { get; set; }
        }
    }
}
