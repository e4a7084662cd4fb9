namespace ElleLix.Client.Navigation.Internal.Helper
{
    /// <summary>
    /// Paths of navigation items.
    /// </summary>
    public static class PathUtil
    {
        /// <summary>
        /// The names from the top item down to the item, joined by backslashes, such as "Plant\Area1\Pump".
        /// </summary>
        public static string GetItemPath(NavigationItem item)
        {
            return item.Parent == null ? item.Name : item.Parent.Path + "\\" + item.Name;
        }
    }
}
