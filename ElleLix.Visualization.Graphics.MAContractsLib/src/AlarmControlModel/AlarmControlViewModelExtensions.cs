using ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ElleLix.Visualization.Graphics.AlarmControlModel
{
    /// <summary>
    /// The alarm view model extensions.
    /// </summary>
    public static class AlarmControlViewModelExtensions
    {
        /// <summary>
        /// Gets the IndexOfKey<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key).
        /// </summary>
        /// <typeparam name="TKey">
        /// Type of the key.
        /// </typeparam>
        /// <typeparam name="TValue">
        /// Type of the value.
        /// </typeparam>
        /// <param name="dictionary">
        /// Type: Dictionary<TKey, TValue>.
        /// The input dictionary.
        /// </param>
        /// <param name="key">
        /// Type: TKey.
        /// The specified key to be compared.
        /// </param>
        /// <returns>
        /// Type: System.Int32.
        /// The index of the specified key or -1 if cannot find.
        /// </returns>
        public static int IndexOfKey<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        {
            // Returns the position of the key in the Keys enumeration order, or -1 if it is
            // absent. The scan is linear, and GetChangedItems calls it once per current key, which
            // makes that comparison quadratic in the item count.
            int result = -1;
            int index = 0;
            foreach (TKey candidateKey in dictionary.Keys)
            {
                if (candidateKey.Equals(key))
                {
                    result = index;
                    break;
                }

                index++;
            }

            return result;
        }

        /// <summary>
        /// Gets the change events by comparing two collections. Two collections will
        /// be changed to the same status by applying the returned change events.
        /// </summary>
        /// <typeparam name="T">Type of the element of the two collections.</typeparam>
        /// <param name="currentCollection">Type: IEnumerable{T}. The current collection.</param>
        /// <param name="newCollection">Type: IEnumerable{T}. The new collection.</param>
        /// <param name="getItemIdentifierHashCode">
        /// Type: Func{T, int}. The optional param. Function to get item's hashcode.
        /// It is a hash code for T item for identification. Item with same hash code
        /// indicates two instances of T are the same in collection.
        /// </param>
        /// <param name="isItemEqual">
        /// Type: Func{T, T, bool}. The optional param. Function to caompare two T items.
        /// </param>
        /// <returns>
        /// The change event collection array.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown if two input collections are null.
        /// </exception>
        public static CollectionChangedItem<T>[] GetChangedItems<T>(
            this IEnumerable<T> currentCollection,
            IEnumerable<T> newCollection,
            Func<T, int> getItemIdentifierHashCode = null,
            Func<T, T, bool> isItemEqual = null)
        {
            if (currentCollection == null)
            {
                throw new ArgumentNullException("currentCollection");
            }

            if (newCollection == null)
            {
                throw new ArgumentNullException("newCollection");
            }

            // By default the identifier is the item's own hash code, and null maps to 0. Any two
            // items with equal hash codes are therefore treated as the same entry.
            getItemIdentifierHashCode = getItemIdentifierHashCode ?? new Func<T, int>(
                (item) =>
                {
                    return item == null ? 0 : item.GetHashCode();
                }
            );

            // The getItemHashCodefunc returns the same value if elements are same in old and new collections.
            Func<T, T, bool> isSameItem =
                new Func<T, T, bool>(
                    (oldItem, newItem) => oldItem != null && newItem != null && oldItem.GetHashCode().Equals(newItem.GetHashCode()));
            // The default equality needs both items non-null, equal hash codes and Equals to
            // agree. A null old item never counts as equal, so it always yields a Modify when
            // kept.
            isItemEqual = isItemEqual ?? new Func<T, T, bool>(
                (oldItem, newItem) => oldItem != null && isSameItem(oldItem, newItem) && oldItem.Equals(newItem)
            );

            // Both maps are keyed by identifier, so duplicates within one collection collapse into
            // a single entry and the last occurrence wins. All positions below are positions among
            // these unique entries.
            Dictionary<int, T> currentUniqueObjects = new Dictionary<int, T>();
            Dictionary<int, T> newUniqueObjects = new Dictionary<int, T>();

            List<int[]> movedItemList = new List<int[]>();

            foreach (T item in currentCollection)
            {
                currentUniqueObjects[getItemIdentifierHashCode(item)] = item;
            }

            foreach (T item in newCollection)
            {
                // The identifier function is called twice for an added item and must return the
                // same value each time.
                int key = getItemIdentifierHashCode(item);

                if (newUniqueObjects.ContainsKey(key))
                {
                    newUniqueObjects[key] = item;
                }
                else
                {
                    newUniqueObjects.Add(getItemIdentifierHashCode(item), item);
                }
            }

            // Compare the same data and generate the changes
            List<CollectionChangedItem<T>> changes = new List<CollectionChangedItem<T>>();
            List<CollectionChangedItem<T>> deleteItems = new List<CollectionChangedItem<T>>();

            int i = 0;
            // i is the old position of the entry among the unique current entries.
            foreach (var key in currentUniqueObjects.Keys)
            {
                int indexOfKeyInNewUniqueObjects = newUniqueObjects.IndexOfKey<int, T>(key);
                // Deletes are inserted at the front so they are emitted from the highest old index
                // down. Removing from the end first keeps the lower indices of the pending deletes
                // valid.
                if (indexOfKeyInNewUniqueObjects < 0)
                {
                    // means item removed
#pragma warning disable SA1129 
                    deleteItems.Insert(0, new CollectionChangedItem<T>(currentUniqueObjects[key], CollectionChangedType.Delete, i));
#pragma warning restore SA1129
                }
                else
                {
                    T newUniqueObject = newUniqueObjects[key];

                    if (isItemEqual(currentUniqueObjects[key], newUniqueObject) == false)
                    {                       
                            changes.Add(new CollectionChangedItem<T>(newUniqueObject, CollectionChangedType.Modify, i));
                    }
                    // Each entry holds the key, the old index and the new index of a surviving
                    // item.
                    movedItemList.Add(new int[] { key, i, indexOfKeyInNewUniqueObjects });
                }

                i++;
            }

            // We had to reorder the delete item list for the events since we delete the items from 
            // last to first
            changes.AddRange(deleteItems);

            // Found the moved items
            movedItemList.Sort((v1, v2) => { return v1[2] - v2[2]; });
            // After sorting by new index, position j in this list is the item's target index once
            // deletes are applied. Example: current A, B, C and new B, A, C move A from 0 to 1 and
            // B from 1 to 0, giving two moves and none for C.
            int movedListCount = movedItemList.Count;
            for (int j = 0; j < movedListCount; j++)
            {
                int[] movedItem = movedItemList[j];
                int key = movedItem[0];
                int oldItemIndex = movedItem[1];
                T newUniqueObject = newUniqueObjects[key];
                // Any delete shifts the following items, so every surviving item is then emitted
                // as a Move, even one whose old index equals j.
                if (deleteItems.Count > 0 || oldItemIndex != j)
                {
                    changes.Add(new CollectionChangedItem<T>(newUniqueObject, CollectionChangedType.Move, j));
                }
            }

            i = 0;

            foreach (var key in newUniqueObjects.Keys)
            {
                if (!currentUniqueObjects.ContainsKey(key))
                {
                    // movedListCount counts the items already placed. A new item whose index falls
                    // inside that range is inserted, otherwise it is appended. Example: current A,
                    // B and new A, C, B put C at 1, below 2, so it is an Insert; new A, B, C put C
                    // at 2, so it is an Add. The count grows with each new item.
                    T newUniqueObject = newUniqueObjects[key];
                    // Insert
                    if (i < movedListCount)
                    {
                        changes.Add(new CollectionChangedItem<T>(newUniqueObject, CollectionChangedType.Insert, i));
                    }
                    else
                    {
                        changes.Add(new CollectionChangedItem<T>(newUniqueObject, CollectionChangedType.Add, i));
                    }

                    movedListCount++;
                }

                i++;
            }

            // The returned order is modifies, then deletes from the last index down, then moves by
            // ascending target, then inserts and adds by ascending index. UpdateCollection applies
            // them in this order.
            CollectionChangedItem<T>[] changedItems = changes.ToArray();

            changes.Clear();
            changes = null;
            deleteItems.Clear();
            deleteItems = null;
            currentUniqueObjects.Clear();
            currentUniqueObjects = null;
            newUniqueObjects.Clear();
            newUniqueObjects = null;
            movedItemList.Clear();
            movedItemList = null;

            return changedItems;
        }

        /// <summary>
        /// Applies the change events to current collection.
        /// </summary>
        /// <typeparam name="T">Type of the element of the two collections.</typeparam>
        /// <param name="currentCollection">Type: IList{T}. The current collection get changed.</param>
        /// <param name="changes">Type: IEnumerable{CollectionChangedItem{T}}. The change events.</param>
        /// <param name="onClear">
        /// Type: Action{IList{T}}. The optional param. Invoked to clear current collection.
        /// </param>
        /// <param name="onAdd">
        /// Type: Action{IList{T}, int, T}. The optional param. Invoked to add item.
        /// </param>
        /// <param name="onInsert">
        /// Type: Action{IList{T}, int, T}. The optional param. Invoked to insert item.
        /// </param>
        /// <param name="onDelete">
        /// Type: Action{IList{T}, int, T}. The optional param. Invoked to delete item.
        /// </param>
        /// <param name="onModify">
        /// Type: Action{IList{T}, int, T}. The optional param. Invoked to modify item.
        /// </param>
        /// <param name="onMoveTo">
        /// Type: Action{IList{T}, int, T}. The optional param. Invoked to move item.
        /// </param>
        /// <returns>
        /// Type: IList{T}.
        /// The collection after change events are applied.
        /// </returns>
        public static IList<T> UpdateCollection<T>(
            this IList<T> currentCollection,
            IEnumerable<CollectionChangedItem<T>> changes,
            Action<IList<T>> onClear = null,
            Action<IList<T>, int, T> onAdd = null,
            Action<IList<T>, int, T> onInsert = null,
            Action<IList<T>, int, T> onDelete = null,
            Action<IList<T>, int, T> onModify = null,
            Action<IList<T>, int, T> onMoveTo = null)
        {
            // Null or empty changes return the list untouched. Count() enumerates the changes once
            // and the loop below enumerates them again, so a lazy sequence is evaluated twice.
            if (changes == null || changes.Count() <= 0)
            {
                return currentCollection;
            }

            onClear = onClear ?? new Action<IList<T>>(arr => arr.Clear());
            // The default add ignores the index and always appends.
            onAdd = onAdd ?? new Action<IList<T>, int, T>((arr, index, item) => arr.Add(item));
            onInsert =
                onInsert
                ?? new Action<IList<T>, int, T>(
                    (arr, index, item) =>
                    {
                        // An insert at or past the end falls back to onAdd.
                        if (index < arr.Count)
                        {
                            arr.Insert(index, item);
                        }
                        else
                        {
                            onAdd(arr, index, item);
                        }
                    });
            onDelete =
                onDelete
                ?? new Action<IList<T>, int, T>(
                    (arr, index, item) =>
                    {
                        // The item at the given index is removed only when its hash code matches.
                        // Otherwise the whole list is scanned and the last element with a matching
                        // hash code is removed.
                        if (index < arr.Count && arr[index] != null)
                        {
                            if (arr[index].GetHashCode() == item.GetHashCode())
                            {
                                arr.RemoveAt(index);
                                return;
                            }
                        }

                        // Any exception during the scan is swallowed and that delete is skipped.
                        try
                        {
                            int removedIndex = -1;
                            for (int j = 0; j < arr.Count; j++)
                            {
                                if (arr[j].GetHashCode() == item.GetHashCode())
                                {
                                    removedIndex = j;
                                }
                            }

                            if (removedIndex >= 0)
                            {
                                arr.RemoveAt(removedIndex);
                            }
                        }
                        catch
                        {
                        }
                    });
            onModify =
                onModify
                ?? new Action<IList<T>, int, T>(
                    (arr, index, newItem) =>
                    {
                        // A modify at an index outside the list is ignored.
                        if (index < arr.Count)
                        {
                            arr[index] = newItem;
                        }
                    });
            onMoveTo =
                onMoveTo
                ?? new Action<IList<T>, int, T>(
                    (arr, index, item) =>
                    {
                        // The item is located by hash code only, and the first match wins.
                        int oldIndex = -1;
                        for (int j = 0; item != null && j < arr.Count; j++)
                        {
                            if (arr[j].GetHashCode() == item.GetHashCode())
                            {
                                oldIndex = j;
                                break;
                            }
                        }

                        // The move is a delete followed by an insert through the configured
                        // callbacks, so a custom onDelete or onInsert also shapes moves. A target
                        // index at or past Count is ignored.
                        if (oldIndex > 0 && index < arr.Count && index != oldIndex)
                        {
                            onDelete(arr, oldIndex, item);
                            onInsert(arr, index, item);
                        }
                    });

            // Each change's index assumes all earlier changes have already been applied. ClearAll
            // runs onClear, and unknown operations are ignored.
            foreach (CollectionChangedItem<T> change in changes)
            {
                switch (change.Operation)
                {
                    case CollectionChangedType.Modify:
                        onModify(currentCollection, change.Index, change.Item);
                        break;
                    case CollectionChangedType.Add:
                        onAdd(currentCollection, change.Index, change.Item);
                        break;
                    case CollectionChangedType.Insert:
                        onInsert(currentCollection, change.Index, change.Item);
                        break;
                    case CollectionChangedType.ClearAll:
                        onClear(currentCollection);
                        break;
                    case CollectionChangedType.Delete:
                        onDelete(currentCollection, change.Index, change.Item);
                        break;
                    case CollectionChangedType.Move:
                        onMoveTo(currentCollection, change.Index, change.Item);
                        break;
                    default:
                        break;
                }
            }

            return currentCollection;
        }
    }
}
