/*
 * Applies to a LiteDB collection the create, update and delete sets that GetCUD derives from an
 * original and a compare list of versioned items.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using AppToolsV3.Helpers.Extensions;
using Xamarin.Forms.Internals;
using LiteDB;

namespace AppToolsV3.Sync
{
    public static class CUDHelper
    {
        public static void CUD<T, TId>(this ILiteCollection<T> collection, IEnumerable<T> original, IEnumerable<T> compare, Func<T, TId> getId) where T : IVersion
        {
            (IEnumerable<T> Create, IEnumerable<T> Update, IEnumerable<T> Delete) = original.GetCUD(compare, getId);
            collection.Insert(Create);
            collection.Update(Update);
            Delete.ForEach(x =>
            {
                // Items still at version 0 are removed from the collection. Any other item is kept
                // and marked deleted by setting its version to -1.
                if (x.GetIsNew())
                {
                    collection.Delete(new BsonValue(x.GetId()));
                }
                else
                {
                    x.SetDeleted();
                    collection.Update(x);
                }
            });
        }
    }
}
