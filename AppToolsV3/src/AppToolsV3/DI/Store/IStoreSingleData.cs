/*
 * Extends the single-value getter with a setter delegate for the same value.
 */
using System;

namespace AppToolsV3.DI.Store
{
    public interface IStoreSingleData<T> : IGetSingleData<T>
    {
        Action<T> SetValue { get; }
    }

}
