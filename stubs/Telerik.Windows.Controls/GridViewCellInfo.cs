// Stand-in for Telerik.Windows.Controls.GridViewCellInfo (Telerik UI for WPF): one selected cell, named by its row's data item.
namespace Telerik.Windows.Controls
{
    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, GridViewColumn column)
        {
            Item = item;
            Column = column;
        }

        public object Item { get; private set; }

        public GridViewColumn Column { get; private set; }
    }
}
