using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace ElleLix.Visualization.Client.Common
{
    /// <summary>
    /// The window that hosts the slide-in panes of a layout window, each docked to one of its sides
    /// with its tab in the middle of that side.
    /// </summary>
    public class SlideInHostWindow : Window
    {
        /// <summary>Gets the sides that have a slide-in pane.</summary>
        public Collection<Dock> SlideInSides { get; } = new Collection<Dock>();

        /// <summary>Gets or sets whether a slide-in pane is open.</summary>
        public bool IsSlideInPaneActive { get; set; }
    }
}
