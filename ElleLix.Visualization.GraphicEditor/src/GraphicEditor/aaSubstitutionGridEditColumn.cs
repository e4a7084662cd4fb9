using System;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Defines a custom editing box
    /// </summary>
    class aaSubstitutionGridEditColumn : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Initializes a new instance of the aaSubstitutionGridEditColumn class
        /// </summary>
        public aaSubstitutionGridEditColumn()
            : base()
        {

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gets the type of the control that is used to edit the cell's value.
        /// </summary>
        public override Type EditType
        {
            // The grid creates an editing control of this type when editing starts.
            // InitializeEditingControl casts to the same type, so the two must stay in step.
            get
            {
                // Return the type of the editing contol that 
                // aaSubstitutionGridEditColumn uses.
                return typeof(aaReferenceSubstitutionEditingControl);
            }
        }



        /// <summary>
        /// Called each time a row is scrolled into view or is 
        /// created when the row is already on the screen. Used to 
        /// set the intitial value of the editing control. 
        /// </summary>
        /// <param name="rowIndex">Row index value</param>
        /// <param name="initialFormattedValue">The initial formatted value of the row</param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void
            InitializeEditingControl(int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The base call applies the style and formatted value to the editing control first, so
            // the reference text box below is set last and keeps the raw cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue,
                dataGridViewCellStyle);
            aaReferenceSubstitutionEditingControl reference_control =
                DataGridView.EditingControl as
                aaReferenceSubstitutionEditingControl;

            // Value must be a string or null. Any other type throws on this cast.
            reference_control.ReferenceTextBox.Text = (string)Value;
        }
    }
}
