using System.Collections.ObjectModel;

namespace ElleLix.Client.Navigation
{
    /// <summary>
    /// A read-only view of navigation items that follows the collection it wraps.
    /// </summary>
    public class ReadOnlyNavigationItemCollection : ReadOnlyObservableCollection<NavigationItem>
    {
        public ReadOnlyNavigationItemCollection(ObservableCollection<NavigationItem> items)
            : base(items)
        {
        }
    }
}
