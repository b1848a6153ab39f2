/*
 * Identifies a synced table by an int id and a name. A static registry maps ids back to registered
 * instances. The implicit conversions let a SyncType serve as a dictionary key or database id. An
 * int converts to the registered SyncType, or to default when the id is unknown.
 */
using System;
using System.Collections.Generic;

namespace AppToolsV3.Sync
{
    public struct SyncType
    {
        public readonly static SyncType Default = new SyncType(0, null);
        public int Id { get; }

        public string Name { get; }
        /// <summary>
        /// A registered type with id 0 and a non-null name does not count as default.
        /// </summary>
        public bool IsDefault => Id == 0 && Name == null;

        public SyncType(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public override string ToString()
            => Name;

        public static implicit operator int(SyncType syncType)
            => syncType.Id;

        /// <summary>
        /// An unregistered id gives Id 0 and Name null, so ToString then returns null.
        /// </summary>
        public static implicit operator SyncType(int i) 
            => SyncTypeManager.TryGetSyncType(i, out var syncType)
                ? syncType
                : default;
    }

    public static class SyncTypeManager
    {
        static readonly Dictionary<int, SyncType> _syncTypes = new Dictionary<int, SyncType>();
        /// <summary>
        /// Dictionary.Add throws ArgumentException for an id that is already registered.
        /// </summary>
        public static void Register(SyncType syncType)
            => _syncTypes.Add(syncType, syncType);

        public static bool Unregister(SyncType syncType)
            => _syncTypes.Remove(syncType);

        public static bool Contains(SyncType syncType)
            => _syncTypes.ContainsKey(syncType);
        
        public static bool Contains(int id)
            => _syncTypes.ContainsKey(id);

        public static bool TryGetSyncType(int id, out SyncType syncType)
            => _syncTypes.TryGetValue(id, out syncType);

        public static void RegisterEnum<TEnum>()
        {

            // foreach value in enum
            foreach (var v in Enum.GetValues(typeof(TEnum)))
            {
                // Unboxing v to int works only for enums whose underlying type is int. For
                // example, Orders = 3 registers SyncType(3, "Orders").
                Register(new SyncType((int)v, v.ToString()));
            }
        }

    }
}
