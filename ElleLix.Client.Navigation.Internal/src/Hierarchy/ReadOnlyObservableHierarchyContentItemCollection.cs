using System.Collections.ObjectModel;

namespace ElleLix.Client.Hierarchy
{
    /// <summary>
    /// A read-only view of hierarchy content items that follows the collection it wraps.
    /// </summary>
    public class ReadOnlyObservableHierarchyContentItemCollection : ReadOnlyObservableCollection<HierarchyContentItem>
    {
        public ReadOnlyObservableHierarchyContentItemCollection(ObservableCollection<HierarchyContentItem> items)
            : base(items)
        {
        }
    }
}
