/*
 * Keeps three empty placeholder items at the end of an observable collection, so a grid always has
 * blank rows to type into. Editing a placeholder turns it, and any placeholders before it, into
 * regular items. It then drops the placeholders after it and appends three fresh ones. Clear
 * unsubscribes the current placeholders and removes them from the collection.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace WPFDocument.GridHelpers
{
    // This class maintains a bunch of empty items at the end of a collection (for RadGridView)
    internal class GridCollectionManagement<T> where T : class, INotifyPropertyChanged, new()
    {
        ObservableCollection<T> _collection;
        /// <summary>
        /// The current placeholders, in collection order, each subscribed to PropertyChanged.
        /// </summary>
        T[] _lastItems = new T[3];

        public GridCollectionManagement(ObservableCollection<T> c)
        {
            this._collection = c;
            this.Init();
        }

        public void Clear()
        {
            foreach (T item in this._lastItems)
            {
                item.PropertyChanged -= GridCollectionManagement_PropertyChanged;
                this._collection.Remove(item);
            }
        }

        public void Init()
        {
            for (int i = 0; i < this._lastItems.Length; ++i)
            {
                this._lastItems[i] = new T();
                this._lastItems[i].PropertyChanged += GridCollectionManagement_PropertyChanged;
                this._collection.Add(this._lastItems[i]);
            }
        }

        void GridCollectionManagement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            for (int i = 0; i < this._lastItems.Length; ++i)
            {
                // Example: with [A, p0, p1, p2], editing p1 unsubscribes p0 and p1 and removes p2.
                // Init then yields [A, p0, p1, n0, n1, n2].
                this._lastItems[i].PropertyChanged -= GridCollectionManagement_PropertyChanged;
                if (this._lastItems[i] == (sender as T))
                {
                    for (int j = i + 1; j < this._lastItems.Length; ++j)
                    {
                        this._lastItems[j].PropertyChanged -= GridCollectionManagement_PropertyChanged;
                        this._collection.Remove(this._lastItems[j]);
                    }
                    break;
                }
            }

            this.Init();
        }
    }
}
