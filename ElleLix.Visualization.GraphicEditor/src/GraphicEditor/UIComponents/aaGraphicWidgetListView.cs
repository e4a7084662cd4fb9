using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.IDE;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// Helper class to store the type and name data member.
	/// </summary>
	internal class aaGraphicWidgetDataTypeMap
	{
		private aaGraphicWidgetType m_type;
		private string m_name;

		public aaGraphicWidgetDataTypeMap(aaGraphicWidgetType type, string name)
		{
			m_type = type;
			m_name = name;
		}

		public aaGraphicWidgetType Type
		{
			get { return m_type; }
		}

		public string Name
		{
			get { return m_name; }
		}

	}

	/// <summary>
	/// Implements the manual sorting of items by columns.
	/// </summary>
	class ListViewWidgetItemComparer : IComparer
	{
		private int col;
		private SortOrder SortStyle;
		public ListViewWidgetItemComparer()
		{
			col = 0;
			SortStyle = SortOrder.None;
		}

		/// <summary>
		/// This overload leaves SortStyle at its default, SortOrder.None, so Compare takes the
		/// reversed (descending) branch.
		/// </summary>
		public ListViewWidgetItemComparer(int column)
		{
			col = column;
		}

		public ListViewWidgetItemComparer(int column, SortOrder Style)
		{
			col = column;
			SortStyle = Style;
		}

		public int Compare(object x, object y)
		{
			// Only Ascending compares x to y; every other SortStyle, None included, swaps the
			// arguments. The comparison is culture-aware on the subitem text, so col must be a
			// valid subitem index for every item.
			if (SortStyle == SortOrder.Ascending)
				return System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare(((ListViewItem)x).SubItems[col].Text, ((ListViewItem)y).SubItems[col].Text, System.Globalization.CompareOptions.None);
			else
                return  System.Globalization.CultureInfo.CurrentCulture.CompareInfo.Compare(((ListViewItem)y).SubItems[col].Text, ((ListViewItem)x).SubItems[col].Text, System.Globalization.CompareOptions.None); 
		}
	}

	/// <summary>
	/// aaGraphicWidgetListView displays the graphic items (animation widgets) 
	/// </summary>
	public class aaGraphicWidgetListView : IdeListView
	{
		int m_currentSortColumn;
		SortOrder m_currentSortOrder = SortOrder.Ascending;
		bool m_blockInvalidSelection = true; 

		/// <summary>
		/// Constructs an instance of class aaGraphicWidgetListView 
		/// </summary>
		public aaGraphicWidgetListView()
		{
			// Subscribed here, so this handler runs before ColumnClick handlers added later, and
			// those see the updated sort column and order.
			this.ColumnClick += new ColumnClickEventHandler(aaGraphicWidgetListView_ColumnClick);
		}

        /// <summary>
        /// Property to enable the blocking mode for selecting the item in listgrid.
        /// </summary>
        public bool BlockInvalidSelection
        {
            get
            {
                return m_blockInvalidSelection;
            }
            set
            {
                m_blockInvalidSelection = value;
            }
        }

		/// <summary>
		/// Sorts the items in the list view.When a column header is clicked the items 
		/// in the list are to be sorted by the column in ascending order and 
		/// when the same header is clicked again the list to be sorted in descending order 
		/// </summary>
		protected override void OnColumnClick(System.Windows.Forms.ColumnClickEventArgs e)
		{
			// With nothing selected, ColumnClick is still raised and there is no selection
			// to restore.
			ListView.SelectedListViewItemCollection selectedItems = SelectedItems;
			if (selectedItems.Count == 0)
			{
				base.OnColumnClick(e);
				return;
			}
			// Only the first selected item's text is remembered. After the ColumnClick handlers
			// run, the first item with that text is selected again, so duplicate texts can move
			// the selection to a different item.
			string text = string.Empty;
			text = selectedItems[0].Text;

			base.OnColumnClick(e);

			//Restore selection.
			foreach (ListViewItem itm in this.Items)
			{
				if (itm.Text == text)
				{
					itm.Selected = true;
					OnSelectedIndexChanged(new SelectionChangeEventArgs());
					return;
				}
			}
		}

		/// <summary>
		/// Returns or sets the current sort column
		/// </summary>
		internal int CurrentSortColumn
		{
			get { return m_currentSortColumn; }
			set { m_currentSortColumn = value; }
		}

		/// <summary>
		/// Returns or sets the current sort order.
		/// </summary>
		internal SortOrder CurrentSortOrder
		{
			get { return m_currentSortOrder; }
			set { m_currentSortOrder = value; }
		}

		/// <summary>
		/// Event to be called when the column is clicked in the widget listview
		/// </summary>
		/// <param name="sender">sender of the event</param>
		/// <param name="e">column click event arguments</param>
		private void aaGraphicWidgetListView_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The state starts at column 0, Ascending. So the first click on column 0 gives
			// Descending, while the first click on column 2 gives Ascending.
			if (m_currentSortColumn != e.Column)
			{
				m_currentSortColumn = e.Column;
				m_currentSortOrder = SortOrder.Ascending;
				return;
			}
			if (m_currentSortOrder == SortOrder.Ascending)
				m_currentSortOrder = SortOrder.Descending;
			else 
				m_currentSortOrder = SortOrder.Ascending;
		}

		/// <summary>
		/// Ignores the selection change when the list has items but none is selected.
		/// </summary>
		/// <param name="e">event arguments</param>
		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Swallows the transient empty-selection notification while items exist, so listeners
			// keep the last selected widget. An empty list still passes through.
			if (Items.Count > 0 && SelectedIndices.Count == 0)
			{
				return;
			}		
			base.OnSelectedIndexChanged(e);
		}
		/// <summary>
		/// Block invalid selection in the widget list. No selction if
		/// empty area clicked.
		/// </summary>
		/// <param name="m"></param>
		protected override void WndProc(ref Message m)
		{

			if (m_blockInvalidSelection)
			{
				// Covers the left and right button down, up and double-click messages.
				if (
					// Left Mouse button
					m.Msg == 0x201 || // WM_LBUTTONDOWN
                    m.Msg == 0x202 || // WM_LBUTTONUP
					m.Msg == 0x203 || 
                    // Right Mouse button
					m.Msg == 0x204 || 
                    m.Msg == 0x205 ||
                    m.Msg == 0x206)
				{
					//Block mouse down if path empty area.
					short x = (short)m.LParam;
					// LParam packs the client x in the low 16 bits and y in the high 16 bits, each
					// signed, so positions left of or above the client area stay negative.
					short y = (short)((uint)m.LParam >> 16);
					Point p = new Point(x, y);

					ListViewHitTestInfo hti = this.HitTest(p);

                    if (hti.Item == null)
                    {
                        // Marking the message handled and skipping base.WndProc keeps the ListView
                        // from seeing a click on empty space, so the current selection is not
                        // cleared.
                        m.Result = new IntPtr(1);
                        return;
                    }
				}
			}
			base.WndProc(ref m);
		}

	}

}
