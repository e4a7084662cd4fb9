using System.Collections.Specialized;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// A change in a navigation model: an item added or removed, or (Replace) a property of an item changed.
    /// </summary>
    public class NotifyNavigationModelChangedEventArgs : NotifyCollectionChangedEventArgs
    {
        /// <summary>
        /// An item added or removed.
        /// </summary>
        public NotifyNavigationModelChangedEventArgs(NotifyCollectionChangedAction action, object changedItem)
            : base(action, changedItem)
        {
        }

        /// <summary>
        /// A property of the item changed; the item is both the new and the old item.
        /// </summary>
        public NotifyNavigationModelChangedEventArgs(NotifyCollectionChangedAction action, object changedItem, string propertyName)
            : base(action, changedItem, changedItem)
        {
            this.PropertyName = propertyName;
        }

        /// <summary>
        /// Gets the name of the changed property; null for an add or remove.
        /// </summary>
        public string PropertyName { get; }
    }
}
