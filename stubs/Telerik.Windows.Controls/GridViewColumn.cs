// Stand-in for Telerik.Windows.Controls.GridViewColumn (Telerik UI for WPF): a grid column that makes the element shown
// in each of its cells, and reports DataControl once the grid takes it into its Columns.
namespace Telerik.Windows.Controls
{
    using System.ComponentModel;
    using System.Windows;
    using Telerik.Windows.Controls.GridView;

    public abstract class GridViewColumn : FrameworkContentElement, INotifyPropertyChanged
    {
        private RadGridView _dataControl;

        public object Header { get; set; }

        public RadGridView DataControl
        {
            get { return _dataControl; }
            internal set
            {
                _dataControl = value;
                OnPropertyChanged(new PropertyChangedEventArgs("DataControl"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public abstract FrameworkElement CreateCellElement(GridViewCell cell, object dataItem);

        /// <summary>
        /// Makes the cells' elements again; the stand-in grid realizes no cells, so there is none to redo.
        /// </summary>
        public void Refresh()
        {
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }
    }
}
