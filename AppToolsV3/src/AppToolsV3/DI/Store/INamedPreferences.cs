using System;

namespace AppToolsV3.DI.Store
{
    ///<summary>
    ///Dependency injection for cross platform named preferenes.
    ///</summary>
    public interface INamedPreferences
    {
        /// <summary>
        /// Removes every key in this named store.
        /// </summary>
        void Clear();

        bool ContainsKey(string key);

        /// <summary>
        /// The name that identifies this preferences store.
        /// </summary>
        string SharedName { get; }

        #region < Get >
        /// <summary>
        /// gets data from persisted cache
        /// </summary>
        /// <param name="key">name of key</param>
        /// <param name="defaultValue">optional value of default</param>
        /// <returns></returns>
        bool Get(string key, bool defaultValue);
        /// <summary>
        /// The defaultValue is returned when the key is absent.
        /// </summary>
        DateTime Get(string key, DateTime defaultValue);
        double Get(string key, double defaultValue);
        float Get(string key, float defaultValue);
        int Get(string key, int defaultValue);
        long Get(string key, long defaultValue);
        string Get(string key, string defaultValue);
        #endregion

        /// <summary>
        /// Deletes a single key.
        /// </summary>
        void Remove(string key);

        #region < Set >
        /// <summary>
        /// Each overload writes its value under the key, one overload per stored type.
        /// </summary>
        void Set(string key, bool value);
        void Set(string key, DateTime value);
        void Set(string key, double value);
        void Set(string key, float value);
        void Set(string key, int value);
        void Set(string key, long value);
        void Set(string key, string value);
        #endregion
    }
}
