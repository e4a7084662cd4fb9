using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    /// <summary>
    /// Grid column that edits a list item's text through its own aaListItemColumnTextBox, laid over
    /// the cell in place of the built-in TextBox. Derived classes choose which item property is
    /// read and written.
    /// </summary>
    internal abstract class aaDataGridListItemColumn : DataGridTextBoxColumn
    {
        private aaListItemColumnTextBox m_ctrlEditBox = null;

        private bool m_bEnabled = true;
        private bool m_bIsEditing = false;
        /// <summary>
        /// Row being edited, or -1 when no edit is pending. The Leave handler writes back only
        /// while this is set.
        /// </summary>
        private int m_nEditingRow = -1;

        public aaDataGridListItemColumn()
            : base()
        {
            // The width comes from a resource string. int.Parse throws unless it holds a plain
            // whole number.
            Width = int.Parse(aaGraphicEditorResource.GetString("DataGridListItemColumn.Width"));
            Alignment = HorizontalAlignment.Center;

            // the callers of the columns (StaticListControl, StaticArrayControl)
            // will toggle the readonly state when its wants to set cell editing
            // access, so we can't use this.ReadOnly anymore to control cell editing access

            // we don't use the DataGrid style column editing, but to edit the animataion's
            // value custom expression and any caption - edit Value and Caption
            // via a separate custom text box within the columns

            m_ctrlEditBox = new aaListItemColumnTextBox();
            m_ctrlEditBox.BorderStyle = BorderStyle.Fixed3D;
            m_ctrlEditBox.Enter += new EventHandler(m_ctrlEditBox_Enter);
            m_ctrlEditBox.Leave += new EventHandler(m_ctrlEditBox_Leave);
            m_ctrlEditBox.ProcessEscKey = true;
            m_ctrlEditBox.DoneEditingEvent += new TextBoxDoneEditingEventHandler(m_ctrlEditBox_DoneEditingEvent);

            this.WidthChanged +=new EventHandler(aaDataGridListItemColumn_WidthChanged);

        }

        /// <summary>
        /// Unhooks the edit box events before disposing it. SuppressFinalize means the finalizer,
        /// which logs a dispose error for the type, runs only for columns that were never disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.WidthChanged -= new EventHandler(aaDataGridListItemColumn_WidthChanged);

            if (m_ctrlEditBox != null)
            {
                m_ctrlEditBox.Enter -= new EventHandler(m_ctrlEditBox_Enter);
                m_ctrlEditBox.Leave -= new EventHandler(m_ctrlEditBox_Leave);
                m_ctrlEditBox.DoneEditingEvent -= new TextBoxDoneEditingEventHandler(m_ctrlEditBox_DoneEditingEvent);
                m_ctrlEditBox.Dispose();
                m_ctrlEditBox = null;
            }

            base.Dispose(disposing);
            System.GC.SuppressFinalize(this);
        }

        ~aaDataGridListItemColumn()
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        public bool Enabled
        {
            get
            {
                return m_bEnabled;
            }
            // Refreshes so that Paint redraws the column's cells with the new foreground.
            set
            {
                m_bEnabled = value;

                RefreshGrid();
            }
        }

        public bool IsEditing
        {
            get
            {
                return m_bIsEditing;
            }
        }

        // used by the caller when it wants the user to set the textbox into edit mode after
        // transitioning to an editing mode
        internal void SetFocusToTextBox()
        {
            m_ctrlEditBox.Visible = true;
            m_ctrlEditBox.BringToFront();
            m_ctrlEditBox.Focus();
            m_ctrlEditBox.Select(0, m_ctrlEditBox.Text.Length);
        }

        // used by the caller when it wants to end the cell editing and move to a
        // non-editing mode
        internal void EndEditing()
        {
            m_ctrlEditBox.Visible = false;
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // Disabled columns still paint their values, only in gray.
            if (!m_bEnabled)
            {
                foreBrush = Brushes.Gray;
            }

            base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
            // not sure why, but the grid always initially calls this with readonly = false then calls it again with readonly = true
            // and right before focus is set off, so ignore that one...     
            if (readOnly)
            {
                return;
            }

            aaCustomDataGrid grid = null;
            if (DataGridTableStyle != null && DataGridTableStyle.DataGrid != null)
            {
                grid = DataGridTableStyle.DataGrid as aaCustomDataGrid;
            }

            // A disabled column never opens its editor. It hands the edit to the next column to
            // the right that is enabled or is not an aaDataGridListItemColumn, wrapping from the
            // last column to the first. For example, with 3 columns and this one at index 2, index
            // 0 is tried next. The loop ends on coming back to this column when no other column
            // qualifies or the grid is not an aaCustomDataGrid.
            if (m_bEnabled == false)
            {
                // make this cell not editable and move to the next cell.
                if (DataGridTableStyle != null && DataGridTableStyle.GridColumnStyles != null)
                {
                    // find the column to the right of current column 
                    // with wrap-around and that is not disable or not readonly
                    int colNum = DataGridTableStyle.GridColumnStyles.IndexOf(this);
                    // indicate that this column.
                    DataGridColumnStyle thisCol = null;
                    while (thisCol != this)
                    {
                        // start on the next column
                        colNum++;
                        if (colNum >= DataGridTableStyle.GridColumnStyles.Count)
                        {
                            colNum = 0;
                        }
                        thisCol = DataGridTableStyle.GridColumnStyles[colNum];

                        // go to next non-disabled cell. skip disabled cells
                        if (!(thisCol is aaDataGridListItemColumn) || (thisCol as aaDataGridListItemColumn).Enabled)
                        {
                            // open up the next cell for edit
                            if (grid != null)
                            {
                                grid.BeginEdit(thisCol, rowNum);
                                break;
                            }
                        }
                    }
                }

                return;
            }

            // At least for the case of Special Control - Enhanced List Box set the 
            // grid in scrolling mode here. ignore our own scrolling related events
            // from the column and let the grid handle the scrolling naturally.
            if (grid != null && grid.IsScrolling && !m_bIsEditing)
            {
                return;
            }

            // create the control/window that will be used for editing
            try
            {
                // The edit box takes over the built-in TextBox's parent, so base.Edit has to run
                // first.
                if (cellIsVisible)
                {
                    // Have the datagrid base class put up its own text box temporarily
                    //  - surprisingly the only way to get the text on the grid cell visible at all and also get the cell cordinates.
                    base.Edit(source, rowNum, bounds, readOnly, displayText, cellIsVisible);

                    // The row is remembered so the Leave and done-editing handlers use the same
                    // item after the grid moves on.
                    m_nEditingRow = rowNum;

                    m_ctrlEditBox.Parent = TextBox.Parent;
                    m_ctrlEditBox.Bounds = bounds;      // setup the position of the edit control

                    // Restore text value stored in data item - GraphicLibrary pg
                    //  (which does notfrequently receive change notifications from the expression column object).

                    aaListItemHolder item = GetItem(m_nEditingRow);

                    if (item != null)
                    {
                        m_ctrlEditBox.Text = GetItemText(item);
                    }

                    m_ctrlEditBox.TextAlign = this.Alignment;

                    TextBox.Visible = false;      // hide the default text box portion of the column
                    m_ctrlEditBox.Visible = true;

                    // code from Edit override in MouseTextBoxColumn class.. shows textbox above others and sets focus
                    m_ctrlEditBox.BringToFront();
                    m_ctrlEditBox.Focus();

                    // Select all the text by default.
                    m_ctrlEditBox.Select(0, m_ctrlEditBox.Text.Length);
                }
                else
                {
                    m_ctrlEditBox.Visible = false;
                }
            }
            catch (Exception ex)
            {
                ElleLix.Diagnostics.Logger.LogError(string.Format("Error in Edit for Value column for datagrid. Error:{0}", ex.ToString()));
            }
        }


        protected abstract void SetItemText(aaListItemHolder item, string text);
        protected abstract string GetItemText(aaListItemHolder item);

        /// <summary>
        /// Returns null when the grid's DataSource is not an IList of aaListItemHolder. The row
        /// number must be a valid index into that list.
        /// </summary>
        private aaListItemHolder GetItem(int rownumber)
        {
            if (DataGridTableStyle != null && DataGridTableStyle.DataGrid != null)
            {
                IList<aaListItemHolder> list = DataGridTableStyle.DataGrid.DataSource as IList<aaListItemHolder>;

                if (list != null)
                {
                    return list[rownumber];
                }
            }

            return null;
        }


        private void RefreshGrid()
        {
            if (DataGridTableStyle != null && DataGridTableStyle.DataGrid != null)
            {
                DataGridTableStyle.DataGrid.Refresh();
            }
        }

        private void aaDataGridListItemColumn_WidthChanged(object sender, EventArgs e)
        {
            // This was to insure that the edit box width wwould always match the grid column's width
            // so it wouldn't become so small that the user couldn't even access it...
            // But, the edit box will have to get smaller.
            m_ctrlEditBox.Width = this.TextBox.Width;
        }


        private void m_ctrlEditBox_DoneEditingEvent(object sender, aaTextBoxEditEventArgs e)
        {
            // On cancel, the edit box text is reset from the item so that a later write-back
            // stores the unchanged value.
            if (!e.AcceptChanges)
            {
                aaListItemHolder item = GetItem(m_nEditingRow);
                if (item != null)
                {
                    // this probably doesn't belong here - we should have already restored in it Leave...                    
                    m_ctrlEditBox.Text = GetItemText(item);
                }
            }

            m_ctrlEditBox.Visible = false;
        }

        private void m_ctrlEditBox_Leave(object sender, System.EventArgs e)
        {
            if (m_nEditingRow != -1)   // stops this from firing on column destrction
            {
                aaListItemHolder item = GetItem(m_nEditingRow);

                // update datasource list immediately
                if (item != null)
                {
                    // The text is written back on every Leave, whether the edit was accepted or
                    // not. RefreshGrid then redraws the cell from the item.
                    SetItemText(item, m_ctrlEditBox.Text);
                    RefreshGrid();       // we have to call this explicltly after updating expressions...
                }

                // Cleared so that a second Leave without a new Edit writes nothing.
                m_nEditingRow = -1;
            }

            m_bIsEditing = false;
            m_ctrlEditBox.Hide();
        }

        private void m_ctrlEditBox_Enter(object sender, EventArgs e)
        {
            m_bIsEditing = true;

            // Tells the grid the column is being edited, with the edit box as the editing control.
            base.ColumnStartedEditing((System.Windows.Forms.Control)sender);
        }
    }



    internal class aaDataGridListValueColumn : aaDataGridListItemColumn
    {
        public aaDataGridListValueColumn() :
            base()
        {
            this.MappingName = "Value";
            this.HeaderText = aaGraphicEditorResource.GetString("RadioButtonGroupAnimation.ValueText");
        }

        protected override void SetItemText(aaListItemHolder item, string text)
        {
            item.Value = text;
        }

        protected override string GetItemText(aaListItemHolder item)
        {
            return item.Value;
        }
    }
   

    internal class aaDataGridListCaptionColumn : aaDataGridListItemColumn
    {
        public aaDataGridListCaptionColumn() :
            base()
        {
            this.MappingName = "Caption";
            this.HeaderText = aaGraphicEditorResource.GetString("RadioButtonGroupAnimation.CaptionText");
        }

        protected override void SetItemText(aaListItemHolder item, string text)
        {
            item.Caption = text;
        }

        protected override string GetItemText(aaListItemHolder item)
        {
            return item.Caption;
        }
    }




    internal class aaListItemColumnTextBox : aaExpressionText
    {
        protected override void WndProc(ref Message m)
		{
            // Only the Tab key is dropped here; every other key and message goes on to the base
            // window procedure.
            if (m.Msg == 257) // Handle Tab Key Press
            {
                Keys key = (Keys)m.WParam.ToInt32();
                if (key == Keys.Tab)
                    return;
            }

            base.WndProc(ref m);
		}
    }
}
