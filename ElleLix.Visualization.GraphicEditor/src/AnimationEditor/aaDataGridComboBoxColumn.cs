/*
 * Draws a truth-table operator in each grid cell and, while a cell is edited, lays a drop-down
 * list combo box over it. Edit places the combo on the cell bounds and hides the base text box.
 * Each selection change reports the row and the combo text through the valueChanging delegate, and
 * Commit writes the combo text back to the data source. The row number and CurrencyManager saved
 * by Edit tie the later handlers and Commit to the row being edited. Paint takes its text from the
 * truth-table item provider and never reads the CurrencyManager.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Scripting;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.AnimationEditor;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This is a custom column that display a combo control.
    /// This class work together with the aaDataGridComboBox and aaDataGridTextBoxColumn.
    /// </summary>
    public class aaDataGridComboBoxColumn : aaDataGridTextBoxColumn
    {
        /// <summary>
        /// Owned by this column: Dispose disposes it and sets it to null, which is why the handlers
        /// check it for null before use.
        /// </summary>
        private aaDataGridComboBox m_columnComboBox = null;
        private CurrencyManager m_source;
        /// <summary>
        /// Only Edit sets this, and only for an editable, visible cell; the done-editing handler,
        /// ComboIndexChanged and Commit all act on this row.
        /// </summary>
        private int m_rowNum;

        #region IBufferedCombo

        /// <summary>
        /// Called with the saved row and the combo text on each SelectedIndexChanged, except while
        /// Edit copies the displayed text into the combo.
        /// </summary>
        public delegate void ComboValueChanged(int rowNum, String newValue);
        private ComboValueChanged m_valueChanging;
        protected ITruthTableItemFromIndex m_truthTableItemFromIndex;

        #endregion

        #region Consructors

        public aaDataGridComboBoxColumn(ComboValueChanged valueChanging, ITruthTableItemFromIndex p_truthTableItemFromIndex)
        {
            m_valueChanging = valueChanging;

            m_columnComboBox = new aaDataGridComboBox();
            m_columnComboBox.AccessibleDescription = "operatorColumnComboBox";
            m_columnComboBox.AccessibleName = "operatorColumnComboBox";
            m_columnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_columnComboBox.Leave += new System.EventHandler(this.LeaveComboBox);
            m_columnComboBox.SelectedIndexChanged += new EventHandler(this.ComboIndexChanged);
            m_columnComboBox.SelectionChangeCommitted += new EventHandler(this.ComboStartEditing);
            m_columnComboBox.DoneEditingEvent += new TextBoxDoneEditingEventHandler(m_columnComboBox_DoneEditingEvent);

            TextBox.TextAlign = HorizontalAlignment.Center;
            m_truthTableItemFromIndex = p_truthTableItemFromIndex; 
        }

        /// <summary>
        /// When the edit is cancelled (AcceptChanges false), the combo's operator is put back from
        /// the truth-table item at m_rowNum; in both cases the combo is then hidden and editing
        /// ends.
        /// </summary>
        void m_columnComboBox_DoneEditingEvent(object sender, aaTextBoxEditEventArgs e)
        {
            if(e.AcceptChanges == false)
            {
                if(m_truthTableItemFromIndex != null )
                {
                    aaTruthTableItem truthTableItem = m_truthTableItemFromIndex.GetTruthTableItemFromIndex(this.m_rowNum);

                    if (truthTableItem != null)
                    {
                        this.m_columnComboBox.SelectedOperator = truthTableItem.TruthTableOperator;
                    }
                }
            }

            if (this.m_columnComboBox != null)
            {
                m_columnComboBox.Hide();
                this.m_isEditing = false;
                // Invalidating makes Paint redraw the cell from the stored item in place of the
                // hidden combo.
                this.Invalidate();
            }

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_columnComboBox != null)
            {
                m_columnComboBox.Dispose();
                m_columnComboBox = null;
            }

            base.Dispose(disposing);
        }

        ~aaDataGridComboBoxColumn()
        {
            aaVisLogger.LogDisposeError(GetType());
        }
        #endregion
        #region Properties

        public ComboBox InlineComboBox
        {
            get
            {
                return m_columnComboBox;
            }
        }

        internal bool ReadOnly
        {
            get
            {
                return m_readOnly;
            }

            set
            {
                m_readOnly = value;
                // Only true changes the combo, by disabling it; setting false leaves its Enabled
                // state as it is.
                if (m_readOnly == true)
                {
                    m_columnComboBox.Enabled = false;
                }
            }
        }

        internal bool IsEditing
        {
            get
            {
                return m_isEditing;
            }
        }
       
        #endregion

        internal void ActivateColumn(object sender)
        {
            this.m_isEditing = true;
        }

        private void ComboStartEditing(object sender, EventArgs e)
        {
            this.m_isEditing = true;
            // SelectionChangeCommitted fires on a user choice, so the grid is told the cell is
            // being edited and can later call Commit.
            this.ColumnStartedEditing((Control) sender);
        }
		
		private void ComboIndexChanged(object sender, EventArgs e)
		{
            if (m_columnComboBox != null)
            {
                // The row passed is the one last given to Edit, not the grid's current position.
                m_valueChanging(m_rowNum, m_columnComboBox.Text);
            }
		}

        private void LeaveComboBox(object sender, EventArgs e)
        {
            if (this.m_columnComboBox != null)
            {
                m_columnComboBox.Hide();
            }

            this.Invalidate();
            m_isEditing = false;
        }

        protected override void Edit(CurrencyManager source, int rowNum,
            Rectangle bounds, bool readOnly,
            string instantText, bool cellIsVisible)
        {
            // The base class runs first; when m_allowEditing is false the method returns before
            // the editing flag or the combo are touched.
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);

            if (m_allowEditing == false)
                return;

            this.m_isEditing = true;

            if ((readOnly == false) & (cellIsVisible == true))
            {
                m_rowNum = rowNum;
                m_source = source;
                if (this.m_columnComboBox != null)
                {
                    // The combo shares the text box's parent so it sits over the cell; in the
                    // centering below, a cell with Y 40 and height 24 and a 21-pixel combo gives Y
                    // = 40 + 3 / 2 = 41, as integer division drops the half.
                    m_columnComboBox.Parent = this.TextBox.Parent;

                    // Set the size and position of the combo column based on the input bounds rectangle
                    m_columnComboBox.Location = new Point(bounds.X, bounds.Y + (bounds.Height - m_columnComboBox.Height) / 2);
                    m_columnComboBox.Size = new Size(bounds.Width, m_columnComboBox.Height);

                    // Set the text of the combo to be the string that is displayed when not editing
                    m_columnComboBox.SelectedIndexChanged -= new EventHandler(this.ComboIndexChanged);
                    // The handler is unhooked around this assignment so that loading the displayed
                    // text does not call valueChanging as if the user had chosen a value.
                    m_columnComboBox.Text = this.TextBox.Text;
                    m_columnComboBox.SelectedIndexChanged += new EventHandler(this.ComboIndexChanged);

                    // Hide the standard text field
                    this.TextBox.Visible = false;

                    // Display the combo box, give it focus
                    m_columnComboBox.Visible = true;
                    m_columnComboBox.BringToFront();
                    // Focus moves keyboard input to the combo, so the Leave handler later fires to
                    // hide it again.
                    m_columnComboBox.Focus();

                }
            }
            else
            {
                if (this.m_columnComboBox != null)
                {
                    // A read-only or hidden cell gets no combo; it stays hidden and Paint draws
                    // the cell.
                    this.m_columnComboBox.Visible = false;
                }
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum,
            Brush backBrush, Brush foreBrush, bool alignToRight)
		{
            // With no provider, count stays 0 and no row is painted.
            int count = 0;

            if (m_truthTableItemFromIndex != null)
            {
                count = m_truthTableItemFromIndex.GetNumberOfRows();
            }

            // Rows at or beyond the provider's row count are not filled or drawn at all.
            if (m_truthTableItemFromIndex != null && rowNum < count)
            {
                aaTruthTableItem truthTableItem = m_truthTableItemFromIndex.GetTruthTableItemFromIndex(rowNum);

                if (truthTableItem != null)
                {
                    Rectangle rect = bounds;

                    g.FillRectangle(backBrush, rect);

                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;

                        // The operator text is centred both ways in the full cell rectangle.
                        g.DrawString(truthTableItem.TruthTableOperatorString, new Font("Microsoft Sans Serif", 8.25F), foreBrush, rect, format);
                    }
                }
            }
		}

		public void Update()
		{
		}


        // This method is critical to the combo box functionality. Without it, the combo box will not commit it's edits. It will simply
        // revert back to the originating data and behave like a normal text column.
        // This method is the only method using the CurrencyManager object source.
        protected override bool Commit( CurrencyManager dataSource, int rowNum)
        {
            int count = 0;

            if (m_truthTableItemFromIndex != null)
            {
                count = m_truthTableItemFromIndex.GetNumberOfRows();
            }

            // This check ensures that the data is not committed twice (as it can be when left is clicked is combined with enter key)
            if (m_isEditing && !m_readOnly && rowNum < count && m_source != null && m_source.Position == m_rowNum)
            {
                // The combo's visible text, not its selected index, is stored as the cell value.
                this.SetColumnValueAtRow(dataSource, rowNum, m_columnComboBox.Text);
            }
            // True is returned in every case, so the grid treats the commit as done even when
            // nothing was written.
            return true;

        }
    }
}
