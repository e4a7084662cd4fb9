namespace ElleLix.Visualization.CommandSupport
{
    /// <summary>
    /// Builds a context menu when one is asked for.
    /// </summary>
    public interface IContextMenuProvider
    {
        MenuViewModel BuildContextMenu();
    }
}
