namespace ElleLix.Client.Hierarchy
{
    /// <summary>
    /// A content that belongs to an item of the asset hierarchy.
    /// </summary>
    public class HierarchyContentItem
    {
    }
}
