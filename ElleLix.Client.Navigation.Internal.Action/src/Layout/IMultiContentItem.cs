namespace ElleLix.Visualization.Layout.Model
{
    /// <summary>
    /// One of the items of a multi-content pane.
    /// </summary>
    public interface IMultiContentItem
    {
    }
}
