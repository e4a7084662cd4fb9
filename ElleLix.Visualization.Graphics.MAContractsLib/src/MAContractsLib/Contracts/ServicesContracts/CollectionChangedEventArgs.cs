using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// The changes made to a collection, in the order they were applied.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public class CollectionChangedEventArgs<T> : EventArgs
    {
        public CollectionChangedEventArgs(CollectionChangedItem<T>[] changedItems)
        {
            this.ChangedItems = changedItems;
        }

        public CollectionChangedItem<T>[] ChangedItems { get; private set; }
    }
}
