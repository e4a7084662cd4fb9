namespace ElleLix.Visualization.Layout.Model
{
    /// <summary>
    /// Something a pane can show.
    /// </summary>
    public interface IContentPaneContent
    {
    }
}
