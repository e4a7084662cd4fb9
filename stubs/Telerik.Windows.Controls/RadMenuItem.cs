// Stand-in for Telerik.Windows.Controls.RadMenuItem (Telerik UI for WPF): a WPF menu item; its Header names the command.
namespace Telerik.Windows.Controls
{
    using System.Windows.Controls;

    public class RadMenuItem : MenuItem
    {
    }
}
