using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Base of the truth table's columns that edit a cell with a control of their own: the control
    /// is put over the cell being edited and hidden when the cell loses it.
    /// </summary>
    public abstract class aaDataGridCellControlColumn : aaDataGridTextBoxColumn
    {
        private Control m_cellControl;
        /// <summary>Row of the cell being edited.</summary>
        protected int m_rowNum = -1;

        protected aaDataGridCellControlColumn(Control cellControl)
        {
            m_cellControl = cellControl;
            m_cellControl.Visible = false;
            m_cellControl.Leave += new EventHandler(OnCellLeave);
        }

        /// <summary>
        /// Puts the control over the cell of row rowNum (bounds), width wide, centred in height.
        /// </summary>
        protected void ShowCellControl(int rowNum, Rectangle bounds, int width)
        {
            m_isEditing = true;
            m_rowNum = rowNum;
            m_cellControl.Parent = TextBox.Parent;
            m_cellControl.Bounds = new Rectangle(bounds.X, bounds.Y + Math.Max(0, (bounds.Height - m_cellControl.Height) / 2), width, m_cellControl.Height);
            m_cellControl.Visible = true;
            m_cellControl.BringToFront();
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            m_isEditing = false;
            return true;
        }

        protected override void Abort(int rowNum)
        {
            m_isEditing = false;
            m_cellControl.Visible = false;
        }

        private void OnCellLeave(object sender, EventArgs e)
        {
            m_cellControl.Visible = false;
            m_isEditing = false;
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_cellControl != null)
            {
                m_cellControl.Dispose();
                m_cellControl = null;
            }
            base.Dispose(disposing);
        }
    }
}
