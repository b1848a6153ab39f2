/*
 * Collection helpers that partition a sequence, diff two sequences by key into items to add,
 * update and delete, merge by key, and count or take the first element of non-generic sequences.
 * The diff and merge methods compute each element's key once, up front. The key selectors
 * therefore run at call time, even though the returned add, update and delete sequences are
 * evaluated lazily over those snapshots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


namespace AppToolsV3.Helpers.Extensions
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Fills both lists in one eager pass, calling the condition once per item and keeping
        /// source order; matching items go into the first tuple element.
        /// </summary>
        public static (IEnumerable<T>, IEnumerable<T>) Split<T>(this IEnumerable<T> source, Func<T, bool> condition )
        {
            if (source == null)
                throw new ArgumentNullException(nameof(source));
            if (condition == null)
                throw new ArgumentNullException(nameof(condition));

            var left = new List<T>();
            var right = new List<T>();

            foreach (var item in source)
            {
                if (condition(item))
                    left.Add(item);
                else
                    right.Add(item);
            }
            return (left, right);
        }


        /// <summary>
        /// Treats source as the current state and compare as the target. For example, source ids
        /// {1,2} and compare ids {2,3} give Add = compare item 3, Update = (source 2, compare 2)
        /// and Delete = source 1. Every compare item with a new id is added, so duplicate ids in
        /// compare appear more than once in Add.
        /// </summary>
        public static (IEnumerable<T2> Add, IEnumerable<(T Source, T2 Compare)> Update, IEnumerable<T> Delete) GetCUD<T, T2, TId>(
            this IEnumerable<T> source,
            Func<T, TId> getIdOfSource,
            IEnumerable<T2> compare,
            Func<T2, TId> getIdOfCompare)
        {
            var sourceItems = source.Select(x => (Item: x, Id: getIdOfSource(x)))
                .ToList();
            var compareItems = compare.Select(x => (Item: x, Id: getIdOfCompare(x)))
                .ToList();

            var sourceIds = new HashSet<TId>(sourceItems.Select(x => x.Id).Distinct());
            var compareIds = new HashSet<TId>(compareItems.Select(x => x.Id).Distinct());

            var createIds = compareIds.Except(sourceIds);
            var add = compareItems.Where(x => createIds.Contains(x.Id))
            .Select(x => x.Item);
            var update = sourceIds.Intersect(compareIds).Select(updateId =>
            {
                // Find returns the first element with the id, so when several items share an id,
                // only the first on each side is paired.
                var itemSource = sourceItems.Find(item => item.Id.Equals(updateId)).Item;
                var itemCompare = compareItems.Find(item => item.Id.Equals(updateId)).Item;
                return (Source: itemSource, Compare: itemCompare);
            });
            var deleteIds = sourceIds.Except(compareIds);
            var delete = sourceItems.Where(x => deleteIds.Contains(x.Id))
                .Select(x => x.Item);

            return (add, update, delete);
        }


        /// <summary>
        /// Performs the same diff with one key selector for both sides, except that Update yields
        /// only the compare item for each shared id.
        /// </summary>
        public static (IEnumerable<T> Add, IEnumerable<T> Update, IEnumerable<T> Delete) GetCUD<T, TId>(
            this IEnumerable<T> source,
            IEnumerable<T> compare,
            Func<T, TId> getId)
        {
            var sourceItems = source.Select(x => (Item: x, Id: getId(x)))
                .ToList();
            var compareItems = compare.Select(x => (Item: x, Id: getId(x)))
                .ToList();

            var sourceIds = new HashSet<TId>(sourceItems.Select(x => x.Id));
            var compareIds = new HashSet<TId>(compareItems.Select(x => x.Id));

            var createIds = compareIds.Except(sourceIds);
            var add = compareItems.Where(x => createIds.Contains(x.Id))
                .Select(x => x.Item);
            var update = sourceIds.Intersect(compareIds).Select(updateId => compareItems.Find(item => item.Id.Equals(updateId)).Item);
            var deleteIds = sourceIds.Except(compareIds);
            var delete = sourceItems.Where(x => deleteIds.Contains(x.Id))
                .Select(x => x.Item);

            return (add, update, delete);
        }


        /// <summary>
        /// ToDictionary throws ArgumentException if source holds two items with the same id. Within
        /// items, a later item with an existing id replaces the stored one, so the last one wins.
        /// </summary>
        public static ICollection<T> AddOrReplace<T, TId>(this IEnumerable<T> source, IEnumerable<T> items, Func<T, TId> getId)
        {
            var dict = source.ToDictionary(x => getId(x));
            foreach (T item in items)
            {
                var id = getId(item);
                if (dict.ContainsKey(id))
                    dict.Remove(id);
                dict.Add(id, item);
            }
            return dict.Values;
        }


        /// <summary>
        /// Walks the whole sequence once, so the cost grows with its length.
        /// </summary>
        public static int Count(this IEnumerable enumerable)
        {
            if (enumerable == null)
                throw new ArgumentNullException(nameof(enumerable));

            int count = 0;
            foreach (var item in enumerable)
                count++;

            return count;
        }

        public static object GetFirstOrDefault(this IEnumerable enumerable)
        {
            if (enumerable == null)
                throw new ArgumentNullException(nameof(enumerable));

            // Only IList sources are inspected; any other sequence yields null, even if it has
            // elements.
            if (!(enumerable is IList list))
                return null;

            return list.Count > 0 ? list[0] : null;
        }

        public static T GetFirstOrDefault<T>(this IEnumerable enumerable)
        {
            if (enumerable == null)
                throw new ArgumentNullException(nameof(enumerable));

            if (!(enumerable is IList list))
                return default;

            // Returns default both for an empty list and when the first element is not a T.
            return list.Count > 0 && list[0] is T t ? t : default;
        }
    }
}
