// Stand-in for Telerik.Windows.Data.DataItemCollection (Telerik UI for WPF): the grid's view of its ItemsSource, passing
// on the source's collection changes (a new source counts as a reset).
namespace Telerik.Windows.Data
{
    using System.Collections;
    using System.Collections.Specialized;

    public class DataItemCollection : IEnumerable, INotifyCollectionChanged
    {
        private IEnumerable _source;

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        internal void SetSource(IEnumerable source)
        {
            var old = _source as INotifyCollectionChanged;
            if (old != null)
                old.CollectionChanged -= Source_CollectionChanged;
            _source = source;
            var now = _source as INotifyCollectionChanged;
            if (now != null)
                now.CollectionChanged += Source_CollectionChanged;
            Source_CollectionChanged(_source, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// The item's zero-based position, or -1 when it is not in the source.
        /// </summary>
        public int IndexOf(object item)
        {
            int i = 0;
            foreach (object o in this)
            {
                if (Equals(o, item))
                    return i;
                i++;
            }
            return -1;
        }

        public IEnumerator GetEnumerator()
        {
            return (_source ?? new object[0]).GetEnumerator();
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
                CollectionChanged(this, e);
        }
    }
}
