// Stand-in for Telerik.Windows.Controls.GridView.GridViewCell (Telerik UI for WPF): one cell of a row, holding the
// element its column made.
namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCell : System.Windows.Controls.ContentControl
    {
        public GridViewColumn Column { get; set; }

        public GridViewRow ParentRow { get; set; }

        public bool IsCurrent { get; set; }
    }
}
