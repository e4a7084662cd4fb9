using System;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Scripting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This contains a data grid expression edit column
    /// </summary>
    public class aaDataGridExpressionEditColumn : aaDataGridTextBoxColumn, IDisposable
    {

        #region IBufferedCombo

        public delegate void ExpressionValueChanged(int rowNum, string newValue, bool isStringExpression);
        private ExpressionValueChanged m_valueChanging;
        protected ITruthTableItemFromIndex m_truthTableItemFromIndex;
        private CurrencyManager m_source;
        private int m_rowNum;
        protected string m_editingExpressionStr = string.Empty;

        #endregion
        public aaDataGridExpressionEdit ExpressionBox;

        #region Consructors

        public aaDataGridExpressionEditColumn(ExpressionValueChanged valueChanging, ITruthTableItemFromIndex p_truthTableItemFromIndex, aaTruthTableControl p_truthTableControl)
        {
            m_valueChanging = valueChanging;

            ExpressionBox = new aaDataGridExpressionEdit(p_truthTableControl);
            ExpressionBox.Leave += new System.EventHandler(LeaveExpressionBox);

            // Catch when the cell is entered
            ExpressionBox.Enter += new System.EventHandler(EnterExpressionBox);

            // hook up the expression changed on expression editor control
            ExpressionBox.ExpressionChanged += new ExpressionChangedEventHandler(ExpressionBox_ExpressionChanged);

            ExpressionBox.KeyPress += new KeyPressEventHandler(ExpressionBox_KeyPress);
 
            ExpressionBox.IsContainedInDataGrid = true;

            // Hook up the textbox done editing event to revert to the original string when ESC is clicked
            ExpressionBox.InlineTextBox.DoneEditingEvent += new TextBoxDoneEditingEventHandler(InlineTextBox_DoneEditingEvent);

            // by default, the expression editor control is not a string button
            ExpressionBox.IsStaticText = false;

            // Holds a reference of the truth table item.
            m_truthTableItemFromIndex = p_truthTableItemFromIndex;

            // Keep the expression box width in sync with the column width
            this.WidthChanged += new EventHandler(DataGridExpressionEditColumn_WidthChanged);
            
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ExpressionBox != null)
            {
                ExpressionBox.Dispose();
                ExpressionBox = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Component.Dispose suppresses finalization, so this runs only for a column that was never
        /// disposed.
        /// </summary>
        ~aaDataGridExpressionEditColumn()
        {
            aaVisLogger.LogDisposeError(GetType());
        }

        #endregion

        /// <summary>
        /// Is the string/expression switch button shown?
        /// </summary>
        public bool ShowStringExpressionSwitchButton
        {
            get
            {
                // Reports false once the box has been disposed.
                return (ExpressionBox == null) ? false : ExpressionBox.ShowStringExpressionSwitchButton;
            }
            set
            {
                if(ExpressionBox != null)
                {
                    ExpressionBox.ShowStringExpressionSwitchButton = value;
                }
            }
        }

        /// <summary>
        /// Determines whether the cell is in a state of being edited. 
        /// </summary>
        internal bool IsEditing
        {
            get
            {
                return m_isEditing;
            }
        }

        /// <summary>
        /// Determines whether the cell is in a read only state. 
        /// </summary>
        internal bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }

            set
            {
                m_readOnly = value;
                // Setting false does not re-enable the box.
                if (m_readOnly == true)
                {
                    ExpressionBox.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Tells the truth table UI who to call when opening the inline editor.
        /// </summary>
        /// <param name="animationEditor"></param>
        /// <param name="animation"></param>
        public void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            if(ExpressionBox != null)
            {
                ExpressionBox.Initialize(animationEditor, animation);
            }
        }

        private void EnterExpressionBox(object sender, System.EventArgs e)
        {
            this.m_isEditing = true;
            this.ColumnStartedEditing((Control)sender);
        }

        private void LeaveExpressionBox(object sender, EventArgs e)
        {
            if (ExpressionBox != null)
            {
                if (m_truthTableItemFromIndex != null)
                {

                    m_isEditing = false;

                    // Leaving writes the box's contents into the Expression of the row recorded by
                    // the last Edit, not the grid's current row.
                    aaTruthTableItem truthTableItem = m_truthTableItemFromIndex.GetTruthTableItemFromIndex(m_rowNum);

                    if (truthTableItem != null && truthTableItem.Expression != null)
                    {
                        ExpressionBox.SaveData(truthTableItem.Expression);
                    }
                }

                ExpressionBox.Visible = false;
            }
        }

        void InlineTextBox_DoneEditingEvent(object sender, aaTextBoxEditEventArgs e)
        {
            if (ExpressionBox != null)
            {
                if (e.AcceptChanges == false)
                {
                    // Escape restores the expression captured in Edit before the row was loaded.
                    ExpressionBox.Expression = m_editingExpressionStr;
                }

                ExpressionBox.Visible = false;
            }
        }

        protected override void Edit(
            CurrencyManager source, int rowNum,
            Rectangle bounds, bool readOnly,
            string instantText, bool cellIsVisible)
        {
            try
            {
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);

                // When editing is not allowed, the box is not placed or shown and m_isEditing
                // stays unchanged.
                if (m_allowEditing == false)
                    return;

                this.m_isEditing = true;

                if (ExpressionBox != null)
                {
                    if ((readOnly == false) && (cellIsVisible == true))
                    {
                        m_rowNum = rowNum;
                        m_source = source;

                        ExpressionBox.Parent = this.TextBox.Parent;
                        ExpressionBox.Bounds = bounds;
                        // The 24-pixel switch button sits 28 pixels left of the inline text box,
                        // leaving a 4-pixel gap, with its top 2 pixels down.
                        ExpressionBox.StringExpressionSwitchButton.Location =
                            new Point(ExpressionBox.InlineTextBox.Left - 28, 2);
                        ExpressionBox.StringExpressionSwitchButton.Size = new Size(24, 24);

                        // Set the browser button y position to 3 since we have an odd number of controls now
                        ExpressionBox.BrowserButton.Location = new Point(ExpressionBox.BrowserButton.Left, 3);

                        // Hide the standard text field
                        this.TextBox.Visible = false;

                        // Display the expression editor control, give it focus
                        ExpressionBox.Visible = true;
                        ExpressionBox.BringToFront();

                        // Focus is going to have to be set in at least 2 scenarios
                        // 1. ReverseTabPressed = true - BrowserButton has the focus
                        // 2. ShowStringExpressionSwitchButton = true - Focus should be on the button, make sure there is an event to check for
                        // 3. Set focus to the inline text box
                        ExpressionBox.Focus();

                        if (m_truthTableItemFromIndex != null)
                        {
                            aaTruthTableItem truthTableItem = m_truthTableItemFromIndex.GetTruthTableItemFromIndex(rowNum);

                            if (truthTableItem != null && truthTableItem.Expression != null)
                            {
                                //save the editing expression string for restore purpose
                                m_editingExpressionStr = truthTableItem.ExpressionString;
                                ExpressionBox.LoadData(truthTableItem.Expression);
                                ExpressionBox.UpdateErrorStatus();
                            }
                        }

                        aaDataGridBaseControl dataGridBaseControl = null;
                        // The focus choice below needs the grid's parent to be an
                        // aaDataGridBaseControl. Otherwise only the ExpressionBox.Focus call above
                        // applies.
                        if (this.DataGridTableStyle != null
                            && this.DataGridTableStyle.DataGrid != null
                            && this.DataGridTableStyle.DataGrid.Parent != null 
                            && this.DataGridTableStyle.DataGrid.Parent is aaDataGridBaseControl)
                        {
                            dataGridBaseControl = this.DataGridTableStyle.DataGrid.Parent as aaDataGridBaseControl;
                        }

                        if (dataGridBaseControl != null)
                        {
                            // Reverse tabbing lands on the browser button. Otherwise the switch
                            // button gets focus if it is shown; if not, the text box gets focus
                            // with its text selected so that typing replaces it.
                            if (dataGridBaseControl.ReverseTabPressed && ExpressionBox.BrowserButton != null)
                            {
                                ExpressionBox.BrowserButton.Focus();
                            }
                            // Focus is getting lost in certain situations 
                            else if (ShowStringExpressionSwitchButton)
                            {
                                if(ExpressionBox.StringExpressionSwitchButton != null)
                                    ExpressionBox.StringExpressionSwitchButton.Focus();
                            }
                            else if (ExpressionBox.InlineTextBox != null)
                            {
                                ExpressionBox.InlineTextBox.Focus();
                                ExpressionBox.InlineTextBox.SelectAll();
                            }
                        }
                    }
                    else
                    {
                        ExpressionBox.Visible = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in Edit is logged and swallowed, so the grid keeps running even if
                // the box was only partly set up.
                Logger.LogError(string.Format("Error in Edit for Value column for datagrid. Error:{0}", ex.ToString()));    
            }
            
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
            Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // Nothing is drawn, not even the background, for rows without an item or expression.
            if (m_truthTableItemFromIndex != null)
            {
                aaTruthTableItem truthTableItem = m_truthTableItemFromIndex.GetTruthTableItemFromIndex(rowNum);

                if (truthTableItem != null && truthTableItem.Expression != null)
                {
                    Rectangle rect = bounds;

                    g.FillRectangle(backBrush, rect);

                    // Shrinks the area that the text and the error frame use. For example, a
                    // 100×20 cell at (0,0) gives a 96×18 area at (2,1).
                    rect.Inflate(-2, -1); // Reduce the available area to provide a margin on the right

                    // The red frame marks an expression that reports an error, so it is visible
                    // without opening the editor.
                    if (truthTableItem.Expression.HasError)
                    {
                        g.DrawRectangle(Pens.Red, rect);
                    }

                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Near;
                        format.LineAlignment = StringAlignment.Center;

                        using (Font font = new Font("Tahoma", 8.25F))
                        {
                            g.DrawString(truthTableItem.ExpressionString, font, foreBrush, rect, format);
                        }
                    }
                }
            }
        }
        void DataGridExpressionEditColumn_WidthChanged(object sender, EventArgs e)
        {
            if (ExpressionBox != null)
            {
                // Keeps the box 2 pixels narrower than the column, so a 150-pixel column gives
                // 148. Edit still sets the full cell bounds when editing starts.
                ExpressionBox.Width = this.Width - 2;
            }
        }


        /// <summary>
        ///  ExpressionChanged event handler
        /// </summary>
        private void ExpressionBox_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {          
        }

        private void ExpressionBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Disable all CTRL sequences, which would be TEXT Control characters
            if (Char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Called from the aaDataGridBaseControl when it receives an aaCommand.ExplicitEditing message indicating
        /// a particular OLE edit type has requested an aaDataGridBaseControl.StartEdit() to occur.
        /// aaDataGridBaseControl.StartEdit() calls the Edit method on aaDataGridTextBoxColumn with the row and column to edit.
        /// Since only one column actually contains an embedded control and is actually placed inline for editing (as opposed
        /// to the cell being double clicked), this is the only place necessary to focus the control appropriately.
        /// </summary>
        internal void SetFocusToTextBox() 
        {
            if (ExpressionBox != null)
            {
                // Only shows and focuses the box. Its position and row come from the last Edit
                // call.
                ExpressionBox.Visible = true;
                ExpressionBox.BringToFront();
                ExpressionBox.Focus();
            }
        }
    }
}
