/*
 * Holds get-by-key-with-default and set-by-key delegates for settings of type V.
 */
using System;

namespace AppToolsV3.DI.Store
{
    public interface IStoreSetting<K,V>
    {
        Func<K, V, V> GetValue { get; set; }
        Action<K, V> SetValue { get; set; }
    }
}
