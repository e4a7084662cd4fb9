using ElleLix.Client.Hierarchy;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// A navigation item that stands for an asset of the hierarchy; its content items are the asset's.
    /// </summary>
    public class AssetBaseNavigationItemInternal : NavigationItemInternal
    {
        /// <summary>
        /// Gets or sets the asset's item in the hierarchy.
        /// </summary>
        public HierarchyItem HierarchyItem { get; set; }
    }
}
