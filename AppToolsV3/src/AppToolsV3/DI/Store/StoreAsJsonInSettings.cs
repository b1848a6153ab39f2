using System;
using AppToolsV3.LocalDB.LiteDB;
using Newtonsoft.Json;

namespace AppToolsV3.DI.Store
{
    /// <summary>
    /// Keeps a single value as JSON under a key of the settings; null clears it.
    /// </summary>
    public class StoreAsJsonInSettings<T> : IStoreSingleData<T>
    {
        public Func<T> GetValue { get; }
        public Action<T> SetValue { get; }

        public StoreAsJsonInSettings(Settings settings, string key)
        {
            GetValue = () =>
            {
                var json = settings[key];
                return json == null ? default : JsonConvert.DeserializeObject<T>(json);
            };
            SetValue = value => settings[key] = value == null ? null : JsonConvert.SerializeObject(value);
        }
    }
}
