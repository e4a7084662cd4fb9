// Stand-in for System.Windows.Interactivity.AttachableCollection<T> (Blend SDK): attaches its items to its own object.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace System.Windows.Interactivity
{
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        private readonly List<T> attached = new List<T>();
        private DependencyObject associatedObject;

        internal AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
        }

        public DependencyObject AssociatedObject => associatedObject;

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
            {
                return;
            }
            if (associatedObject != null)
            {
                throw new InvalidOperationException("A collection can be attached to one object only.");
            }
            associatedObject = dependencyObject;
            foreach (T item in this)
            {
                AttachItem(item);
            }
        }

        public void Detach()
        {
            foreach (T item in attached.ToArray())
            {
                DetachItem(item);
            }
            associatedObject = null;
        }

        private void AttachItem(T item)
        {
            item.Attach(associatedObject);
            attached.Add(item);
        }

        private void DetachItem(T item)
        {
            item.Detach();
            attached.Remove(item);
        }

        /// <summary>
        /// Items added while attached are attached; removed ones (all of them on Clear) are detached.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (associatedObject == null)
            {
                return;
            }
            // Unlike the Blend SDK, which throws when an item is added twice, a duplicate is kept
            // and attached once.
            foreach (T item in attached.ToArray())
            {
                if (!Contains(item))
                {
                    DetachItem(item);
                }
            }
            foreach (T item in this)
            {
                if (!attached.Contains(item))
                {
                    AttachItem(item);
                }
            }
        }
    }
}
