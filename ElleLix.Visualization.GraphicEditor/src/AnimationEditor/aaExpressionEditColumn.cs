using System;
using System.Windows.Forms;
using System.Drawing;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Custom data grid column for expression editing
    /// </summary>
    public class aaExpressionEditColumn : DataGridTextBoxColumn, IDisposable
    {
        #region Class Data

        /// <summary>
        /// Contains a list of all the expression edits
        /// </summary>
        public System.Collections.ArrayList m_expressionList;

        /// <summary>
        /// The expression edit box that we will display
        /// on top of the text box
        /// </summary>
        public aaExpressionEdit ExpressionBox;

        /// <summary>
        /// The current row we are editing
        /// </summary>
        private int m_rowNum;


        /// <summary>
        /// The event that is called when expressionsare changed
        /// </summary>
        private ExpressionValueChanged m_valueChanging;

        /// <summary>
        /// CurrencyManager to the source
        /// </summary>
        private System.Windows.Forms.CurrencyManager m_source;

        /// <summary>
        /// Flag that indicates whether we are editing
        /// </summary>
        protected bool m_isEditing;

        #endregion Class Data

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public aaExpressionEditColumn(ExpressionValueChanged valueChanging)
        {
            // One overlay box is reused for every row. Edit moves it over whichever cell is being
            // edited.
            m_valueChanging = valueChanging;
            ExpressionBox = new aaExpressionEdit();
            ExpressionBox.Leave += new EventHandler(LeaveExpressionBox);
            ExpressionBox.Enter += new EventHandler(EnterExpressionBox);
            ExpressionBox.ExpressionChanged += new ExpressionChangedEventHandler(ExpressionBox_ExpressionChanged);
            ExpressionBox.KeyPress += new KeyPressEventHandler(ExpressionBox_KeyPress);
            // Keeps the overlay the same width as the column's text box when the column is
            // resized.
            WidthChanged += new EventHandler(DataGridExpressionEditColumn_WidthChanged);
        }

        #endregion Constructors

        #region Dispose Pattern

        /// <summary>
        /// Disposes the column
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The overlay box is released only on an explicit Dispose. On the finalizer path
            // nothing is freed and the destructor below just logs.
            if (disposing)
            {
                if (ExpressionBox != null)
                {
                    ExpressionBox.Dispose();
                    ExpressionBox = null;
                }
            }

            base.Dispose(disposing);
        }

        ~aaExpressionEditColumn()
        {
            aaVisLogger.LogDisposeError(GetType());
        }
        #endregion Dispose Pattern

        #region Properties

        /// <summary>
        /// Returns whether we are editing or not
        /// </summary>
        internal bool IsEditing
        {
            get
            {
                return m_isEditing;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the column
        /// </summary>
        public void Initialize(IAnimationEditor site)
        {
            // No animation is passed, so the box is bound only to the editor.
            ExpressionBox.Initialize(site, null);
        }

        /// <summary>
        /// Call back for when the user is editing
        /// </summary>
        private void EnterExpressionBox(object sender, EventArgs e)
        {
            m_isEditing = true;
            // Tells the grid the cell is being edited, so the grid commits or aborts the edit when
            // the current cell moves.
            base.ColumnStartedEditing(sender as Control);
        }

        /// <summary>
        /// Call back for when the user has stopped editing
        /// </summary>
        private void LeaveExpressionBox(object sender, EventArgs e)
        {
            m_isEditing = false;
            // Nothing is saved here. Changes reach the holder through ExpressionChanged as they
            // happen.
            ExpressionBox.Hide();
        }

        /// <summary>
        /// Overridden method for when we need to edit
        /// </summary>
        protected override void Edit(CurrencyManager source, int rowNum,
                                    System.Drawing.Rectangle bounds,
                                    bool readOnly, string instantText, bool cellIsVisible)
        {
            // Rows beyond the holder list get no editor.
            if (rowNum >= m_expressionList.Count)
                return;

            try
            {
                // The base call places the grid's own text box. Its parent, location and size are
                // then copied so the overlay sits exactly on the cell, with the text box hidden
                // beneath it.
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
                if (!readOnly & cellIsVisible)
                {
                    m_rowNum = rowNum;
                    m_source = source;
                    ExpressionBox.Parent = TextBox.Parent;
                    ExpressionBox.Location = TextBox.Location;
                    ExpressionBox.Size = new Size(TextBox.Size.Width, TextBox.Size.Height);
                    ExpressionBox.Text = TextBox.Text;

                    TextBox.Visible = false;
                    ExpressionBox.Visible = true;
                    ExpressionBox.BringToFront();
                    ExpressionBox.Focus();
                    
                    // Validating on entry shows the error state at once, before the user types.
                    aaExpressionEditHolder item = m_expressionList[rowNum] as aaExpressionEditHolder;
                    if (item != null)
                    {
                        ExpressionBox.LoadData(item.Expression);
                        ExpressionBox.ValidateExpression();
                        ExpressionBox.Invalidate();
                    }
                    DataGridTableStyle.DataGrid.Select(rowNum);
                }
                else
                {
                    // Read-only or off-screen cells never show the overlay.
                    ExpressionBox.Visible = false;
                }
            }
            catch (Exception e)
            {
                // Failures are logged and swallowed, so one bad row does not break the grid's edit
                // cycle.
                ElleLix.Diagnostics.Logger.LogError(
                    string.Format("Error in Edit for Value column for datagrid. Error:{0}", e.ToString()));
            }
        }

        /// <summary>
        /// Paints a single row in a column
        /// </summary>
        /// <param name="g"></param>
        /// <param name="bounds"></param>
        /// <param name="rowNum"></param>
        /// <param name="alignToRight"></param>
        /// <param name="backBrush"></param>
        /// <param name="foreBrush"></param>
        protected override void Paint(Graphics g, Rectangle bounds,
                                        CurrencyManager source, int rowNum, 
                                        Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            if (rowNum >= m_expressionList.Count)
                return;
            aaExpressionEditHolder item = m_expressionList[rowNum] as aaExpressionEditHolder;
            // Rows whose entry is not a holder are left unpainted, background included.
            if (item != null)
            {
                Rectangle rect = bounds;
                g.FillRectangle(backBrush, rect);
        
                // Leaves a 2-pixel margin so the red error border draws inside the cell. For
                // example, a 100x20 cell gives a 96x16 box.
                rect.Inflate(-2, -2);
                using (StringFormat format = new StringFormat())
                {
                    format.Alignment = System.Drawing.StringAlignment.Near;
                    format.LineAlignment = System.Drawing.StringAlignment.Center;

                    if (item.Expression != null && item.Expression.HasError)
                    {
                        g.DrawRectangle(System.Drawing.Pens.Red, rect);
                    }

                    using(Font font = new Font("Tahoma", 8.25f, FontStyle.Regular))
                    {
                        g.DrawString(item.ExpressionString, font,
                        foreBrush, rect, format);
                    }
                }
            }
        }
        
        /// <summary>
        /// Call back for when the width is changnged
        /// </summary>
        private void DataGridExpressionEditColumn_WidthChanged(object sender, EventArgs e)
        {
            ExpressionBox.Width = TextBox.Width;
        }

        /// <summary>
        /// Callback for when the expression box has changed an expression
        /// </summary>
        private void ExpressionBox_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            // Ignores changes once the grid's current row has moved away from the edited row, so
            // text is not saved into the wrong holder.
            if (m_rowNum >= m_expressionList.Count || m_source.Position != m_rowNum)
                return;
            aaExpressionEditHolder thisExpressionHolder = m_expressionList[m_rowNum] as aaExpressionEditHolder;
            aaExpressionEdit edit = sender as aaExpressionEdit;
            if (thisExpressionHolder != null && edit != null)
            {
                ExpressionBox.SaveData(thisExpressionHolder.Expression);
                // Counted as an error when the box has no expression to report on.
                bool errorFound = true;
                if (edit.m_expression != null)
                {
                    errorFound = edit.m_expression.HasError;
                }
                thisExpressionHolder.HasError = errorFound;
            }
        }

        /// <summary>
        /// Handle key presses
        /// </summary>
        void ExpressionBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // don't send it down to the edit box, since requests for data will be routed there.
            e.Handled = true;
        }

        /// <summary>
        /// Aborts edit 
        /// </summary>
        public void AbortEdit()
        {
            // Hides the overlay and clears the editing flag without saving anything further.
            LeaveExpressionBox(this, null);
        }

        #endregion Methods
    }
}
