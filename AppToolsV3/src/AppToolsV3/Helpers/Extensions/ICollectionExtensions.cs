/*
 * Removal helpers for any ICollection: remove each item of a range, every item matching a
 * predicate, or only the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms.Internals;

namespace AppToolsV3.Helpers.Extensions
{
    public static class ICollectionExtensions
    {
        public static void RemoveRange<T>(this ICollection<T> source, IEnumerable<T> range)
        {
            range.ForEach(item => source.Remove(item));
        }

        public static int RemoveWhere<T>(this ICollection<T> source, Func<T, bool> shouldRemove)
        {
            var c = 0;
            // Iterating over a ToList snapshot allows removal from source inside the loop. c
            // counts the removals, for example 2 for [1,2,3,4] with an even test.
            foreach (var item in source.ToList())
            {
                if (!shouldRemove(item)) continue;
                source.Remove(item);
                c++;
            }

            return c;
        }

        public static bool RemoveOne<T>(this ICollection<T> source, Func<T, bool> shouldRemove)
        {
            foreach (var item in source)
            {
                if (!shouldRemove(item)) continue;
                // Returning right after Remove means the live enumeration is never advanced after
                // the collection has changed.
                source.Remove(item);
                return true;
            }

            return false;
        }
    }
}
