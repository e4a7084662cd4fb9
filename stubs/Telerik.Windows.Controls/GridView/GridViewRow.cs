// Stand-in for Telerik.Windows.Controls.GridView.GridViewRow (Telerik UI for WPF): the row shown for one data item.
namespace Telerik.Windows.Controls.GridView
{
    using System.Windows.Controls;

    public class GridViewRow : Control
    {
        public object Item { get; set; }

        public bool IsSelected { get; set; }

        public bool IsCurrent { get; set; }
    }
}
