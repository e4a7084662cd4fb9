/*
 * Paints each cell of a style truth table itself, as a check box and a swatch, and edits a cell by
 * laying one shared ColorButtonCheckBox over it. Edit hides the base text box, loads the control
 * from the row found through ITruthTableItemFromIndex and places it on the cell. Picking a style
 * stores a clone in the row and checks its box, while toggling the box switches the button between
 * the row's style and DefaultFillStyle. m_loading is set while the column fills the control
 * itself, so its change handlers do not write back into the row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The color column of a style truth table: each cell shows whether the row has its own style
    /// (check box) and the style it shows. Editing a cell puts a ColorButtonCheckBox on it; its
    /// button opens the fill style dialog, and the style chosen becomes the row's own style.
    /// </summary>
    public class aaDataGridColorButtonCheckBoxColumn : aaDataGridCellControlColumn
    {
        /// <summary>
        /// Width kept for the check box; the swatch starts 4 pixels after it.
        /// </summary>
        private const int CheckBoxWidth = 20;

        private ITruthTableItemFromIndex m_truthTableItemFromIndex;
        private ColorButtonCheckBox m_cell;
        private bool m_loading;

        /// <summary>
        /// The style the rows without their own style show (the element's).
        /// </summary>
        internal aaFillStyle DefaultFillStyle { get; set; }

        /// <summary>
        /// One ColorButtonCheckBox is made here and passed through the private constructor, so the
        /// base and this column share the same control.
        /// </summary>
        public aaDataGridColorButtonCheckBoxColumn(ITruthTableItemFromIndex truthTableItemFromIndex, aaFillStyleChangeType fillStyleChange, aaGraphicEditorForm editorForm)
            : this(truthTableItemFromIndex, fillStyleChange, editorForm, new ColorButtonCheckBox())
        {
        }

        private aaDataGridColorButtonCheckBoxColumn(ITruthTableItemFromIndex truthTableItemFromIndex, aaFillStyleChangeType fillStyleChange, aaGraphicEditorForm editorForm, ColorButtonCheckBox cell)
            : base(cell)
        {
            m_truthTableItemFromIndex = truthTableItemFromIndex;
            m_cell = cell;
            // The button edits full fill styles, not only colors, and shows no preview.
            m_cell.ColorButton.ColorOnly = false;
            m_cell.ColorButton.FillStyleChange = fillStyleChange;
            m_cell.ColorButton.EditorForm = editorForm;
            m_cell.ColorButton.EnablePreview = false;
            m_cell.ColorButton.FillStyleChanged += new GraphicEditor.ColorPicker.aaStyleChangedEventHandler(OnFillStyleChanged);
            m_cell.CheckBox.CheckedChanged += new EventHandler(OnCheckedChanged);
        }

        internal ColorButtonCheckBox Cell
        {
            get { return m_cell; }
        }

        internal bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                m_readOnly = value;
                // Read only disables both parts of the cell control.
                m_cell.ColorButton.ReadOnly = value;
                m_cell.CheckBox.Enabled = !value;
            }
        }

        internal bool IsEditing
        {
            get { return m_isEditing; }
        }

        private aaFillStyleTruthTableItem Item(int rowNum)
        {
            // Null when no row source is set or the row is not a fill style row.
            return m_truthTableItemFromIndex != null ? m_truthTableItemFromIndex.GetTruthTableItemFromIndex(rowNum) as aaFillStyleTruthTableItem : null;
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
            // The base text box is hidden for every edit, even when no control is shown.
            TextBox.Visible = false;
            if (!m_allowEditing || !cellIsVisible)
                return;
            aaFillStyleTruthTableItem item = Item(rowNum);
            if (item == null)
                return;

            m_loading = true;
            m_cell.CheckBox.Checked = item.CustomFillStyleChecked;
            // A row without its own style shows the default style in the button.
            m_cell.ColorButton.FillStyle = item.CustomFillStyleChecked ? item.FillStyle : DefaultFillStyle;
            m_loading = false;
            // The control is no wider than the cell.
            ShowCellControl(rowNum, bounds, Math.Min(bounds.Width, m_cell.Width));
        }

        private void OnFillStyleChanged(object sender, GraphicEditor.ColorPicker.aaStyleChangedEventArgs e)
        {
            // m_rowNum is the row ShowCellControl last placed the control on.
            aaFillStyleTruthTableItem item = Item(m_rowNum);
            if (m_loading || item == null || e.FillStyle == null)
                return;
            // The row gets a clone of the picked style and is marked as having its own style.
            item.FillStyle = e.FillStyle.Clone();
            item.CustomFillStyleChecked = true;
            // The box is checked under m_loading so OnCheckedChanged does not run its update
            // again.
            m_loading = true;
            m_cell.CheckBox.Checked = true;
            m_loading = false;
            Invalidate();
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            aaFillStyleTruthTableItem item = Item(m_rowNum);
            if (m_loading || item == null)
                return;
            // Unchecking keeps the row's own style but shows the default; checking again brings
            // the row's style back.
            item.CustomFillStyleChecked = m_cell.CheckBox.Checked;
            m_cell.ColorButton.FillStyle = item.CustomFillStyleChecked ? item.FillStyle : DefaultFillStyle;
            Invalidate();
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            g.FillRectangle(backBrush, bounds);
            aaFillStyleTruthTableItem item = Item(rowNum);
            if (item == null)
                return;
            // The 13 pixel check box glyph is centred in height, e.g. a 20 pixel cell puts it 3
            // pixels down.
            CheckBoxRenderer.DrawCheckBox(g, new Point(bounds.X + 2, bounds.Y + (bounds.Height - 13) / 2),
                item.CustomFillStyleChecked ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            // For a 70 by 20 cell the swatch starts 24 pixels in, is min(38, 42) = 38 wide and 12
            // high.
            Rectangle swatch = new Rectangle(bounds.X + CheckBoxWidth + 4, bounds.Y + 4, Math.Max(0, Math.Min(38, bounds.Width - CheckBoxWidth - 8)), Math.Max(0, bounds.Height - 8));
            aaFillStyle style = item.CustomFillStyleChecked ? item.FillStyle : DefaultFillStyle;
            // Nothing is drawn when the style is null or the swatch has no area.
            if (style != null && swatch.Width > 0 && swatch.Height > 0)
            {
                using (Brush brush = style.CreateBrush(swatch))
                {
                    if (brush != null)
                        g.FillRectangle(brush, swatch);
                }
                g.DrawRectangle(SystemPens.ControlDark, swatch);
            }
        }
    }
}
