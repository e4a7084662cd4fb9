/*
 * Edits and draws the truth table's named style column. Paint draws each row's check box and style
 * name straight from the INamedStyleFromIndex provider. Edit loads that row's values into the one
 * shared aaCustomComboBoxCheckBox and shows it over the cell. The user's changes come back through
 * OnCheckedChanged and OnNamedStyleSelected, which raise the column's events with the row number,
 * and m_loading keeps them quiet while Edit sets the values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.PropertyEditors;
using ElleLix.Visualization.GraphicLibraryInternal;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// The named style column of a truth table: each cell shows whether the row uses its own named
    /// style (check box) and the style's name. Editing a cell puts an aaCustomComboBoxCheckBox on
    /// it; the check box and the named style chosen in its list are handed to the truth table.
    /// </summary>
    public class aaDataGridCutomComboBoxCheckBoxUserControlColumn : aaDataGridCellControlColumn
    {
        /// <summary>
        /// Pixel width kept for the check box; the style name is drawn and the combo box placed to
        /// its right.
        /// </summary>
        private const int CheckBoxWidth = 20;

        /// <summary>
        /// Gives per row whether the check box is set and which style name to show; when null, Edit
        /// shows nothing and Paint only fills the background.
        /// </summary>
        private INamedStyleFromIndex m_namedStyleFromIndex;
        private aaCustomComboBoxCheckBox m_cell;
        /// <summary>
        /// Bounds of the cell last opened by Edit; left unchanged when Edit returns early.
        /// </summary>
        private Rectangle m_bounds;
        /// <summary>
        /// Set only while Edit loads a row's values, so the control's change handlers do not report
        /// them as edits.
        /// </summary>
        private bool m_loading;

        public event TruthTableBoolChangedEventHandler UseDefaultCheckedChanged;
        public event TruthTableNamedStyleChangedEventHandler TruthTableNamedStyleValueChanged;

        public aaDataGridCutomComboBoxCheckBoxUserControlColumn(INamedStyleFromIndex namedStyleFromIndex, aaGlobalNamedStyleCollectionInfo namedStyleCollection)
            : this(namedStyleFromIndex, namedStyleCollection, new aaCustomComboBoxCheckBox())
        {
        }

        private aaDataGridCutomComboBoxCheckBoxUserControlColumn(INamedStyleFromIndex namedStyleFromIndex, aaGlobalNamedStyleCollectionInfo namedStyleCollection, aaCustomComboBoxCheckBox cell)
            : base(cell)
        {
            m_namedStyleFromIndex = namedStyleFromIndex;
            m_cell = cell;
            m_cell.NamedStyleComboBox.SetItems(namedStyleCollection?.NamedStyles());
            m_cell.NamedStyleComboBox.ItemSelectedionChanged += new GraphicEditor.UIComponents.SearchableComboBox.ItemSelected(OnNamedStyleSelected);
            m_cell.CheckBox.CheckedChanged += new EventHandler(OnCheckedChanged);
        }

        internal bool ReadOnly
        {
            get { return m_readOnly; }
            set
            {
                m_readOnly = value;
                m_cell.CheckBox.Enabled = !value;
                // The combo box is enabled only when the column is writable and the check box is
                // set.
                m_cell.NamedStyleComboBoxHost.Enabled = !value && m_cell.CheckBox.Checked;
            }
        }

        /// <summary>
        /// Left end, in grid coordinates, of the check box of the cell being edited.
        /// </summary>
        internal int CheckBoxLeft
        {
            get { return m_bounds.X; }
        }

        /// <summary>
        /// Right end, in grid coordinates, of the check box of the cell being edited.
        /// </summary>
        internal int CheckBoxRight
        {
            // Inclusive last pixel column of the check box: for X = 100 the box spans 100 through
            // 119.
            get { return m_bounds.X + CheckBoxWidth - 1; }
        }

        internal void ToggleCheckBox()
        {
            if (m_isEditing && !m_readOnly)
            {
                m_cell.CheckBox.Checked = !m_cell.CheckBox.Checked;
            }
        }

        internal void SetFocusToComboBox()
        {
            if (m_isEditing && m_cell.NamedStyleComboBoxHost.Enabled)
            {
                m_cell.NamedStyleComboBoxHost.Focus();
            }
        }

        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
            base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
            // The base text box is hidden so only the cell control appears over the cell.
            TextBox.Visible = false;
            if (!m_allowEditing || !cellIsVisible || m_namedStyleFromIndex == null)
                return;

            m_bounds = bounds;
            m_loading = true;
            m_cell.CheckBox.Checked = m_namedStyleFromIndex.GetNamedStyleDefaultCheckedFromIndex(rowNum);
            m_cell.NamedStyleComboBox.Text = m_namedStyleFromIndex.GetNamedStyleFromIndex(rowNum);
            m_cell.NamedStyleComboBoxHost.Enabled = !m_readOnly && m_cell.CheckBox.Checked;
            m_loading = false;
            // The combo box fills the rest of the cell: a 150 wide cell with the combo box at left
            // 22 gives 128, and Math.Max keeps a narrow cell from giving a negative width.
            m_cell.NamedStyleComboBoxHost.Width = Math.Max(0, bounds.Width - m_cell.NamedStyleComboBoxHost.Left);
            ShowCellControl(rowNum, bounds, bounds.Width);
        }

        private void OnCheckedChanged(object sender, EventArgs e)
        {
            if (m_loading || m_rowNum < 0)
                return;
            m_cell.NamedStyleComboBoxHost.Enabled = !m_readOnly && m_cell.CheckBox.Checked;
            if (UseDefaultCheckedChanged != null)
                UseDefaultCheckedChanged(this, new TruthTableBoolChangedEventArgs(m_rowNum, m_cell.CheckBox.Checked));
            // The name is read back from the provider after the event, so the box shows what the
            // row holds once the handlers have run.
            m_cell.NamedStyleComboBox.Text = m_namedStyleFromIndex.GetNamedStyleFromIndex(m_rowNum);
            Invalidate();
        }

        private void OnNamedStyleSelected(GroupNamedStyle namedStyle)
        {
            // A null selection or a row below zero is ignored; otherwise only the style's name
            // goes out with the row number.
            if (m_loading || m_rowNum < 0 || namedStyle == null)
                return;
            if (TruthTableNamedStyleValueChanged != null)
                TruthTableNamedStyleValueChanged(this, new TruthTableNamedStyleChangedEventArgs(m_rowNum, namedStyle.Name));
            Invalidate();
        }

        protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
        {
            g.FillRectangle(backBrush, bounds);
            if (m_namedStyleFromIndex == null)
                return;
            // 13 is taken as the check box glyph's height, so in a 21 pixel row the box is drawn 4
            // pixels down.
            CheckBoxRenderer.DrawCheckBox(g, new Point(bounds.X + 2, bounds.Y + (bounds.Height - 13) / 2),
                m_namedStyleFromIndex.GetNamedStyleDefaultCheckedFromIndex(rowNum) ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
            // Text starts 4 pixels past the check box area, at X + 24, and its width is clamped at
            // zero.
            Rectangle text = new Rectangle(bounds.X + CheckBoxWidth + 4, bounds.Y, Math.Max(0, bounds.Width - CheckBoxWidth - 4), bounds.Height);
            TextRenderer.DrawText(g, m_namedStyleFromIndex.GetNamedStyleFromIndex(rowNum), DataGridTableStyle.DataGrid.Font, text, SystemColors.WindowText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }
    }
}
