// Stand-in for Telerik.Windows.RadRoutedEventArgs (Telerik UI for WPF): the routed event data of the menu's ItemClick.
namespace Telerik.Windows
{
    using System.Windows;

    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}
