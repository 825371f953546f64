using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Cysaren.ExtensionMethods
{
    /// <summary>
    /// Collection extensions.
    /// </summary>
    public static class CollectionExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> pItems, Action<T> pAction)
        {
            foreach (T vItem in pItems)
                pAction(vItem);
        }

        public static void ForEach(this IEnumerable pItems, Action<object> pAction)
        {
            foreach (object vItem in pItems)
                pAction(vItem);
        }

        /// <summary>
        /// True when the list holds nothing (or is null).
        /// </summary>
        public static bool IsEmpty<T>(this ICollection<T> pItems)
        {
            return pItems == null || pItems.Count == 0;
        }

        public static bool IsEmpty<T>(this T[] pItems)
        {
            return pItems == null || pItems.Length == 0;
        }

        /// <summary>
        /// The list cut into consecutive parts of at most <paramref name="pSize"/> items.
        /// </summary>
        public static List<List<T>> GetSplittedList<T>(this List<T> pItems, int pSize)
        {
            if (pSize < 1)
                throw new ArgumentOutOfRangeException("pSize");
            var vResult = new List<List<T>>();
            for (int i = 0; i < pItems.Count; i += pSize)
                vResult.Add(pItems.GetRange(i, Math.Min(pSize, pItems.Count - i)));
            return vResult;
        }

        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> pItems)
        {
            return new ObservableCollection<T>(pItems ?? Enumerable.Empty<T>());
        }

        /// <summary>
        /// The items joined by the separator.
        /// </summary>
        public static string ToString(this IEnumerable pItems, string pSeparator)
        {
            return string.Join(pSeparator, pItems.Cast<object>());
        }

        /// <summary>
        /// The items, each turned into text by <paramref name="pToText"/>, joined by the separator.
        /// </summary>
        public static string ToString<T>(this IEnumerable<T> pItems, Func<T, string> pToText, string pSeparator)
        {
            return string.Join(pSeparator, pItems.Select(pToText));
        }

        /// <summary>
        /// The entries, each as its key's text followed by its value's text, joined by the separator and closed by <paramref name="pEnd"/>.
        /// </summary>
        public static string ToString<TKey, TValue>(this IDictionary<TKey, TValue> pItems, Func<TKey, string> pKeyToText, Func<TValue, string> pValueToText, string pSeparator, string pEnd)
        {
            return string.Join(pSeparator, pItems.Select(p => pKeyToText(p.Key) + pValueToText(p.Value))) + pEnd;
        }

        /// <summary>
        /// The first item, or the default when there is none or the query provider fails on it.
        /// </summary>
        public static T FirstEX<T>(this IQueryable<T> pQuery)
        {
            try
            {
                return pQuery.FirstOrDefault();
            }
            catch (InvalidOperationException)
            {
                // some providers fail on First over an empty result: read the items instead
                return pQuery.AsEnumerable().FirstOrDefault();
            }
        }

        /// <summary>
        /// True when an item of the non-generic sequence, cast to <typeparamref name="T"/>, satisfies the predicate.
        /// </summary>
        public static bool Any<T>(this IEnumerable pItems, Func<T, bool> pPredicate)
        {
            return Enumerable.Any(pItems.Cast<T>(), pPredicate);
        }
    }
}
