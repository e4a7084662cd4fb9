using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Collections;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaCustomDataGrid : DataGrid
	{
		public const int WM_LBUTTONDOWN = 0x0201;  //Left mouse button down
		public const int WM_LBUTTONUP = 0x0202;  //Left mouse button up

		internal int FontColumnIndex = 0;

		private int m_hitRow = -1;
		private int m_hitCol = -1;
		private ToolTip m_toolTip = null;
		private bool m_disposed = false;
		protected bool m_hasFocus = false;
		protected bool m_isScrolling = false;
		private ArrayList m_resizableColumnIndices = new ArrayList();

		/// <summary>
		/// Guarantees one table style, so Initialize and ResizeColumns always have TableStyles[0]
		/// to work with. The tooltip waits one second before it shows.
		/// </summary>
		public aaCustomDataGrid()
		{
			m_toolTip = new ToolTip();
			m_toolTip.InitialDelay = 1000;
			if( this.TableStyles != null)
			{
				if (this.TableStyles.Count == 0)
				{
					TableStyles.Add( new DataGridTableStyle());  
				}
			}
			// add an idle event handler...
			Application.Idle += new EventHandler( this.Application_Idle );
		}

		/// <summary>
		/// Runs on every idle pass of the UI thread. While the grid has focus, it keeps the current
		/// row selected; once focus is lost, it clears the selection. The disposed flag stops this
		/// work after Dispose.
		/// </summary>
		private void Application_Idle( object sender, EventArgs e)
		{
			if (!m_disposed)
			{
				if (m_hasFocus)
				{
					int currRow = this.CurrentCell.RowNumber;
					int count = 0;
					if(DataSource != null )
					{
						IList list = DataSource as IList;
						if(list != null)
						{
							count = list.Count;
						}
					}

					// The count check skips the current row when it lies outside the bound list,
					// for example a position equal to the count.
					if (currRow < count && currRow >= 0 && !IsSelected( currRow))
					{
						Select( currRow);
					}
				}//end if has focus
				else
				{
					UnSelectRow();
				}
			}
		}

		public int HitRow
		{
			get
			{
				return m_hitRow;
			}
			set
			{
				m_hitRow = value;
			}
		}

		public int HitCol
		{
			get
			{
				return m_hitCol;
			}
			set
			{
				m_hitCol = value;
			}
		}

		public bool HasFocus
		{
			get
			{
				return m_hasFocus;
			}
			set
			{
				m_hasFocus = value;
			}
		}

		internal bool IsScrolling
		{
			get
			{
				return m_isScrolling;
			}
			set
			{
				m_isScrolling = value;
			}
		}

		/// <summary>
		/// Add a column that can be resized
		/// </summary>
		/// <param name="columnIndex"></param>
		internal void AddResizableColumnIndex(int columnIndex)
		{
			if (m_resizableColumnIndices != null)
			{
				// Negative indices and duplicates are ignored. The ArrayList boxes the ints, and
				// Contains compares them by value.
				if (!m_resizableColumnIndices.Contains(columnIndex) && columnIndex >= 0)
				{
					m_resizableColumnIndices.Add(columnIndex);
				}
			}
		}

		internal void UpdateToolTip( string p_toolTipText)
		{
			if( m_toolTip != null)
			{
				// check to see if the tool tip is active...
				if( m_toolTip.Active)
				{
					m_toolTip.Active = false ;
				}

				// A null or empty text leaves the tooltip inactive, which keeps it hidden.
				if( p_toolTipText != null && p_toolTipText.Length > 0)
				{
					// reset the tool text...
					m_toolTip.SetToolTip( this, p_toolTipText);
					m_toolTip.Active = true;
				}
			}
		}

		internal void HideToolTip()
		{
			if( m_toolTip != null)
			{
				// check to see if the tool tip is active...
				if( m_toolTip.Active)
				{
					m_toolTip.Active = false ;
				}
			}
		}
		protected override void Dispose(bool disposing)
		{
			m_disposed = true;
			base.Dispose (disposing);
			// Application.Idle is a static event that holds a reference to this grid, so the
			// handler must be removed for the grid to be collected. Removing a handler that is not
			// subscribed does nothing, so repeated Dispose calls are harmless.
			Application.Idle -= new EventHandler( this.Application_Idle );
		}

		/// <summary>
		/// Mono's grid takes no current cell without a window: once the window is gone for good the
		/// grid lets go of its list, so the list may still change (its owner clears it on disposal).
		/// </summary>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (!RecreatingHandle)
			{
				DataSource = null;
			}
			base.OnHandleDestroyed(e);
		}

		internal void  UnSelectRow()
		{
			int row = GetSelectedRow();
			if (row >= 0)
			{
				UnSelect( row);
			}
		}

		internal int GetItemCount()
		{
			if( this.DataSource != null)
			{
				IList list = this.DataSource as IList;
				if( list != null)
				{
					return list.Count;
				}
				else
				{
					return 0;
				}
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// Returns the first selected row index, or -1 when no row is selected or the list is
		/// empty. Exceptions from IsSelected are swallowed, and the index found so far is returned.
		/// </summary>
		internal int  GetSelectedRow()
		{
			int selRow = -1;
			int itemCount = GetItemCount();
			try
			{
				for (   int i=0; i < itemCount; i++)
				{
					if( IsSelected(i) )  
					{
						selRow = i;
						break;
					}
				}
			}
			catch
			{
			}
			return selRow;
		}

		protected override void GridVScrolled(object sender, ScrollEventArgs se)
		{
			// set the flag so that dataRow_changed event does not update the
			// borders: because when you scroll, the vert scrollbar will get hidden
			// and thus the size changes!!! 
			this.m_isScrolling = true;
			base.GridVScrolled (this, se);
			this.m_isScrolling = false;
		}

		protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				System.Windows.Forms.DataGrid.HitTestInfo ht = this.HitTest( new System.Drawing.Point(e.X , e.Y ) );
				if (ht.Type == System.Windows.Forms.DataGrid.HitTestType.ColumnResize)
				{
					if( (this.m_resizableColumnIndices != null)
						&& (this.m_resizableColumnIndices.Contains( ht.Column))
						)
					{
						base.OnMouseDown (e);
						return;
					}
					else
					{
						// previous processing allowed us to ignore this presumably
						// because we got a ColumnResize hit but the column is not resizable...
						return;
					}
				}
				// after mouse down, we want the selection to be changed... so invoke the
				// base's method
				base.OnMouseDown (e);
			}
			catch
			{
			}
		}

		/// <summary>
		/// to stop getting focus on pressing arrow keys on the DataGrid
		/// </summary>
		/// <param name="m"></param>
		/// <returns></returns>
		protected override bool ProcessKeyPreview(ref Message m)
		{
			// The mask strips modifier bits, so Shift or Ctrl with an arrow key still matches.
			// These keys return false without going through the base preview.
			switch ((System.Windows.Forms.Keys)((int)m.WParam & (long)System.Windows.Forms.Keys.KeyCode))
			{
				case System.Windows.Forms.Keys.Up :
				case System.Windows.Forms.Keys.Down :
				case System.Windows.Forms.Keys.Right :
				case System.Windows.Forms.Keys.Left :
				case System.Windows.Forms.Keys.Home :
				case System.Windows.Forms.Keys.End :
					return false;
				default:
					break;
			}
			return base.ProcessKeyPreview (ref m);
		}

		protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				System.Windows.Forms.DataGrid.HitTestInfo ht = this.HitTest( new System.Drawing.Point(e.X , e.Y ) );
				if (ht.Type == System.Windows.Forms.DataGrid.HitTestType.ColumnResize)
				{
					if( (this.m_resizableColumnIndices != null)
						&& (this.m_resizableColumnIndices.Contains( ht.Column))
						)
					{
						base.OnMouseMove (e);
						return;
					}
					else
					{
						// previous processing allowed us to ignore this presumably
						// because we got a ColumnResize hit but the column is not resizable...
						return;
					}
				}
				base.OnMouseMove (e);
			}
			catch
			{
			}
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			// don't forget to invoke the base class method...
			ResizeColumns();
			base.OnSizeChanged (e);
		}

		internal void ResizeColumns()
		{
			// just find the first column (assuming that there is only 1 table style
			// and resize the width of the last column
			if (this.TableStyles != null)
			{
				if( TableStyles.Count > 0)
				{
					if(TableStyles[0].GridColumnStyles != null)
					{
						int count = TableStyles[0].GridColumnStyles.Count ;
						if( count  > 0)
						{
							int vertScrollbarWidth = this.VertScrollBar.Visible ? System.Windows.Forms.SystemInformation.VerticalScrollBarWidth : 0;

							// Example: a client width of 300 with a visible 17 pixel scroll bar
							// gives 300 - 17 - 4 = 279. If the other columns sum to 200, the last
							// column becomes 79. If they already fill 279 or more, the last column
							// keeps its width.
							int reqWidth = this.ClientSize.Width - vertScrollbarWidth - 4; 
							int sum = 0;
							// obtain the total width of all the columns except the last one
							for( int i=0; i< count -1; i++)
							{
								sum += TableStyles[0].GridColumnStyles[i].Width;
							}

							// resize the last column if it will fit into the grid...
							if( sum < reqWidth)
							{
								TableStyles[0].GridColumnStyles[count -1].Width = reqWidth - sum;
							}

						}
					}
				}
			}
		}
						
		internal void Initialize()
		{
			if (this.TableStyles != null)
			{
				if (this.TableStyles.Count > 0)
				{
					if (this.TableStyles[0] != null)
					{
						TableStyles[0].AllowSorting = false;
						TableStyles[0].RowHeadersVisible = false;
						TableStyles[0].RowHeaderWidth = 35;
					}
				}
			}
			ResizeColumns();
		}

		/// <summary>
		/// When the DataGrid loses focus... resetting of the CurrentCell
		/// is not taken care of automatically by the Grid. Rather we have to explicitly
		/// call this method to reset the display in the DataGrid so that the currentCell
		/// (and in turn the selection) is removed...
		/// </summary>
		public void SetNoCurrentCell()
		{
			// workaround for the DataGrid to NOT set the first visible cell after a new
			// current cell has been selected...
			IntPtr handle = Handle;
			
			// It turns out that the way the DataGrid works internally, when there is no
			// DataSource, setting CurrentCell is ignored. However the DataGrid
			// caches this CurrentCell if it didn't have a datasource at the time...
			// And later on when the DataTable is set it chooses this cell to be the
			// selected cell!!! Hence we implement this hack whereby we send the message
			// directly..

			int wparam = 0;
			int lparam = 0;

			// Reading Handle above makes sure the window handle exists. Both lParam words are
			// zero, so the click lands at client point (0, 0) with no modifier keys. SendMessage
			// returns only after the grid has handled each message.
			SendMessage( Handle, WM_LBUTTONDOWN , wparam , lparam);
			SendMessage( Handle, WM_LBUTTONUP , wparam , lparam);
		}


		[DllImport("user32.dll")]
		private static extern bool SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
	}
}
