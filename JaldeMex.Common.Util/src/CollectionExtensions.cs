/*
 * Extends any ICollection to take a whole sequence, adding each item through Add in the order the
 * sequence yields it.
 */
using System.Collections.Generic;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Adds several items to a collection, in order.
    /// </summary>
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            // Both null checks run first, so a null argument throws before the collection changes.
            ThrowHelper.ThrowIfArgumentNull(collection, "collection");
            ThrowHelper.ThrowIfArgumentNull(items, "items");

            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}
