using ElleLix.Client.CommonTypes;

namespace ElleLix.Visualization.Client.Application.View
{
    /// <summary>
    /// A content shown in a pane.
    /// </summary>
    public class Display
    {
        /// <summary>
        /// Gets or sets the navigation action that showed the display.
        /// </summary>
        public INavigationActionContext NavigationActionContext { get; set; }

        /// <summary>
        /// Gets or sets the element that shows the display.
        /// </summary>
        public object FrameworkElement { get; set; }
    }
}
