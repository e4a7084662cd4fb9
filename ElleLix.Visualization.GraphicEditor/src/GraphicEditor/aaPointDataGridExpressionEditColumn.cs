/*
 * Lets the user edit a point grid's expression cells through an expression box laid over the cell.
 * Edit finds the row's item through the point control, puts the box in the text box's parent at
 * the cell bounds, loads the row's expression and focuses its inline text with all of it selected.
 * Leaving the box saves the text into the item's expression, reports the row and new text through
 * the delegate, and hides the box. m_rowNum carries the row from Edit to the leave handler, and
 * ClearText resets it. Paint draws each cell's text itself.
 */
namespace ElleLix.Visualization.GraphicEditor
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using ElleLix.Diagnostics;
    using ElleLix.Visualization.AnimationEditor;
    using ElleLix.Visualization.GraphicEditor.UIComponents;

    /// <summary>
    /// The point grid's expression column: the cell being edited shows an expression box over it,
    /// loaded with the row's expression; leaving the box writes it back to the row.
    /// </summary>
    public class aaPointDataGridExpressionEditColumn : aaDataGridTextBoxColumn
    {
        private ExpressionValueChanged m_valueChanging;
        private aaPointAnimationControl m_pointControl;
        /// <summary>
        /// The row whose expression the box holds. Edit sets it and the leave handler reads it; -1
        /// while no row is being edited.
        /// </summary>
        private int m_rowNum = -1;

        public aaDataGridExpressionEdit ExpressionBox;

        public aaPointDataGridExpressionEditColumn(ExpressionValueChanged valueChanging, aaPointAnimationControl pointControl)
        {
            m_valueChanging = valueChanging;
            m_pointControl = pointControl;
            ExpressionBox = new aaDataGridExpressionEdit();
            ExpressionBox.IsContainedInDataGrid = true;
            ExpressionBox.IsStaticText = false;
            ExpressionBox.Visible = false;
            ExpressionBox.Enter += new EventHandler(EnterExpressionBox);
            ExpressionBox.Leave += new EventHandler(LeaveExpressionBox);
            WidthChanged += new EventHandler(PointExpressionEditColumn_WidthChanged);
        }

        protected override void Dispose(bool disposing)
        {
            // The box is disposed and set to null only when disposing, so the null checks in the
            // other members guard any later calls.
            if (disposing && ExpressionBox != null)
            {
                ExpressionBox.Dispose();
                ExpressionBox = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empties the box and hides it.
        /// </summary>
        internal void ClearText()
        {
            if (ExpressionBox != null)
            {
                ExpressionBox.Expression = string.Empty;
                ExpressionBox.Visible = false;
            }
            m_rowNum = -1;
        }

        internal void SetFocusToTextBox()
        {
            if (ExpressionBox != null)
            {
                ExpressionBox.Visible = true;
                ExpressionBox.BringToFront();
                ExpressionBox.Focus();
            }
        }

        private void EnterExpressionBox(object sender, EventArgs e)
        {
            // Marks the column as editing and tells the grid, through ColumnStartedEditing, that
            // the box's control has begun an edit.
            m_isEditing = true;
            ColumnStartedEditing((Control)sender);
        }

        private void LeaveExpressionBox(object sender, EventArgs e)
        {
            m_isEditing = false;
            aaPointGridItem item = m_pointControl.GetPointItemFromIndex(m_rowNum);
            // The text is saved only when the row still has an item with an expression; otherwise
            // the box is just hidden and its text is dropped.
            if (item != null && item.Expression != null)
            {
                ExpressionBox.SaveData(item.Expression);
                if (m_valueChanging != null)
                {
                    m_valueChanging(m_rowNum, item.ExpressionString);
                }
            }
            ExpressionBox.Visible = false;
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            try
            {
                // The base edit runs first so the grid's text box is placed, whose parent the box
                // then borrows.
                base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
                aaPointGridItem item = m_pointControl.GetPointItemFromIndex(rowNum);
                // Read-only cells, hidden cells and rows with no item get no box, and a box left
                // showing from an earlier edit is hidden.
                if (ExpressionBox == null || item == null || readOnly || !cellIsVisible)
                {
                    if (ExpressionBox != null)
                    {
                        ExpressionBox.Visible = false;
                    }
                    return;
                }
                m_rowNum = rowNum;
                ExpressionBox.Parent = TextBox.Parent;
                ExpressionBox.Bounds = bounds;
                // The plain text box is hidden so only the expression box shows over the cell.
                TextBox.Visible = false;
                ExpressionBox.LoadData(item.Expression);
                ExpressionBox.UpdateErrorStatus();
                ExpressionBox.Visible = true;
                ExpressionBox.BringToFront();
                ExpressionBox.InlineTextBox.Focus();
                ExpressionBox.InlineTextBox.SelectAll();
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the grid stays usable.
                Logger.LogError(string.Format("Error in Edit for the point expression column. Error:{0}", ex.ToString()));
            }
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            aaPointGridItem item = m_pointControl.GetPointItemFromIndex(rowNum);
            g.FillRectangle(backBrush, bounds);
            if (item == null)
            {
                return;
            }
            Rectangle rect = bounds;
            // Shrinks the cell 2 px at each side and 1 px at top and bottom, so the frame and text
            // sit inside the cell lines; bounds 100x20 at (0,0) become 96x18 at (2,1).
            rect.Inflate(-2, -1);
            // An expression with an error is framed in red.
            if (item.Expression != null && item.Expression.HasError)
            {
                g.DrawRectangle(Pens.Red, rect);
            }
            using (StringFormat format = new StringFormat())
            using (Font font = new Font("Tahoma", 8.25F))
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Center;
                g.DrawString(item.ExpressionString, font, foreBrush, rect, format);
            }
        }

        private void PointExpressionEditColumn_WidthChanged(object sender, EventArgs e)
        {
            if (ExpressionBox != null)
            {
                // The box stays 2 px narrower than the column, so a 120 px column gives a 118 px
                // box.
                ExpressionBox.Width = Width - 2;
            }
        }
    }
}
