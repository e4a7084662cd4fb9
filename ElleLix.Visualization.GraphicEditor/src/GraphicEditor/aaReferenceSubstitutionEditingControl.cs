/*
 * A text box filling a user control serves as a grid's cell editor for a new reference. The grid
 * hands it the cell's value and style, reads the typed text back through the formatted value, and
 * asks it which keys it keeps. Each text change sets the changed flag and tells the grid that the
 * current cell is dirty, so the grid knows the cell holds an uncommitted edit.
 */
using System;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The editing control of a reference substitution cell: a text box for the new reference, in
    /// the cell while it is edited.
    /// </summary>
    public class aaReferenceSubstitutionEditingControl : UserControl, IDataGridViewEditingControl
    {
        private TextBox m_referenceTextBox = new TextBox();
        private bool m_valueChanged;

        public aaReferenceSubstitutionEditingControl()
        {
            m_referenceTextBox.Dock = DockStyle.Fill;
            // Without a border the text box blends into the cell it fills.
            m_referenceTextBox.BorderStyle = BorderStyle.None;
            m_referenceTextBox.TextChanged += OnReferenceTextChanged;
            Controls.Add(m_referenceTextBox);
        }

        public TextBox ReferenceTextBox
        {
            get { return m_referenceTextBox; }
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return m_referenceTextBox.Text; }
            // A null or non-string value shows as an empty box instead of throwing.
            set { m_referenceTextBox.Text = value as string ?? string.Empty; }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get { return m_valueChanged; }
            set { m_valueChanged = value; }
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            // A change in the text never makes the grid move or resize the editor.
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set on the user control, so the child text box takes the cell's font as its ambient
            // font.
            Font = dataGridViewCellStyle.Font;
            m_referenceTextBox.ForeColor = dataGridViewCellStyle.ForeColor;
            m_referenceTextBox.BackColor = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// The text box keeps the keys it moves its caret with; the grid gets the others.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops the modifiers, so Shift+Left is kept like Left and can
            // extend the selection inside the box.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    // Any other key, such as Up or Tab, goes to the grid whenever the grid wants
                    // it.
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
                m_referenceTextBox.SelectAll();
        }

        private void OnReferenceTextChanged(object sender, EventArgs e)
        {
            // Set by any text change, including one made through EditingControlFormattedValue, not
            // only by typing.
            m_valueChanged = true;
            // Null until the grid attaches the control.
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
    }
}
