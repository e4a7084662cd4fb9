using System;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Contracts.ServicesContracts
{
    /// <summary>
    /// One change of a collection: the item, the operation and the index it applies at.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    [Serializable]
    public class CollectionChangedItem<T>
    {
        public CollectionChangedItem(T item, CollectionChangedType operation, int index)
        {
            this.Item = item;
            this.Operation = operation;
            this.Index = index;
        }

        public T Item { get; set; }

        public CollectionChangedType Operation { get; set; }

        public int Index { get; set; }
    }
}
