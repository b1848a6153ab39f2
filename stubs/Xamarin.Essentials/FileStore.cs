// Stand-in for Xamarin.Essentials (the device): the phone's storage for SecureStorage and
// VersionTracking, one JSON file of string values per store in the app's data folder
// (Environment.SpecialFolder.ApplicationData, i.e. $XDG_CONFIG_HOME on Linux).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials
{
    class FileStore
    {
        readonly string _path;
        readonly object _lock = new object();

        public FileStore(string fileName)
        {
            _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), fileName);
        }

        public string Get(string key)
        {
            lock (_lock)
                return Read().TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, string value)
        {
            lock (_lock)
            {
                var values = Read();
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                File.WriteAllText(_path, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        Dictionary<string, string> Read() =>
            File.Exists(_path)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(_path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
    }
}
