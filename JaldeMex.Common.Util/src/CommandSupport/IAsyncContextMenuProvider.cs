namespace ElleLix.Visualization.CommandSupport
{
    /// <summary>
    /// Builds a context menu asynchronously when one is asked for.
    /// </summary>
    public interface IAsyncContextMenuProvider
    {
        IAsyncMenu BuildContextMenu();
    }
}
