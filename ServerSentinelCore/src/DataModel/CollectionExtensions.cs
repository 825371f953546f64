using System;
using System.Collections.Generic;
using System.Linq;

namespace Cysaren.DataModel
{
    /// <summary>
    /// Helpers on the observable collections of the sensor tree.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// Removes the items that match the predicate from the collection.
        /// </summary>
        public static void RemoveAll<T>(this ICollection<T> pCollection, Func<T, bool> pPredicate)
        {
            foreach (T item in pCollection.Where(pPredicate).ToList())
            {
                pCollection.Remove(item);
            }
        }
    }
}
