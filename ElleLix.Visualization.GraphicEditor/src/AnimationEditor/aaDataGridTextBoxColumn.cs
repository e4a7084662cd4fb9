using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Base of the truth table's grid columns that edit a cell with their own control: whether a
    /// cell is being edited, whether the column is read-only, and whether it may be edited at all.
    /// </summary>
    public class aaDataGridTextBoxColumn : DataGridTextBoxColumn
    {
        protected bool m_isEditing;
        protected bool m_readOnly;
        protected bool m_allowEditing = true;

        /// <summary>
        /// False for a column whose cells are only shown.
        /// </summary>
        internal bool AllowEditing
        {
            get { return m_allowEditing; }
            set { m_allowEditing = value; }
        }
    }
}
