/*
 * Edits a data status animation through two tab pages: one picks which named graphic elements of
 * the owning container are associated with the animation, the other edits an ordered list of
 * expressions in a data grid. Initialize must run first to store the animation; LoadData then
 * fills both pages from it, and SaveData writes the non-empty expressions and the chosen names
 * back through SetExpressions. Expressions live as aaExpressionEditHolder objects in
 * m_arrExpressionEditHolder, and UpdateGrid copies them into m_arrExpressionDataView, which the
 * grid reads through m_currencyManager. Toolbar buttons and keyboard shortcuts add, delete and
 * reorder rows, while an Application.Idle handler keeps the buttons' enabled state in step with
 * the current row and the row count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.Properties;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// For DataStatus Animation
	/// </summary>
	public class aaDataStatusControl : aaAnimationControl
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Two pages: m_graphicsTabPage for choosing associated graphics and m_ExpressionTabPage
		/// for the expression grid; the Delete shortcut in ProcessCmdKey acts only while the
		/// expression page is selected.
		/// </summary>
		private System.Windows.Forms.TabControl m_tabControl;
		private System.Windows.Forms.TabPage m_graphicsTabPage;
		private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Candidate graphic names not yet chosen; it is sorted and multi-select, and names move
		/// between it and selectedGraphicsListBox on the Add and Delete buttons.
		/// </summary>
		private System.Windows.Forms.ListBox allGraphicsListBox;
		/// <summary>
		/// Delete button
		/// </summary>
		private System.Windows.Forms.Button delBtn;
		/// <summary>
		/// Add button
		/// </summary>
		private System.Windows.Forms.Button addBtn;
		/// <summary>
		/// Selected Graphics
		/// </summary>
		private System.Windows.Forms.ListBox selectedGraphicsListBox;
		private System.Windows.Forms.TabPage m_ExpressionTabPage;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Holds the add, delete, move up, move down and attribute browser buttons; LoadData
		/// disables the whole strip when the editor is read-only.
		/// </summary>
		protected System.Windows.Forms.ToolStrip m_toolStrip;
		private System.Windows.Forms.ToolStripButton m_addButton;
		private System.Windows.Forms.ToolStripButton m_deleteButton;
		private System.Windows.Forms.ToolStripButton m_moveUpButton;
		private System.Windows.Forms.ToolStripButton m_moveDownButton;
		/// <summary>
		/// Opens the multi-select browser from DisplayBrowseButton; SetButtonsState enables and
		/// disables it together with m_addButton.
		/// </summary>
		private System.Windows.Forms.ToolStripButton m_displayAttributeBrowser;
		/// <summary>
		/// Max number of expressions
		/// </summary>
		private const int MaxExpressionCount = 100;

		#region Data Members

		/// <summary>
		/// Created in the constructor and disposed at the end of Dispose, after ResetFont has
		/// dropped the control's own use of it.
		/// </summary>
		private System.Drawing.Font m_uiFont;

		/// <summary>
		/// The grid's data source: a copy of the non-null holders, rebuilt by UpdateGrid, so
		/// reordering or removing holders shows only after UpdateGrid runs.
		/// </summary>
		protected System.Collections.ArrayList m_arrExpressionDataView = new System.Collections.ArrayList();
		/// <summary>
		/// Holders in row order; an index here matches the grid row index whenever no entry is
		/// null.
		/// </summary>
		protected System.Collections.ArrayList m_arrExpressionEditHolder = new System.Collections.ArrayList();

		/// <summary>
		/// ElleLix.VisualizationGraphicLibrary.aaDataStatusAnimation for this animation
		/// </summary>
		protected ElleLix.Visualization.GraphicLibrary.aaDataStatusAnimation m_dataStatusAnimation;

        /// <summary>
        /// Associated Graphic elements for data status animation
        /// </summary>
        protected System.Collections.ArrayList m_arrGraphicElements = new System.Collections.ArrayList();

		/// <summary>
		/// Currency manager for datagrid
		/// </summary>
		protected System.Windows.Forms.CurrencyManager		m_currencyManager;

		/// <summary>
		/// Datagrid
		/// </summary>
		protected aaColorChangeAnimationGrid				m_datagrid;


		/// <summary>
		/// Edited row number
		/// </summary>
		protected int						m_editedRowNum;

		/// <summary>
		/// Datagrid's table style
		/// </summary>
		protected System.Windows.Forms.DataGridTableStyle	m_tableStyle;

		/// <summary>
		/// Datagrid's column for expression value
		/// </summary>
		protected aaExpressionEditColumn	m_columnValueStyle;

		/// <summary>
		/// Set at the start of Dispose so the Idle handler stops calling SetButtonsState on a
		/// disposed control.
		/// </summary>
		protected bool						m_disposed;

		/// <summary>
		/// Column header text, read from the resources the first time CreateDataGridStyle runs if
		/// nothing has set it before.
		/// </summary>
		protected string					m_expressionMesg;

		#endregion

		public aaDataStatusControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // The 8-point font becomes this control's font; the same instance is released in
            // Dispose.
            m_uiFont = new Font("Tahoma", 8);
			this.Font = m_uiFont;

			// With no table styles, LoadData's TableStyles.Count check creates and adds the style
			// on the first load only.
			m_datagrid.TableStyles.Clear();

			// SetButtonsState runs from this handler whenever the application goes idle, not after
			// each edit.
			Application.Idle += new EventHandler(Application_Idle);

		}



		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Set first so that an Idle event during the teardown below no longer touches the
			// buttons or the grid.
			m_disposed = true;
			if (m_arrExpressionEditHolder != null)
			{
				// Each holder is disposed before the list is cleared and dropped, since Clear
				// alone would not release them.
				foreach (aaExpressionEditHolder expHolder in this.m_arrExpressionEditHolder)
				{
					if (expHolder != null)
					{
						expHolder.Dispose();
					}
				}

				m_arrExpressionEditHolder.Clear();
				m_arrExpressionEditHolder = null;
			}
            if (m_arrGraphicElements != null)
            {
                m_arrGraphicElements.Clear();
                m_arrGraphicElements = null;
            }
			if (m_arrExpressionDataView != null)
			{
				m_arrExpressionDataView.Clear();
				m_arrExpressionDataView = null;
			}
			// Every column style of every table style is disposed, then the styles themselves,
			// before the collection is cleared.
			for (int i=0; i < m_datagrid.TableStyles.Count; i++)
			{
				for (int j=0; j < m_datagrid.TableStyles[i].GridColumnStyles.Count; j++)
				{
					m_datagrid.TableStyles[i].GridColumnStyles[j].Dispose();
				}
				m_datagrid.TableStyles[i].GridColumnStyles.Clear();
				m_datagrid.TableStyles[i].Dispose();
			}
			m_datagrid.TableStyles.Clear();

			if(disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );

            // Resetting the font before disposing m_uiFont keeps the control from holding a
            // disposed font.
            ResetFont();
            if (m_uiFont != null)
            {
                m_uiFont.Dispose();
                m_uiFont = null;
            }

			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Create datagridview style and column style
		/// </summary>
		private void CreateDataGridStyle()
		{
			m_tableStyle = new DataGridTableStyle();
			// The data grid matches a table style to a list data source by the list's type name,
			// so "ArrayList" binds this style to m_arrExpressionDataView.
			m_tableStyle.MappingName = "ArrayList";
			if (m_tableStyle != null)
			{
				// create the datagrid columns
				m_columnValueStyle = new aaExpressionEditColumn(new ExpressionValueChanged(MyExpressionValueChanged));
				// The single column shows each holder's ExpressionString property.
				m_columnValueStyle.MappingName = "ExpressionString";
				// Gives the column the same holder list that this control edits, not the data view
				// copy.
				m_columnValueStyle.m_expressionList = m_arrExpressionEditHolder;
				if (m_expressionMesg == null)
					m_expressionMesg = aaGraphicEditorResource.GetString("ColorChange.Expression");
				m_columnValueStyle.HeaderText = m_expressionMesg;
				// A starting width only; ResizeColumns stretches this column, the last one, to
				// fill the grid.
				m_columnValueStyle.Width = 50;
				m_columnValueStyle.Alignment = HorizontalAlignment.Left;
				m_tableStyle.GridColumnStyles.Add(m_columnValueStyle);
				// Needs m_dataStatusAnimation, so Initialize must have run before LoadData calls
				// this method.
				m_columnValueStyle.ExpressionBox.Initialize(m_animationEditor, m_dataStatusAnimation);

				m_tableStyle.AllowSorting = false;
				m_tableStyle.RowHeadersVisible = false;
				m_tableStyle.PreferredRowHeight = 30;
			}
		}

		/// <summary>
		/// Set No current cell
		/// </summary>
		public void SetNoCurrentCell()
		{
			// Delegates to the grid; SaveData calls it before reading the holders.
			m_datagrid.SetNoCurrentCell();
		}


		/// <summary>
		/// Updates the datagrid.
		/// </summary>
		/// <param name="retainSelection">indicates whether to retain the current row selection</param>
		internal void UpdateGrid(bool retainSelection)
		{
			// Remembers the first selected row, or -1, so it can be reselected once the view is
			// rebuilt.
			int rowSel = -1;
			if(retainSelection)
			{
				rowSel = GetSelectedRow();
			}
			// Nulls in the holder list are skipped here, so the view may be shorter than the
			// holder list.
			m_arrExpressionDataView.Clear();
			foreach (aaExpressionEditHolder expHolder in m_arrExpressionEditHolder)
			{
				if (expHolder != null)
				{
					m_arrExpressionDataView.Add(expHolder);
				}
			}
			// Refresh makes the currency manager and grid pick up the rebuilt list, since
			// ArrayList sends no change notices.
			m_currencyManager.Refresh();
			m_datagrid.Invalidate();
			if (retainSelection)
			{
				// The old row is reselected only if it still exists; with row 4 selected and three
				// holders left, nothing is selected.
				if (rowSel >= 0 && rowSel < m_arrExpressionEditHolder.Count)
				{
					m_datagrid.Select(rowSel);
				}
			}
		}

		/// <summary>
		/// Returns the index of the first selected grid row, or -1 when none is selected or when
		/// anything throws, for example before m_currencyManager is bound.
		/// </summary>
		private int GetSelectedRow()
		{
			int rowSel = -1;
			try
			{
				int iMaxRecords = m_currencyManager.List.Count;
				for (int i=0; i < iMaxRecords; i++)
				{
					if (m_datagrid.IsSelected(i))
					{
						rowSel = i;
						break;
					}
				}
			}
			catch
			{
			}
			return rowSel;
		}

		private void ResizeColumns()
		{
			// Works only on the first table style and sizes its last column to use the width the
			// other columns leave.
			if (m_datagrid != null && m_datagrid.TableStyles != null && m_datagrid.TableStyles.Count > 0)
			{
				int gridColumnStylesCount = m_datagrid.TableStyles[0].GridColumnStyles.Count;
				if (gridColumnStylesCount > 0)
				{
					int scrollBarWidth = 0;
					if (m_datagrid.IsScrollBarVisible())
						scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
					// Example: a client width of 400 with a 17-pixel scroll bar gives 400 - 17 - 4
					// = 379.
					int maxWidth = m_datagrid.ClientSize.Width - scrollBarWidth - 4;

					int width = 0;
					// Sums all columns but the last; with the single expression column the sum is
					// 0, so the column becomes 379 wide.
					for (int i=0; i < gridColumnStylesCount - 1; i++)
					{
						width += m_datagrid.TableStyles[0].GridColumnStyles[i].Width;
					}
					// The last column is only widened; if the other columns already exceed
					// maxWidth it keeps its width.
					if (width < maxWidth)
					{
                        m_datagrid.TableStyles[0].GridColumnStyles[gridColumnStylesCount - 1].Width = maxWidth - width;
					}
				}
			}
		}

		/// <summary>
		/// Returns false while the expression column is editing a cell, so grid shortcuts such as
		/// Delete leave the key to the edit box; otherwise true.
		/// </summary>
		protected bool ShouldProcessGridKeyboardShortcuts()
		{
			// see bug 46917. If the grid has a control that has the focus, then return false
			// to allow just the control to handle the keyboard shortcuts.
			if (m_columnValueStyle != null && m_columnValueStyle.IsEditing)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Add a row to datagrid
		/// </summary>
		private void AddRow()
		{
			// add an expression holder;
			// we need both the arrays and the grid to know about the change
			try
			{
				// A holder made without an expression gives an empty new row.
				aaExpressionEditHolder expHolder = new aaExpressionEditHolder(m_animationEditor, this);
				m_arrExpressionEditHolder.Add(expHolder);
				UpdateGrid(true);
				ResizeColumns();
				// Every holder is in the view after UpdateGrid, so the new row is the last one, at
				// index Count - 1.
				int rowAdded = m_currencyManager.List.Count;
				m_currencyManager.Position = rowAdded;
				DataGridColumnStyle dgColStyle = m_datagrid.TableStyles[0].GridColumnStyles[0];
				// Opens the new last row in edit mode on the first column and selects it, so the
				// user can type the expression at once.
				m_datagrid.BeginEdit(dgColStyle, rowAdded - 1);
				m_datagrid.Select(rowAdded - 1);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Delete a row from datagrid
		/// </summary>
		private void DeleteRow()
		{
			try
			{
				// At least one row always remains: with a single row nothing is deleted.
				int iMaxRecords = m_currencyManager.List.Count;
                if (iMaxRecords > 1)
                {
                    int selRowNum = GetSelectedRow();
                    if (selRowNum >= 0)
                    {
                        // see bug 46917. In case the delete is called by the button click or menu,
                        // and if the grid's current cell is in edit mode, then teh grid may overwrite the cell with the
                        // original value (because this edit cell has a flag IsConcealed which should have 
                        // been set to false in this case). Calling the aaExpressionEdit.AbortEdit will ensure that
                        // this gets cleared.
                        if (!ShouldProcessGridKeyboardShortcuts())
                        {
                            this.m_columnValueStyle.AbortEdit();
                        }
                        // The row is unselected and its holder removed and disposed before the
                        // view is rebuilt, so the grid never shows a disposed holder.
                        m_datagrid.UnSelect(selRowNum);
                        aaExpressionEditHolder expHolderDel = m_arrExpressionEditHolder[selRowNum] as aaExpressionEditHolder;
                        m_arrExpressionEditHolder.RemoveAt(selRowNum);
                        expHolderDel.Dispose();
                        UpdateGrid(false);
                        ResizeColumns();
                        // Selection moves to the previous row; deleting row 2 of 3 selects row 1,
                        // and deleting row 0 selects the new row 0.
                        if (selRowNum > 0)
                        {
                            m_datagrid.Select(selRowNum - 1);
                            m_datagrid.CurrentRowIndex = selRowNum - 1;
                        }
                        else
                        {
                            m_datagrid.Select(0);
                        }
                    }
                }
			}
			catch
			{
			}
		}

		/// <summary>
		/// Move a row up
		/// </summary>
		private void MoveUp()
		{
			try
			{
				// Moves the current row, not the selected one; row 0 cannot move up and a single
				// row never moves.
				int rowSel = m_datagrid.CurrentRowIndex;
				if (rowSel > 0 && m_arrExpressionEditHolder.Count > 1)
				{
					m_datagrid.UnSelect(rowSel);
					UpdateGrid(false);
					// The holder is taken out and reinserted one place earlier; from index 2 of 4
					// it ends at index 1, which is then opened for edit and selected.
					aaExpressionEditHolder exprHolder = m_arrExpressionEditHolder[rowSel] as aaExpressionEditHolder;
					m_arrExpressionEditHolder.RemoveAt(rowSel);
					m_arrExpressionEditHolder.Insert(rowSel-1, exprHolder);

					DataGridColumnStyle dgColStyle = m_datagrid.TableStyles[0].GridColumnStyles[0];
					m_datagrid.BeginEdit(dgColStyle, rowSel - 1);
					m_datagrid.Select(rowSel - 1);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Move a row down
		/// </summary>
		private void MoveDown()
		{
			try
			{
				// The last row cannot move down; from index 1 of 3 the holder goes to index 2.
				int rowSel = m_datagrid.CurrentRowIndex;
				if (rowSel >= 0 && rowSel < m_arrExpressionEditHolder.Count - 1)
				{
					m_datagrid.UnSelect(rowSel);
					UpdateGrid(false);
					aaExpressionEditHolder exprHolder = m_arrExpressionEditHolder[rowSel] as aaExpressionEditHolder;
					m_arrExpressionEditHolder.RemoveAt(rowSel);
					m_arrExpressionEditHolder.Insert(rowSel + 1, exprHolder);

					DataGridColumnStyle dgColStyle = m_datagrid.TableStyles[0].GridColumnStyles[0];
					m_datagrid.BeginEdit(dgColStyle, rowSel + 1);
					m_datagrid.Select(rowSel + 1);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Displays the EllelixBrowse Dialog
		///</summary>
		private void DisplayBrowseButton(object sender, EventArgs e)
		{
			// Nothing happens for a read-only editor or when the editor has no browser
			// initialization object.
			if (m_animationEditor == null || m_animationEditor.IsReadOnly)
			{
				return;
			}

			aaGalaxyBrowserInitialization galaxyBrowserInit = m_animationEditor.GalaxyBrowserInit;
			if (galaxyBrowserInit == null)
			{
				return;
			}
			// The shared initialization object is set up for a multi-select pick of attribute
			// references, with an empty initial selection.
			galaxyBrowserInit.ExpressionEditType = aaExpressionEditType.AttributeReference ; // we allow only the attribute reference
			galaxyBrowserInit.AttributeFilterType = aaAttributeFilterType.All;
			galaxyBrowserInit.IsObjectSymbol = false;
			galaxyBrowserInit.GraphicElement = m_animationEditor.GraphicElement;
			galaxyBrowserInit.CompileContext = aaCompileContext.External;
			galaxyBrowserInit.InitialSelection = string.Empty;
			galaxyBrowserInit.WantMultiSelection = true;
			System.Collections.Generic.List<string> selectedItems = aaGalaxyBrowser.ShowGalaxyBrowserMultiSelect(galaxyBrowserInit);
			// Switched back off after the dialog so later users of the same object get single
			// selection.
			galaxyBrowserInit.WantMultiSelection = false;
			// An empty selection leaves the rows unchanged.
			if (selectedItems.Count > 0)
			{
				// When adding from Galaxy Browser, delete the currently edited expression
				// if it is empty, then add the items in the selection
				// this is the same as what we do when deleting the completion source
				// reference from the expression oubox in the Primitive reference dialog.
				if(!ShouldProcessGridKeyboardShortcuts())
				{
					// Cancels an edit in progress so the grid does not write the old cell value
					// back over the rows rebuilt below.
					this.m_columnValueStyle.AbortEdit();
				}
				// Walks backwards so removing an entry does not shift indices still to be visited;
				// every holder with a null or empty expression is removed and disposed.
				for (int i = m_arrExpressionEditHolder.Count - 1; i >= 0; i--)
				{
					aaExpressionEditHolder expHolderDel = m_arrExpressionEditHolder[i] as aaExpressionEditHolder;
					if (expHolderDel.Expression == null || string.IsNullOrEmpty(expHolderDel.Expression.ExpressionString))
					{
						m_arrExpressionEditHolder.Remove(expHolderDel);
						expHolderDel.Dispose();
					}
				}

				foreach (string attrib in selectedItems)
				{
					aaExpression expNew;

					// Empty strings from the browser are skipped; each other string becomes one
					// new row at the end.
					if (!string.IsNullOrEmpty(attrib))
					{
						expNew = new aaExpression();
						expNew.ExpressionString = attrib;
						aaExpressionEditHolder expHolder = new aaExpressionEditHolder(expNew, m_animationEditor, this);
						m_arrExpressionEditHolder.Add(expHolder);
						// The temporary expression is disposed once the new holder has been built
						// from it.
						expNew.Dispose();
					}
				}
				// Rebuilds the view and width once after all rows have been added, keeping the
				// current selection where it still exists.
				UpdateGrid(true);
				ResizeColumns();
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Ctrl+Up, Ctrl+Down and Insert act only while the matching toolbar button is enabled,
			// so they follow the same rules SetButtonsState applies to the buttons.
			if(keyData == (Keys.Control | Keys.Up))
			{
				if (m_moveUpButton.Enabled)
				{
					MoveUp();
					return true;
				}
			}
			else if(keyData == (Keys.Control | Keys.Down))
			{
				if (m_moveDownButton.Enabled)
				{
					MoveDown();
					return true;
				}
			}
			else if(keyData == Keys.Insert)
			{
				if (m_addButton.Enabled)
				{
					AddRow();
					return true;
				}
			}
			else if (keyData == Keys.Delete)
			{
				// see bug 46917. In case the delete is called by the button click or menu,
				// and if the grid's current cell is in edit mode, then teh grid may overwrite the cell with the
				// original value (because this edit cell has a flag IsConcealed which should have 
				// been set to false in this case). Calling the aaExpressionEdit.AbortEdit will ensure that
				// this gets cleared.
				if (m_deleteButton.Enabled && m_tabControl.SelectedTab == m_ExpressionTabPage && ShouldProcessGridKeyboardShortcuts())
				{
					// Reached only with the delete button enabled, the expression page showing and
					// no cell in edit, so an open edit box keeps Delete for its own text.
					DeleteRow();
					return true;
				}
			}
			else if(keyData == (Keys.Enter))
			{
				// When an expression edit box has focus, Enter goes through base processing but is
				// always reported as handled, so it goes no further up.
				aaExpressionEdit active = this.ActiveControl as aaExpressionEdit;
				if (active != null)
				{
					base.ProcessCmdKey(ref msg, keyData);
					return true;
				}
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
		{
			// Feeds the key back through message preprocessing so the shortcuts in ProcessCmdKey
			// also apply to keys that reach OnKeyDown; base.OnKeyDown is not called.
			this.PreProcessMessage(e.KeyCode);
		}

		public void SetButtonsState()
		{
			// For a read-only editor the buttons keep whatever state they already have.
			if (m_animationEditor != null && m_animationEditor.IsReadOnly)
			{
				return;
			}

			// The null checks cover the time before LoadData has bound m_currencyManager.
			if (m_addButton != null &&
				m_deleteButton != null &&
				m_moveDownButton != null &&
				m_moveUpButton != null &&
				m_currencyManager != null)
			{

				// The current row drives move up and move down, while delete also needs a selected
				// row and more than one row.
				int rowSel = m_datagrid.CurrentRowIndex;
				int iMaxRecords = m_currencyManager.List.Count;
				if (rowSel >= 0)
				{
					if (iMaxRecords > 1 && GetSelectedRow() >= 0)
					{
						m_deleteButton.Enabled = true;
					}
					else
					{
						m_deleteButton.Enabled = false;
					}
					if (rowSel > 0)
					{
						m_moveUpButton.Enabled = true;
					}
					else
					{
						m_moveUpButton.Enabled = false;
					}
					// Example with 3 rows and current row 2: move up is enabled and move down is
					// not, because 2 is not less than 2.
					if (rowSel < (iMaxRecords-1))
					{
						m_moveDownButton.Enabled = true;
					}
					else
					{
						m_moveDownButton.Enabled = false;
					}
				}
				else
				{
					m_deleteButton.Enabled = false;
					m_moveUpButton.Enabled = false;
					m_moveDownButton.Enabled = false;
				}

				// add button
				if ((iMaxRecords) < MaxExpressionCount)
				{
					// Adding is allowed below MaxExpressionCount rows; at 100 rows both add and
					// the attribute browser are disabled.
					m_addButton.Enabled = true;
					m_displayAttributeBrowser.Enabled = true;
				}
				else
				{
					m_addButton.Enabled = false;
					m_displayAttributeBrowser.Enabled = false;
				}
			}
		}

		/// Pre-process and filter keyboard messages
		private bool PreProcessMessage(Keys keyCode)
		{
			// Builds a WM_KEYDOWN message carrying the key code in WParam and hands it to the
			// control's own PreProcessMessage.
			Message m = new Message();
			m.Msg = (int)Win32.Msgs.WM_KEYDOWN;
			m.WParam = (System.IntPtr) (int) keyCode;

			return this.PreProcessMessage(ref m);
		}

		/// <summary>
		/// Adds a row
		/// </summary>
		private void AddRow(object sender, System.EventArgs e)
		{
			AddRow();
		}
		/// <summary>
		/// Deletes the selected row(s)
		/// </summary>
		private void DeleteRow(object sender, System.EventArgs e)
		{
			DeleteRow();
		}
        /// <summary>
        /// Move a row above
        /// </summary>
        private void MoveUp(object sender, System.EventArgs e)
		{
			MoveUp();
		}

		/// <summary>
		/// Move a row down
		/// </summary>
		private void MoveDown(object sender, System.EventArgs e)
		{
			MoveDown();
		}

		/// <summary>
		/// Handles Application.Idle event to enable/disable buttons
		/// </summary>
		/// <param name="sender">System parameter</param>
		/// <param name="e">System parameter</param>
		private void Application_Idle(object sender, EventArgs e)
		{
			// Skipped once Dispose has started, because the Idle subscription itself stays in
			// place.
			if (!m_disposed)
			{
				SetButtonsState();
			}
		}

		#region Expression Control
		/// <summary>
		/// Called when the expression value is chanaged by the user.
		/// </summary>
		public void MyExpressionValueChanged(int rowChanging, object newValue)
		{
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Checks to see if use clicked on the cell. If yes fires the expression edit control
		/// </summary>
		/// <param name="sender">
		/// <param name="e">
		private void m_datagrid_MouseUp(object sender, MouseEventArgs e)
		{
			// find out the cell that the user clicked on
			DataGrid.HitTestInfo hitInfo = m_datagrid.HitTest(e.X, e.Y);

			try
			{
				// Only clicks on a cell select its row; clicks on headers or empty space leave the
				// selection alone.
				if (hitInfo.Type == DataGrid.HitTestType.Cell)
				{
					// see bug 12560 [SourceSink] Editing few columns in readback and writeback grid causes buttons to become inaccessible.
					// Before, this was causing m_datagrid.CurrentRowIndex to be set to the index of the
					// last selected row by clicking on the datagrid. Using m_dataGrid.Select to do this instead.
					m_datagrid.Select(hitInfo.Row);
				}
			}
			catch (Exception ex)
			{
				// Failures are logged with the control's name and do not stop the mouse handling.
				Logger.LogError(String.Format("Error while handling MouseUp event for datagrid {0}. Error:{1}", this.Name, ex.ToString()));
			}

		}

		/// <summary>
		/// Resize datagrid's column
		/// </summary>
		private void m_datagrid_SizeChanged(object sender, EventArgs e)
		{
			ResizeColumns();
		}

		/// <summary>
		/// Add button clicked
		/// </summary>
		private void addBtn_Click(object sender, EventArgs e)
		{
			// Walks backwards so RemoveAt does not shift the indices still to be visited.
			int itemCounts = this.allGraphicsListBox.Items.Count;
			for (int i=itemCounts-1; i>=0; i--)
			{
				if (this.allGraphicsListBox.GetSelected(i))
				{
					string graphicName = this.allGraphicsListBox.Items[i].ToString();
					this.allGraphicsListBox.Items.RemoveAt(i);
					// A selected name always leaves the left list, but it is added to the right
					// list and to m_arrGraphicElements only if it is not already there.
					if (!m_arrGraphicElements.Contains(graphicName))
					{
						m_arrGraphicElements.Add(graphicName);
						this.selectedGraphicsListBox.Items.Add(graphicName);
					}
				}
			}
		}

		/// <summary>
		/// Delete button clicked
		/// </summary>
		private void delBtn_Click(object sender, EventArgs e)
		{
			// Backwards for the same reason as in addBtn_Click; each removed name goes back into
			// the sorted left list.
			int itemCounts = this.selectedGraphicsListBox.Items.Count;
			for (int i=itemCounts-1; i>=0; i--)
			{
				if (this.selectedGraphicsListBox.GetSelected(i))
				{
					string selItem = this.selectedGraphicsListBox.Items[i].ToString();
					m_arrGraphicElements.Remove(selItem);
					this.selectedGraphicsListBox.Items.RemoveAt(i);
					this.allGraphicsListBox.Items.Add(selItem);
				}
			}
		}

		/// <summary>
		/// All Graphics selection changed
		/// </summary>
		private void allGraphicsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Add is enabled only while at least one name on the left is selected.
			if (this.allGraphicsListBox.SelectedIndex >= 0)
			{
				this.addBtn.Enabled = true;
				return;
			}
			this.addBtn.Enabled = false;
		}

		/// <summary>
		/// Selected Graphic list selection changed
		/// </summary>
		private void SelectedGraphicsListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Delete is enabled only while at least one chosen name is selected.
			if (this.selectedGraphicsListBox.SelectedIndex >= 0)
			{
				this.delBtn.Enabled = true;
				return;
			}
			this.delBtn.Enabled = false;
		}

		#endregion


		#region Overridden methods
        /// <summary>
        /// Initialize this animation. This should only be called after the animation control is constructed.
        /// </summary>
        /// <param name="animationEditor">owner animation editor</param>
        /// <param name="animation">the animation of this control.</param>
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			base.Initialize(animationEditor, animation);
			// Stays null when the animation is of another type, and LoadData and SaveData then do
			// nothing.
			m_dataStatusAnimation = animation as aaDataStatusAnimation;
		}

		/// <summary>
		/// Load the curve data into control. 
		/// </summary>
		public override void LoadData()
		{
			// With no data status animation nothing is loaded.
			if (m_dataStatusAnimation == null)
				return;
		
            // Load Animation Content
            if (m_arrGraphicElements != null)
            {
                m_arrGraphicElements.Clear();
            }
            this.selectedGraphicsListBox.Items.Clear();
			this.allGraphicsListBox.Items.Clear();
		
			// bug 19358. After revert to server, the aaAnimationControl has gotten a reference to a newly 
			// created aaGraphicElement. Get the container from that element. This fixed the multi selection
			// problem. After the change, multiple data status animations can be selected and shown.
			// after this, the data status control can show the links while the modeless
			// dialog is still active.
			aaStatus gel = this.m_dataStatusAnimation.m_graphicElement as aaStatus;
			if (gel != null)
			{
				aaGraphicContainer gc = gel.OwningContainer;
				if (gc != null)
				{
					int total = gc.Count;
                    // Get the animation
                    aaDataStatusAnimation dataStatusAni = gel.Animations[aaAnimationType.DataStatus] as aaDataStatusAnimation;
                    // First pass restores saved names; a name is kept only if an element of that
                    // name with animations exists in the container and the element's own data
                    // status GraphicList maps that name to the very same element.
                    if (m_dataStatusAnimation.AssociatedGraphicElements != null && dataStatusAni != null)
                    {
                        foreach (string graphicName in m_dataStatusAnimation.AssociatedGraphicElements)
                        {
                            // Searches the container from last to first and stops at the first
                            // element that passes, so each saved name is added at most once.
                            for (int i = total - 1; i >= 0; i--)
                            {
                                aaGraphicElement ge = gc[i];
                                if (ge != null && ge.Name == graphicName)
                                {
                                    if (ge.HasAnimations)
                                    {
                                        aaGraphicElement geList = dataStatusAni.GraphicList[graphicName] as aaGraphicElement;
                                        if (geList == ge)
                                        {
                                            this.m_arrGraphicElements.Add(graphicName);
                                            this.selectedGraphicsListBox.Items.Add(graphicName);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
					// Second pass offers every other element with animations that is not a picture
					// and is not already on the chosen list.
					for (int i = total - 1; i >= 0; i--)
					{
						aaGraphicElement ge = gc[i];
						if (ge != null 
							&& ge.HasAnimations
							&& ge.Type != aaGraphicElementType.Picture)
						{
							string str = ge.Name;
							if (!selectedGraphicsListBox.Items.Contains(str))
							{
								this.allGraphicsListBox.Items.Add(str);
							}
						}
					}
				}
			}

			// Both buttons start disabled until a name is selected in a list.
			this.addBtn.Enabled = false;
			this.delBtn.Enabled = false;

			if (m_arrExpressionEditHolder != null)
			{
				// Old holders are disposed before the list is refilled, so repeated loads do not
				// leak them.
				foreach (aaExpressionEditHolder expHolder in m_arrExpressionEditHolder)
				{
					if (expHolder != null)
					{
						expHolder.Dispose();
					}
				}
				m_arrExpressionEditHolder.Clear();
			}

			// load expressions
			int expSize = m_dataStatusAnimation.ExpressionCount;
			// One holder per stored expression, in order; with no expressions a single empty
			// holder is added so the grid always has a row to edit.
			if (expSize > 0)
			{
				for (int i = 0; i < expSize; i ++)
				{
					aaExpressionEditHolder expHolder = new aaExpressionEditHolder(m_dataStatusAnimation.Expressions[i], m_animationEditor, this);
					m_arrExpressionEditHolder.Add(expHolder);
				}
			}
			else
			{
				aaExpressionEditHolder expHolder = new aaExpressionEditHolder(m_animationEditor, this);
				m_arrExpressionEditHolder.Add(expHolder);
			}

			// A non-empty view means an earlier load already bound the grid, so only the view is
			// rebuilt; the first load fills the view and binds it below.
			if (m_arrExpressionDataView.Count > 0)
			{
				m_datagrid.CurrentRowIndex = 0;
				UpdateGrid(false);
			}
			else
			{
				foreach (aaExpressionEditHolder expHolder in m_arrExpressionEditHolder)
				{
					if (expHolder != null)
					{
						m_arrExpressionDataView.Add(expHolder);
					}
				}

				// The table style is created and added once; later loads reuse it.
				if (m_datagrid.TableStyles.Count == 0)
				{
					this.CreateDataGridStyle();
					m_datagrid.TableStyles.Clear();
					m_datagrid.TableStyles.Add(m_tableStyle);
					m_datagrid.TableStyles[0].RowHeaderWidth = 400;
				}

				// set the gridview's datasource
				m_currencyManager = (CurrencyManager)(m_datagrid.BindingContext[m_arrExpressionDataView]);
				m_datagrid.DataSource = m_arrExpressionDataView;
				ResizeColumns();
			}
			// For a read-only editor both lists, both buttons, the grid and the toolbar are
			// disabled.
			if (m_animationEditor != null && m_animationEditor.IsReadOnly)
			{
				selectedGraphicsListBox.Enabled = false;
				allGraphicsListBox.Enabled = false;
				addBtn.Enabled = false;
				delBtn.Enabled = false;
				m_datagrid.Enabled = false;
				m_toolStrip.Enabled = false;
			}
		}

		/// <summary>
		/// Save the data back to the animation.
		/// </summary>
		public override void SaveData()
		{
			if (m_dataStatusAnimation == null)
				return;

			// The grid is taken off its current cell before the holders are read.
			SetNoCurrentCell();

			// First pass counts holders with a non-empty expression string so the array gets the
			// exact size.
			int count = 0;
			
			foreach (aaExpressionEditHolder expHolder in this.m_arrExpressionEditHolder)
			{
				if (expHolder.Expression.ExpressionString != string.Empty)
				{
					count ++;
				}
			}

			// For Common errors save to Animation.
			aaExpression[] expressionArray = new aaExpression[count];
			int i = 0;
			int iMaxRecords = m_arrExpressionEditHolder.Count;
			for (int counter=0; counter < iMaxRecords; counter++)
			{
				aaExpressionEditHolder expHolder = m_arrExpressionEditHolder[counter] as aaExpressionEditHolder;
				if (expHolder != null && expHolder.Expression.ExpressionString != string.Empty)
				{
					// Example: holders "A", "" and "B" give count 2 and an array holding Clone()
					// results of A and B, in grid order.
					expressionArray[i] = expHolder.Expression.Clone() as aaExpression;
					i++;
				}
			}
            // Writes the expressions and the names chosen on the graphics page back to the
            // animation in one call.
            m_dataStatusAnimation.SetExpressions(count, expressionArray, m_arrGraphicElements);
		}

		public override void UpdateErrorStatus()
		{
			if (m_arrExpressionEditHolder != null)
			{
				foreach(aaExpressionEditHolder expHolder in this.m_arrExpressionEditHolder )
				{
					// Each holder's expression is recompiled with the editor's compiler against
					// the animation's graphic element in the external context.
					expHolder.Expression.Compile(this.m_animationEditor.Compiler, m_animation.m_graphicElement, aaCompileContext.External, m_animation);
				}
			}

		}
		public override void UpdateThemeColors()
		{
            // Both tab pages take the theme's menu background colour.
            Color bgColor = ThemeColor.MenuBackgroundColor;
            this.m_graphicsTabPage.BackColor = bgColor;
            this.m_ExpressionTabPage.BackColor = bgColor;
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaDataStatusControl));
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_graphicsTabPage = new System.Windows.Forms.TabPage();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.allGraphicsListBox = new System.Windows.Forms.ListBox();
            this.selectedGraphicsListBox = new System.Windows.Forms.ListBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.addBtn = new System.Windows.Forms.Button();
            this.delBtn = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.m_ExpressionTabPage = new System.Windows.Forms.TabPage();
            this.m_toolStrip = new System.Windows.Forms.ToolStrip();
            this.m_addButton = new System.Windows.Forms.ToolStripButton();
            this.m_deleteButton = new System.Windows.Forms.ToolStripButton();
            this.m_moveUpButton = new System.Windows.Forms.ToolStripButton();
            this.m_moveDownButton = new System.Windows.Forms.ToolStripButton();
            this.m_datagrid = new ElleLix.Visualization.AnimationEditor.aaColorChangeAnimationGrid();
            this.m_displayAttributeBrowser = new System.Windows.Forms.ToolStripButton();
            this.m_tabControl.SuspendLayout();
            this.m_graphicsTabPage.SuspendLayout();
            this.m_tableLayoutPanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.m_ExpressionTabPage.SuspendLayout();
            this.m_toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_datagrid)).BeginInit();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            this.m_tabControl.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.m_tabControl.Controls.Add(this.m_graphicsTabPage);
            this.m_tabControl.Controls.Add(this.m_ExpressionTabPage);
            this.m_tabControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_tabControl.ItemSize = new System.Drawing.Size(54, 18);
            this.m_tabControl.Location = new System.Drawing.Point(7, 7);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_tabControl.Size = new System.Drawing.Size(586, 356);
            this.m_tabControl.TabIndex = 1;
            // 
            // m_graphicsTabPage
            // 
            resources.ApplyResources(this.m_graphicsTabPage, "m_graphicsTabPage");
            this.m_graphicsTabPage.Controls.Add(this.m_tableLayoutPanel);
            this.m_graphicsTabPage.Name = "m_graphicsTabPage";
            this.m_graphicsTabPage.TabIndex = 0;
            // 
            // m_tableLayoutPanel
            // 
            this.m_tableLayoutPanel.ColumnCount = 3;
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            this.m_tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.m_tableLayoutPanel.Controls.Add(this.label1, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.allGraphicsListBox, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.selectedGraphicsListBox, 2, 1);
            this.m_tableLayoutPanel.Controls.Add(this.panel1, 1, 1);
            this.m_tableLayoutPanel.Controls.Add(this.label2, 2, 0);
            this.m_tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_tableLayoutPanel.RowCount = 2;
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.m_tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.m_tableLayoutPanel.Size = new System.Drawing.Size(578, 330);
            this.m_tableLayoutPanel.TabIndex = 17;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // allGraphicsListBox
            // 
            this.allGraphicsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allGraphicsListBox.Location = new System.Drawing.Point(3, 23);
            this.allGraphicsListBox.Name = "allGraphicsListBox";
            this.allGraphicsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.allGraphicsListBox.Size = new System.Drawing.Size(260, 304);
            this.allGraphicsListBox.Sorted = true;
            this.allGraphicsListBox.TabIndex = 1;
            this.allGraphicsListBox.SelectedIndexChanged += new System.EventHandler(this.allGraphicsListBox_SelectedIndexChanged);
            // 
            // selectedGraphicsListBox
            // 
            this.selectedGraphicsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedGraphicsListBox.Location = new System.Drawing.Point(314, 23);
            this.selectedGraphicsListBox.Margin = new System.Windows.Forms.Padding(3, 3, 6, 3);
            this.selectedGraphicsListBox.Name = "selectedGraphicsListBox";
            this.selectedGraphicsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.selectedGraphicsListBox.Size = new System.Drawing.Size(258, 304);
            this.selectedGraphicsListBox.TabIndex = 5;
            this.selectedGraphicsListBox.SelectedIndexChanged += new System.EventHandler(this.SelectedGraphicsListBox_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.addBtn);
            this.panel1.Controls.Add(this.delBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(269, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(39, 304);
            this.panel1.TabIndex = 2;
            // 
            // addBtn
            // 
            resources.ApplyResources(this.addBtn, "addBtn");
            this.addBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.addBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.addBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.addBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.addBtn.Name = "addBtn";
            this.addBtn.TabIndex = 2;
            this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
            // 
            // delBtn
            // 
            resources.ApplyResources(this.delBtn, "delBtn");
            this.delBtn.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.delBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.delBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
            this.delBtn.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.delBtn.Name = "delBtn";
            this.delBtn.TabIndex = 3;
            this.delBtn.Click += new System.EventHandler(this.delBtn_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.label2.Name = "label2";
            this.label2.TabIndex = 4;
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_ExpressionTabPage
            // 
            resources.ApplyResources(this.m_ExpressionTabPage, "m_ExpressionTabPage");
            this.m_ExpressionTabPage.Controls.Add(this.m_toolStrip);
            this.m_ExpressionTabPage.Controls.Add(this.m_datagrid);
            this.m_ExpressionTabPage.Name = "m_ExpressionTabPage";
            this.m_ExpressionTabPage.TabIndex = 1;
            // 
            // m_toolStrip
            // 
            this.m_toolStrip.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_toolStrip.AutoSize = false;
            this.m_toolStrip.CanOverflow = false;
            this.m_toolStrip.Dock = System.Windows.Forms.DockStyle.None;
            this.m_toolStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.m_toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.m_toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_addButton,
            this.m_deleteButton,
            this.m_moveUpButton,
            this.m_moveDownButton,
            this.m_displayAttributeBrowser});
            this.m_toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.m_toolStrip.Location = new System.Drawing.Point(456, 6);
            this.m_toolStrip.Name = "m_toolStrip";
            this.m_toolStrip.Padding = new System.Windows.Forms.Padding(0);
            this.m_toolStrip.Size = new System.Drawing.Size(116, 24);
            this.m_toolStrip.TabIndex = 16;
            // 
            // m_addButton
            // 
            resources.ApplyResources(this.m_addButton, "m_addButton");
            this.m_addButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_addButton.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.addblack_16x16;
            this.m_addButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_addButton.Name = "m_addButton";
            this.m_addButton.Click += new System.EventHandler(this.AddRow);
            // 
            // m_deleteButton
            // 
            resources.ApplyResources(this.m_deleteButton, "m_deleteButton");
            this.m_deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_deleteButton.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.delete_16x16;
            this.m_deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_deleteButton.Name = "m_deleteButton";
            this.m_deleteButton.Click += new System.EventHandler(this.DeleteRow);
            // 
            // m_moveUpButton
            // 
            resources.ApplyResources(this.m_moveUpButton, "m_moveUpButton");
            this.m_moveUpButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_moveUpButton.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.uparrow_16x16;
            this.m_moveUpButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_moveUpButton.Name = "m_moveUpButton";
            this.m_moveUpButton.Click += new System.EventHandler(this.MoveUp);
            // 
            // m_moveDownButton
            // 
            resources.ApplyResources(this.m_moveDownButton, "m_moveDownButton");
            this.m_moveDownButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_moveDownButton.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.downarrow_16x16;
            this.m_moveDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.m_moveDownButton.Name = "m_moveDownButton";
            this.m_moveDownButton.Click += new System.EventHandler(this.MoveDown);
            // 
            // m_datagrid
            // 
            this.m_datagrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_datagrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_datagrid.CaptionVisible = false;
            this.m_datagrid.DataMember = "";
            this.m_datagrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.m_datagrid.Location = new System.Drawing.Point(3, 32);
            this.m_datagrid.Name = "m_datagrid";
            this.m_datagrid.PreferredRowHeight = 25;
            this.m_datagrid.Size = new System.Drawing.Size(570, 293);
            this.m_datagrid.TabIndex = 0;
            this.m_datagrid.SizeChanged += new System.EventHandler(this.m_datagrid_SizeChanged);
            this.m_datagrid.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_datagrid_MouseUp);
            // 
            // m_displayAttributeBrowser
            // 
            resources.ApplyResources(this.m_displayAttributeBrowser, "m_displayAttributeBrowser");
            this.m_displayAttributeBrowser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.m_displayAttributeBrowser.Image = ((System.Drawing.Image)(resources.GetObject("attributeBrowserButton.Image")));
            this.m_displayAttributeBrowser.Name = "m_displayAttributeBrowser";
            this.m_displayAttributeBrowser.Click += new System.EventHandler(this.DisplayBrowseButton);
            // 
            // aaDataStatusControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_tabControl);
            this.Name = "aaDataStatusControl";
            this.Size = new System.Drawing.Size(600, 370);
            this.m_tabControl.ResumeLayout(false);
            this.m_graphicsTabPage.ResumeLayout(false);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.m_ExpressionTabPage.ResumeLayout(false);
            this.m_toolStrip.ResumeLayout(false);
            this.m_toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_datagrid)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
