/*
 * Encodes an item's sync state in its Version number: 0 is new, -1 is deleted, long.MaxValue is
 * changed, and any other value above 0 is a server version.
 */
using System;

namespace AppToolsV3.Sync
{
    public static class VersionExtensions
    {

        /// <summary>
        /// This is also true for changed items, because long.MaxValue is above zero.
        /// </summary>
        public static bool GetIsSynchronized(this IVersion version)
            => version.Version > 0;

        public static bool GetIsNew(this IVersion version)
            => version.Version == 0;

        public static bool GetIsChanged(this IVersion version)
            => version.Version == long.MaxValue;

        public static bool GetIsDeleted(this IVersion version)
            => version.Version == -1;


        public static void SetCreated(this IVersion version)
            => version.Version = 0;

        public static void SetChanged(this IVersion version)
            => version.Version = long.MaxValue;

        public static void SetDeleted(this IVersion version)
            => version.Version = -1;

        /// <summary>
        /// Only a new item moves to version 1. Every other state keeps its version.
        /// </summary>
        public static void SetBaseVersion(this IVersion version)
        {
            if (version.Version == 0)
                version.Version = 1;
        }
    }
}
