using System.Collections.ObjectModel;

namespace ElleLix.Client.Hierarchy
{
    /// <summary>
    /// An item of the asset hierarchy with its contents.
    /// </summary>
    public class HierarchyItem
    {
        public HierarchyItem(ObservableCollection<HierarchyContentItem> contentItems)
        {
            this.ContentItems = new ReadOnlyObservableHierarchyContentItemCollection(contentItems);
        }

        /// <summary>
        /// Gets the contents of the item.
        /// </summary>
        public ReadOnlyObservableHierarchyContentItemCollection ContentItems { get; }
    }
}
