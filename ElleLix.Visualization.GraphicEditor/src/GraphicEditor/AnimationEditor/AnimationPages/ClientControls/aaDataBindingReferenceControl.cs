using System.Windows.Forms;

using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.ClientControls
{
    /// <summary>
    /// Custom DataGridView column hosting aaExpressionEdit
    /// </summary>
    public class aaDataBindingReferenceControl : ElleLix.Visualization.AnimationEditor.aaExpressionEdit, System.Windows.Forms.IDataGridViewEditingControl
    {
        private bool m_bValueChanged = false;
        private DataGridView m_gridOwner = null;
        private int m_nRowIndex = 0;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default Ctor
        /// </summary>
        public aaDataBindingReferenceControl()
        {
            InitializeComponent();
        }

        #region Method Overrides
        /// <summary>
        /// Method gets called to validate the expression in the edit control and update UI
        /// </summary>
        internal override void ValidateExpression()
        {
            // The error state is recorded before validation so the row is redrawn only when it
            // actually flips. Redrawing on every validation would repaint the grid on each change.
            bool fWasUnresolved = false;
            if (m_expression != null)
            {
                fWasUnresolved = m_expression.HasError;
            }

            // Call base functionality
            base.ValidateExpression();
            // Every validation marks the cell as changed, so the grid commits the expression when
            // editing ends.
            m_bValueChanged = true;

            // If the "ValueResolved" status of the expression has changed,
            // then invalidate the associated row, this will force redraw of 
            // the row in the datagrid hosting us
            if (m_expression != null && m_expression.HasError != fWasUnresolved && m_gridOwner != null)
            {
                m_gridOwner.InvalidateRow(m_nRowIndex);
            }
        }
        #endregion

        #region IDataGridViewEditingControl Members
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
        }

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return m_gridOwner;
            }
            set
            {
                m_gridOwner = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                // The formatted value is the expression text. The setter accepts only a string or
                // null; any other type throws InvalidCastException.
                return this.Expression;
            }
            set
            {
                this.Expression = (string)value;
            }
        }

        public int EditingControlRowIndex
        {
            get
            {
                return m_nRowIndex;
            }
            set
            {
                m_nRowIndex = value;
            }
        }

        public bool EditingControlValueChanged
        {
            get
            {
                return m_bValueChanged;
            }
            set
            {
                m_bValueChanged = true;
            }
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Returning true for every key keeps arrows, Home and End inside the text box, so the
            // grid does not move to another cell while editing.
            return true;
        }

        /// <summary>
        /// Gets the cursor used when the mouse pointer is over the EditingPanel. 
        /// </summary>
        /// <value></value>
        /// <returns>A <see cref="T:System.Windows.Forms.Cursor"></see> that represents the the mouse cursor used when the mouse pointer is over the EditingPanel.</returns>
        public Cursor EditingPanelCursor
        {
            get
            {
                return this.Cursor;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // selectAll is ignored; the control is only given focus.
            this.Focus();
        }

        /// <summary>
        /// Gets a value indicating whether the cell contents need to be 
        /// repositioned whenever the value changes. 
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Dispose implementation
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // m_expressionTextBox
            // 
            this.m_expressionTextBox.Multiline = false;
            
            // 
            // m_browserButton
            // 
            this.m_browserButton.Anchor = (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom ) 
                                                                              | System.Windows.Forms.AnchorStyles.Right );
            // 
            // aaDataBindingReferenceControl
            // 
            this.Name = "aaDataBindingReferenceControl";            
            this.ResumeLayout( false );
            this.PerformLayout();

        }
        #endregion        
    }
}
