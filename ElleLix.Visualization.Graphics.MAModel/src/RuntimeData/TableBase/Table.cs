namespace ElleLix.Visualization.Services.RuntimeData.TableBase
{
    using System.Collections.Generic;

    /// <summary>
    /// A table of items in the order they were added; an item's index is its place.
    /// </summary>
    public class Table<T> : ITable
    {
        private readonly List<T> items = new List<T>();

        public int Count
        {
            get { return this.items.Count; }
        }

        /// <summary>
        /// Gets a copy of the items.
        /// </summary>
        public T[] Items
        {
            get { return this.items.ToArray(); }
        }

        /// <summary>
        /// Adds the item and returns its index.
        /// </summary>
        public int Add(T item)
        {
            this.items.Add(item);
            return this.items.Count - 1;
        }

        public void Clear()
        {
            this.items.Clear();
        }

        public T GetItem(int index)
        {
            return this.items[index];
        }

        public object GetTableItem(int index)
        {
            return this.items[index];
        }
    }
}
