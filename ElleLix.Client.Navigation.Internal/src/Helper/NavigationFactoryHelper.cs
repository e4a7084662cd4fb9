namespace ElleLix.Client.Navigation.Internal.Helper
{
    /// <summary>
    /// Creates the parts of navigation items.
    /// </summary>
    public static class NavigationFactoryHelper
    {
        /// <summary>
        /// Creates the core (children, actions, auto fill state) of the item.
        /// </summary>
        public static NavigationItemsCore CreateNavigationCoreItem(NavigationItemInternal item)
        {
            return new NavigationItemsCore(item);
        }
    }
}
