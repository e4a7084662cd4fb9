using System.Windows;
using System.Windows.Media;
using ElleLix.Client.CommonTypes;

namespace ElleLix.Visualization.Client.Application.View
{
    /// <summary>
    /// A content shown in a pane.
    /// </summary>
    public class Display
    {
        public Display()
        {
        }

        public Display(string displayName, FrameworkElement frameworkElement)
        {
            this.DisplayName = displayName;
            this.FrameworkElement = frameworkElement;
        }

        /// <summary>
        /// Gets or sets the name of the display.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the navigation action that showed the display.
        /// </summary>
        public INavigationActionContext NavigationActionContext { get; set; }

        /// <summary>
        /// Gets or sets the element that shows the display.
        /// </summary>
        public FrameworkElement FrameworkElement { get; set; }

        /// <summary>
        /// The pane that holds the display: the nearest <see cref="ContentPaneBase"/> above its element, or null.
        /// </summary>
        public FrameworkElement GetNavigationContainerOnPane(IShowContent showContentService)
        {
            for (DependencyObject element = this.FrameworkElement; element != null; element = VisualTreeHelper.GetParent(element))
            {
                if (element is ContentPaneBase pane)
                {
                    return pane;
                }
            }

            return null;
        }
    }
}
