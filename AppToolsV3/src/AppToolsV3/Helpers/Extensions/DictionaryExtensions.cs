/*
 * Dictionary helpers that either replace a key's value or append to a per-key list created on
 * first use.
 */
using System.Collections.Generic;

namespace AppToolsV3.Helpers.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Removing and then adding leaves the key mapped to value whether or not it existed
        /// before.
        /// </summary>
        public static void AddOrReplace<K, V>(this Dictionary<K, V> dict, K key, V value)
        {
            if (dict.ContainsKey(key))
                dict.Remove(key);

            dict.Add(key, value);
        }


        public static void AddToOrCreateList<K, V>(this Dictionary<K, List<V>> dict, K key, V value)
        {
            // The new list is stored before the value is added, so later calls for the same key
            // append to this same instance.
            if (!dict.TryGetValue(key, out var list))
            {
                list = new List<V>();
                dict.Add(key, list);

            }

            list.Add(value);
        }

        public static void AddToOrCreateList<K, V>(this Dictionary<K, List<V>> dict, K key, IEnumerable<V> values)
        {
            if (!dict.TryGetValue(key, out var list))
            {
                list = new List<V>();
                dict.Add(key, list);

            }

            list.AddRange(values);
        }
    }
}
