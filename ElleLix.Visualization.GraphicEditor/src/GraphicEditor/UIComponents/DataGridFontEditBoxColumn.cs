/*
 * Edits the mapped font of each row of the font mapping grid through a single aaEditFontMapping
 * box that all rows share. The box is hosted among the grid's own controls and stays hidden unless
 * a cell is being edited. Edit moves the box over the cell and records the row. Each font the box
 * reports is written at once into that row's entry of FontMappingList, and the column repaints.
 * Commit and Abort only hide the box, so a chosen font is kept either way. Row heights follow the
 * box's height.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// The mapped font column of the font mapping grid: a cell taken for editing shows the font
    /// box, whose font choice goes to the mapping of the row.
    /// </summary>
    public class DataGridFontEditBoxColumn : DataGridColumnStyle
    {
        /// <summary>
        /// True when the column's fonts are not to be changed.
        /// </summary>
        public bool m_readOnly;

        private aaEditFontMapping m_fontEdit = new aaEditFontMapping();
        /// <summary>
        /// This stays -1 until the first edit, so a font event before then changes nothing.
        /// </summary>
        private int m_rowNum = -1;

        public DataGridFontEditBoxColumn()
        {
            m_fontEdit.Name = "m_fontEdit";
            m_fontEdit.Visible = false;
            m_fontEdit.CurrentFontNameChanged += OnFontNameChanged;
        }

        /// <summary>
        /// The font mappings the grid shows, one a row.
        /// </summary>
        public ArrayList FontMappingList { get; set; }

        protected override void SetDataGridInColumn(DataGrid value)
        {
            base.SetDataGridInColumn(value);
            // The box moves with the column: it leaves any grid it was placed in before joining
            // the new one, or stays without a parent when the column is detached.
            if (m_fontEdit.Parent != null)
                m_fontEdit.Parent.Controls.Remove(m_fontEdit);
            if (value != null)
                value.Controls.Add(m_fontEdit);
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
        {
            // When either the column or the grid marks the cell read-only, nothing happens, and
            // the row recorded by an earlier edit is kept.
            if (m_readOnly || readOnly)
                return;
            m_rowNum = rowNum;
            // The cell value is cast to string, so the column's data must hold the mapped font
            // names as text.
            m_fontEdit.MappedFontName = (string)GetColumnValueAtRow(source, rowNum);
            m_fontEdit.Bounds = bounds;
            m_fontEdit.Visible = cellIsVisible;
        }

        private void OnFontNameChanged(object sender, FontNameChangedEventArgs e)
        {
            // With no list, or a row outside it, the mappings stay untouched, though the column is
            // still repainted.
            if (FontMappingList != null && m_rowNum >= 0 && m_rowNum < FontMappingList.Count)
                ((aaFontMapping)FontMappingList[m_rowNum]).MappedFont = e.FontName;
            Invalidate();
        }

        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            m_fontEdit.Visible = false;
            // This reports success without writing through the CurrencyManager, because the font
            // event has already changed the row's mapping.
            return true;
        }

        protected override void Abort(int rowNum)
        {
            m_fontEdit.Visible = false;
        }

        protected override Size GetPreferredSize(Graphics g, object value)
        {
            // The width stays the column's, and the height is the box's so the box fits inside a
            // row.
            return new Size(Width, m_fontEdit.Height);
        }

        protected override int GetMinimumHeight()
        {
            return m_fontEdit.Height;
        }

        protected override int GetPreferredHeight(Graphics g, object value)
        {
            return m_fontEdit.Height;
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum)
        {
            Paint(g, bounds, source, rowNum, false);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
        {
            // The shorter overloads end here with the window's default colors.
            Paint(g, bounds, source, rowNum, SystemBrushes.Window, SystemBrushes.WindowText, alignToRight);
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            // The mapped font name is drawn centered both ways in the grid's font, over a filled
            // background.
            g.FillRectangle(backBrush, bounds);
            using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString((string)GetColumnValueAtRow(source, rowNum), DataGridTableStyle.DataGrid.Font, foreBrush, bounds, format);
        }
    }
}
