using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// A text column whose cells are never edited: a cell of it taken for editing hands the edit
    /// on to the column after it in the same row.
    /// </summary>
    public class DataGridNoActiveCellColumn : DataGridTextBoxColumn
    {
        private int m_columnIndex;

        /// <summary>
        /// The column's place in its table style.
        /// </summary>
        public DataGridNoActiveCellColumn(int columnIndex)
        {
            m_columnIndex = columnIndex;
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
            DataGrid grid = DataGridTableStyle != null ? DataGridTableStyle.DataGrid : null;
            if (grid != null && m_columnIndex + 1 < DataGridTableStyle.GridColumnStyles.Count)
                grid.CurrentCell = new DataGridCell(rowNum, m_columnIndex + 1);
        }
    }
}
