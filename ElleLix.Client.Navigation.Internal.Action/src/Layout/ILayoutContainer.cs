namespace ElleLix.Visualization.Layout.Model
{
    /// <summary>
    /// What holds a shown layout.
    /// </summary>
    public interface ILayoutContainer
    {
        /// <summary>
        /// The object whose values the layout shows.
        /// </summary>
        string GetOwningObject();
    }
}
