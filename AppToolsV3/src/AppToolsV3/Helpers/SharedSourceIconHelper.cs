/*
 * Keeps a static map from icon keys to resource paths. Folder registrations build each path from
 * the folder path, a dot and the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace AppToolsV3.Helpers
{
    /// <summary>
    /// Speichert eine Key => Wert Relation in einem Dictionary
    /// </summary>
    public static class SharedSourceIconHelper
    {
        private static readonly Dictionary<string, string> _registrations = new Dictionary<string, string>();

        public static void RegisterIcon(string key, string path)
        {
            // Dictionary.Add throws for a key that is already registered, so each key can be
            // registered only once.
            _registrations.Add(key, path);
        }

        public static void RegisterIconsInFolder(string folderPath, IEnumerable<string> keyValuePairs)
        {
            var lst = keyValuePairs.ToList();

            // Keys and values alternate in the flat list. With folder "Icons", the list ["home",
            // "home.svg"] registers "home" as "Icons.home.svg". An odd count is rejected before
            // anything is registered.
            if (lst.Count % 2 != 0)
                throw new ArgumentException("Nicht jeder Key hat einen zugehörigen Wert. Die Anzahl darf nicht ungerade sein.", nameof(keyValuePairs));

            var pairs = new List<(string key, string value)>();
            for (int i = 0; i < lst.Count; i += 2)
                pairs.Add((lst[i], lst[i + 1]));

            RegisterIconsInFolder(folderPath, pairs);
        }

        public static void RegisterIconsInFolder(string folderPath, IEnumerable<(string key, string value)> pairs)
        {
            foreach (var pair in pairs)
            {
                var path = folderPath + "." + pair.value;
                RegisterIcon(pair.key, path);
            }
        }


        public static string GetIconPath(string key)
        {
            // An unknown key returns null rather than throwing.
            return _registrations.TryGetValue(key, out var path) ? path : null;
        }
    }
}
