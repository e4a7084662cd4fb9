// Stand-in for Telerik.Windows.Controls.RadGridView (Telerik UI for WPF): keeps the grid's source, columns, selection and
// settings; it draws no rows or cells and has no cell editor (WPF does not run here), so CellValidating is never raised.
namespace Telerik.Windows.Controls
{
    using System;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Controls;
    using Telerik.Windows.Controls.GridView;
    using Telerik.Windows.Data;

    public class RadGridView : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(RadGridView),
            new PropertyMetadata((d, e) => ((RadGridView)d).Items.SetSource((IEnumerable)e.NewValue)));

        public RadGridView()
        {
            Items = new DataItemCollection();
            Columns = new ObservableCollection<GridViewColumn>();
            Columns.CollectionChanged += Columns_CollectionChanged;
            SelectedCells = new ObservableCollection<GridViewCellInfo>();
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataItemCollection Items { get; }

        public ObservableCollection<GridViewColumn> Columns { get; }

        public bool AutoGenerateColumns { get; set; }

        public SelectionMode SelectionMode { get; set; }

        public GridViewClipboardPasteMode ClipboardPasteMode { get; set; }

        public object SelectedItem { get; set; }

        public ObservableCollection<GridViewCellInfo> SelectedCells { get; }

        public GridViewCell CurrentCell { get; set; }

        /// <summary>
        /// Raised before a cell edit is committed; a handler that clears IsValid rejects the value.
        /// </summary>
        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating;

        /// <summary>
        /// Puts the current cell in edit mode; the stand-in has no cell editor, so no edit begins.
        /// </summary>
        public bool BeginEdit()
        {
            return false;
        }

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (GridViewColumn column in e.OldItems)
                    column.DataControl = null;
            if (e.NewItems != null)
                foreach (GridViewColumn column in e.NewItems)
                    column.DataControl = this;
        }
    }
}
