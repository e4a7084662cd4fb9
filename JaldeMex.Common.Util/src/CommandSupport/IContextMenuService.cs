using System.Windows;
using System.Windows.Controls.Primitives;

namespace ElleLix.Visualization.CommandSupport
{
    /// <summary>
    /// Shows a menu as the context menu of an element, placed as given.
    /// </summary>
    public interface IContextMenuService
    {
        void DisplayMenu(MenuViewModel menu, FrameworkElement target, PlacementMode placementMode, double horizontalOffset, double verticalOffset);

        void DisplayMenu(IAsyncMenu menu, FrameworkElement target, PlacementMode placementMode, double horizontalOffset, double verticalOffset);
    }
}
