// Stand-in for Telerik.Windows.Controls.GridViewDataColumn (Telerik UI for WPF): a column whose cells show the row's
// value through DataMemberBinding.
namespace Telerik.Windows.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using Telerik.Windows.Controls.GridView;

    public class GridViewDataColumn : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }

        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            var text = new TextBlock { DataContext = dataItem };
            if (DataMemberBinding != null)
                text.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return text;
        }
    }
}
