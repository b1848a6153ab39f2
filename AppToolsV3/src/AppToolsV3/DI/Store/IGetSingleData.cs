/*
 * Exposes a getter delegate that returns a single stored value of T.
 */
using System;

namespace AppToolsV3.DI.Store
{
    public interface IGetSingleData<T>
    {
        Func<T> GetValue { get; }
    }
}
