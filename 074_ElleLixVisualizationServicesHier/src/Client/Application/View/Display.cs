using System.Windows;
using System.Windows.Media;

namespace ElleLix.Visualization.Client.Application.View
{
    /// <summary>
    /// A display shown by the view application: its name and the element that renders it.
    /// </summary>
    public class Display
    {
        public Display(string displayName, FrameworkElement frameworkElement)
        {
            this.DisplayName = displayName;
            this.FrameworkElement = frameworkElement;
        }

        public string DisplayName { get; }

        /// <summary>Gets the element that renders the display; null while it has none.</summary>
        public FrameworkElement FrameworkElement { get; }

        /// <summary>
        /// The pane the display is shown in (the nearest ContentPaneBase above its element), which
        /// navigation overlays follow; null when it is in none.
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
