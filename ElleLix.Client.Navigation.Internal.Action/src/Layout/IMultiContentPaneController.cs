using ElleLix.Visualization.Layout.Model;

namespace ElleLix.Visualization.Layout.ViewModel
{
    /// <summary>
    /// Controls the contents of a multi-content pane.
    /// </summary>
    public interface IMultiContentPaneController
    {
        /// <summary>
        /// The index of the item that shows the content.
        /// </summary>
        int FindItemIndexForContent(IContentPaneContent content);
    }
}
