using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The list of a symbol's custom properties: sorted by the column clicked (a second click
    /// turns the order), a click beside the rows keeps the row selected, a double click renames
    /// the row where names are edited in place.
    /// </summary>
    [ToolboxItem(false)]
    public class aaGraphicAttributeListView : ListView
    {
        public aaGraphicAttributeListView()
        {
            CurrentSortOrder = SortOrder.Ascending;
        }

        /// <summary>The order the rows are sorted in.</summary>
        [DefaultValue(SortOrder.Ascending)]
        public SortOrder CurrentSortOrder { get; set; }

        /// <summary>The column the rows are sorted by.</summary>
        [DefaultValue(0)]
        public int CurrentSortColumn { get; set; }

        /// <summary>True while a click beside the rows keeps the selection.</summary>
        [DefaultValue(false)]
        public bool BlockInvalidSelection { get; set; }

        /// <summary>True when a double click on a row starts renaming it.</summary>
        [DefaultValue(false)]
        public bool ItemEdit { get; set; }

        /// <summary>
        /// Sorts the rows by the column in the order given.
        /// </summary>
        public void Sort(int column, SortOrder order)
        {
            CurrentSortColumn = column;
            CurrentSortOrder = order;
            ListViewItemSorter = new ListViewItemComparer(column, order);
            Sort();
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            SortOrder order = e.Column == CurrentSortColumn && CurrentSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            Sort(e.Column, order);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (BlockInvalidSelection && GetItemAt(e.X, e.Y) == null)
                return;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (BlockInvalidSelection && GetItemAt(e.X, e.Y) == null)
                return;
            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            ListViewItem item = GetItemAt(e.X, e.Y);
            if (ItemEdit && LabelEdit && item != null)
                item.BeginEdit();
        }
    }

    /// <summary>
    /// Compares the rows of a list by the text of one column, in the order given.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        private readonly int m_column;
        private readonly SortOrder m_order;

        public ListViewItemComparer(int column, SortOrder order)
        {
            m_column = column;
            m_order = order;
        }

        public int Compare(object x, object y)
        {
            string left = Text((ListViewItem)x), right = Text((ListViewItem)y);
            int result = string.Compare(left, right, true, CultureInfo.CurrentCulture);
            return m_order == SortOrder.Descending ? -result : m_order == SortOrder.None ? 0 : result;
        }

        private string Text(ListViewItem item)
        {
            return m_column < item.SubItems.Count ? item.SubItems[m_column].Text : string.Empty;
        }
    }
}
