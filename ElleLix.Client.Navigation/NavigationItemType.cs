namespace ElleLix.Client.Navigation
{
    /// <summary>
    /// The kind of a navigation item.
    /// </summary>
    public enum NavigationItemType
    {
        Custom
    }
}
