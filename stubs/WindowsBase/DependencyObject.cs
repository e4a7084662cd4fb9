// Stand-in for System.Windows.DependencyObject of WPF's WindowsBase: the base of elements and freezables (no property system).
using System.Windows.Threading;

namespace System.Windows
{
    public class DependencyObject : DispatcherObject
    {
    }
}
