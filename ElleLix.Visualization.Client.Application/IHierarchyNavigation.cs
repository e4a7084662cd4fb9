using ElleLix.Visualization.Client.Application.View;

namespace ElleLix.Visualization.Client.Application
{
    /// <summary>
    /// The application's service that puts the navigation buttons over the displays it shows in panes.
    /// </summary>
    public interface IHierarchyNavigation
    {
        /// <summary>
        /// Called by the application once it has shown the display in the pane.
        /// </summary>
        void OnDisplayShown(Display display, ContentPaneBase pane);
    }
}
