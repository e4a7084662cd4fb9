using System.Windows.Controls;

namespace ElleLix.Visualization.Client.Application.View
{
    /// <summary>
    /// A pane of a layout; the display it shows is its content.
    /// </summary>
    public abstract class ContentPaneBase : ContentControl
    {
    }
}
