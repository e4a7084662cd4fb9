using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// a TEXT box with an ADVANCED button for drilling down to the Galaxy browser and now
    /// the ENABLED tooltip for presenting all expression errors.
    ///
    /// this one is used in the DataGrid Components: derived from aaExpressionEdit
    /// </summary>
    public class aaDataGridExpressionEdit : aaExpressionEdit
    {
        /// <summary>
        /// Null with the parameterless constructor. UpdateErrorStatus then runs only the base
        /// check.
        /// </summary>
        private aaTruthTableControl m_truthTableControl;

        /// <summary>
        /// Show String Expressions Switch Button
        /// </summary>
        protected bool m_showStringExpressionSwitchButton = false;
        private System.ComponentModel.IContainer components;
        private aaNoKeyUpStaticTextButton m_staticbuttonValue1;

        public aaDataGridExpressionEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates an instance of the aaDataGridExpressionEdit class
        /// </summary>
        /// <param name="p_truthTableControl">truth table control, which contains this control</param>
        public aaDataGridExpressionEdit(aaTruthTableControl p_truthTableControl)
        {
            this.InitializeComponent();

            this.UpdateControls();

            // Key-up is ignored and the text box handles Escape itself, so the control behaves as
            // a grid cell editor.
            this.IgnoreKeyUp = true;
            m_expressionTextBox.ProcessEscKey = true;

            m_truthTableControl = p_truthTableControl;
            // Selecting all text on focus lets typing replace the whole expression.
            m_expressionTextBox.GotFocus += new EventHandler(m_expressionTextBox_GotFocus);
        }

        /// <summary>
        /// Gets the string expression switch button 
        /// </summary>
        public aaStaticTextButton StringExpressionSwitchButton
        {
            get
            {
                return m_staticbuttonValue1;
            }
        }

        /// <summary>
        /// Updates the Expression textbox and its start location
        /// </summary>
        protected void UpdateControls()
        {
            // With the switch button, the text box starts at x 30 and is 53 pixels narrower than
            // the control. Without it, the text box starts at x 1 and is 27 narrower. For example,
            // a 300-pixel control gives widths of 247 and 273.
            m_staticbuttonValue1.Visible = m_showStringExpressionSwitchButton;

            // Kept in front so the text box cannot cover it after it moves.
            m_staticbuttonValue1.BringToFront();

            // adjust the textboxe's start location
            if (m_showStringExpressionSwitchButton)
            {
                m_expressionTextBox.Location = new Point(30, m_expressionTextBox.Top);
                m_expressionTextBox.Size = new Size(this.Width - 53, m_expressionTextBox.Height);
            }
            else
            {
                m_expressionTextBox.Location = new Point(1, m_expressionTextBox.Top);
                m_expressionTextBox.Size = new Size(this.Width - 27, m_expressionTextBox.Height);
            }
        }

        public override void Initialize(IAnimationEditor site, aaAnimation animation)
        {
            // Passes the string expression switch button on to the base Initialize.
            this.Initialize(site, animation, m_staticbuttonValue1);
        }

        /// <summary>
        /// Gets and Sets the flag indicating whether the string expression switch button is visible
        /// </summary>
        public bool ShowStringExpressionSwitchButton
        {
            get
            {
                return m_showStringExpressionSwitchButton;
            }

            set
            {
                m_showStringExpressionSwitchButton = value;
                // The layout is recomputed on every set, not only when the value changes.
                this.UpdateControls();
            }
        }

        /// <summary>
        /// Selects the whole expression when the text box gets the focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_expressionTextBox_GotFocus(object sender, EventArgs e)
        {
            m_expressionTextBox.SelectAll();
        }

        /// <summary>
        /// Validates the expression on eval . updates the error status.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            base.UpdateErrorStatus();

            // Fix for IO Fingerprint: 593
            if (null != m_truthTableControl)
            {
                // Note, we don't want to check whether the dirty flag has been set or not. 
                // We want to explicitly save this data. Hence we are setting this flag to false.
                m_truthTableControl.SetNoCurrentCellBeforeSave = false;
                m_truthTableControl.SaveData();
                // Restored right after the save, so only this save skips the usual check.
                m_truthTableControl.SetNoCurrentCellBeforeSave = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_staticbuttonValue1 = new aaNoKeyUpStaticTextButton();
            this.SuspendLayout();
            // 
            // m_expressionTextBox
            // 
            this.m_expressionTextBox.Location = new System.Drawing.Point(30, 1);
            this.m_expressionTextBox.Size = new System.Drawing.Size(247, 22);
            // 
            // m_staticbuttonValue1
            // 
            this.m_staticbuttonValue1.Location = new System.Drawing.Point(4, 2);
            this.m_staticbuttonValue1.Margin = new System.Windows.Forms.Padding(0, 2, 0, 3);
            this.m_staticbuttonValue1.Name = "m_staticbuttonValue1";
            this.m_staticbuttonValue1.Size = new System.Drawing.Size(22, 22);
            this.m_staticbuttonValue1.TabIndex = 0;
            // 
            // aaDataGridExpressionEdit
            // 
            this.Controls.Add(this.m_staticbuttonValue1);
            this.Name = "aaDataGridExpressionEdit";
            this.Controls.SetChildIndex(this.m_browserButton, 0);
            this.Controls.SetChildIndex(this.m_expressionTextBox, 0);
            this.Controls.SetChildIndex(this.m_staticbuttonValue1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }

    /// <summary>
    /// Subclass of TextBox. It will fire an Event when user exits from Textbox by pressing
    /// Escape or Return key. In case of Escape, it will fire event with Accept parameter as False
    /// whereas in case of Return, it will fire event with Accept parameter as True
    /// </summary>
    public class aaDataGridIntegerValueTextBox : aaIntegerValueTextBox
    {
        /// <summary>
        /// Type of event - to show when done editing is pressed - called from derived classes
        /// </summary>
        public event TextBoxDoneEditingEventHandler DoneEditingEvent;

        #region Constructors

        /// <summary>
        /// Default Constructor. Sets Default Values
        /// </summary>
        public aaDataGridIntegerValueTextBox()
        {
        }

        #endregion

        #region Destructor and Dispose

        /// <summary>
        /// Take care of GDI+ objects.
        /// </summary>
        public new void Dispose()
        {
            base.Dispose();
            // After this call the finalizer does not run, so the dispose error is logged only for
            // instances that were never disposed.
            GC.SuppressFinalize(this); // we're already disposed...don't need to run the finalizer later
        }

        /// <summary>
        /// Logs that the object was not disposed.
        /// </summary>
        ~aaDataGridIntegerValueTextBox()
        {
            // The finalizer only logs. It releases nothing.
            aaVisLogger.LogDisposeError(this.GetType());
        }
        #endregion

        /// <summary>
        /// HasError property
        /// </summary>
        public override bool HasError
        {
            get
            {
                return m_hasError;
            }
        }

        /// <summary>
        /// Resets the error state when a key is pressed on this control
        /// </summary>
        internal void ResetErrorState()
        {
            // Clears the flag that HasError reports.
            m_hasError = false;
        }

        /// <summary>
        /// Overridden PreprocessMessage 
        /// </summary>
        /// <param name="msg">msg to preprocess</param>
        /// <returns>handled or not</returns>
        public override bool PreProcessMessage(ref Message msg)
        {
            const int WM_KEYDOWN = 0x100;

            IntPtr wParam = msg.WParam;

            if (msg.Msg == WM_KEYDOWN)
            {
                Keys lKeyData = (Keys)((int)wParam & 0xFFFF);

                // Escape and Return are always consumed, even with no handler attached, so neither
                // key reaches the base text box. Escape reports false to discard the edit, and
                // Return reports true to accept it.
                if (lKeyData == Keys.Escape || lKeyData == Keys.Return)
                {
                    if (null != DoneEditingEvent)
                    {
                        if (lKeyData == Keys.Escape)
                        {
                            DoneEditingEvent(this, new aaTextBoxEditEventArgs(false));
                        }
                        else
                        {
                            DoneEditingEvent(this, new aaTextBoxEditEventArgs(true));
                        }
                    }

                    return true;
                }
            }

            return base.PreProcessMessage(ref msg);

        }
    }

    /// <summary>
    /// EventArgs for Text Box indicating if edit has been canceled or committed
    /// </summary>
    public class aaTextBoxEditEventArgs : EventArgs
    {
        bool m_acceptChanges;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="acceptChanges">ChangedState</param>
        public aaTextBoxEditEventArgs(bool acceptChanges)
        {
            // The value is fixed at construction. AcceptChanges has no setter.
            this.m_acceptChanges = acceptChanges;
        }

        /// <summary>
        /// Gets flag indicating if changes as committed
        /// </summary>
        public bool AcceptChanges
        {
            get { return m_acceptChanges; }
        }
    }
}
