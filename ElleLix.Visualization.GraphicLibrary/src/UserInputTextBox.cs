/*
 * Shows a small topmost popup with one text box for editing a TimeSpan held by an
 * aaElapsedTimeUserInputLink. Initialize stores the link and element and fills the box with the
 * link's current value. Enter parses the text and passes it to the link's WriteData, closing the
 * popup when that returns OK. Escape closes it without writing. The Deactivate handler is attached
 * only after the first keystroke or click, and CloseForm detaches it, puts the element back to its
 * Up state and hides the form rather than disposing it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Popup text box used to enter an elapsed time value for a graphic element.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class UserInputTextBox : System.Windows.Forms.Form
    {
        #region Class Data

        /// <summary>
        /// Associated Elapsed Time User Input Link Object
        /// </summary>
        protected aaElapsedTimeUserInputLink m_link = null;

        /// <summary>
        /// Stays true while the error message box is up, so the Deactivate event raised when that
        /// box takes focus does not hide this form.
        /// </summary>
        protected bool m_bSuspendClose = false;
        /// <summary>
        /// Becomes true once the Deactivate handler is attached and goes false in CloseForm; Enter
        /// commits only while it is true.
        /// </summary>
        protected bool m_bActive = false;

        #endregion

        /// <summary>
        /// Reference to the parent graphic element
        /// </summary>
        protected aaGraphicElement m_graphicElement;

        #region Public member functions

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox m_textBox;

        public UserInputTextBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize the UserInput UI with the current value.
        /// </summary>
        public void Initialize(aaGraphicElement graphicElement, aaElapsedTimeUserInputLink link)
        {
            // A null link makes reading Value throw NullReferenceException, a SystemException; it
            // is logged here and the box keeps its previous text.
            try
            {
                // store key objects
                m_link = link;
                m_graphicElement = graphicElement;

                // get the value 
                TimeSpan TimeSpanValue = m_link.Value;

                // set the value in the text box
                m_textBox.Text = TimeSpanValue.ToString();
            }
            catch (SystemException ex)
            {
                Logger.LogError(String.Format("Initialize failed for following reason -{0}", ex.Message));
            }
        }
        #endregion

        #region Private methods

        private void m_textBox_OnKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Enter pressed before activation takes the final else branch instead, so that first
            // Enter only activates the popup and writes nothing.
            if (e.KeyCode == System.Windows.Forms.Keys.Enter && m_bActive == true)
            {
                try
                {
                    // TimeSpan.Parse accepts the same text ToString produced in Initialize;
                    // "00:05:30" gives 5 min 30 s. Bad text throws FormatException and an
                    // out-of-range value throws OverflowException, and both are caught below.
                    TimeSpan TimeSpanvalue = TimeSpan.Parse(m_textBox.Text);
                    // Writes with silentmode false; on any result other than OK the popup stays
                    // open for another try.
                    if (m_link.WriteData(TimeSpanvalue, false) == DialogResult.OK)
                    {
                        CloseForm();
                    }
                    m_textBox.Focus();
                }
                catch (SystemException ex)
                {
                    // Close is suspended around the modal message box, and DialogResult is reset
                    // to None, so the popup stays shown with the rejected text.
                    m_bSuspendClose = true;
                    MessageBox.Show(this, ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    Logger.LogInfo(String.Format(" Elapsed Time UserInput Animation -{0}", ex.Message));
                    this.DialogResult = DialogResult.None;
                    m_bSuspendClose = false;
                }
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                CloseForm();
            }
            else
            {
                // Reached for any other key, and for Enter before activation.
                if (m_bActive == false)
                {
                    AttachDeactivateEvent();
                }

                base.OnKeyDown(e);
            }
        }

        /// <summary>
        /// Public so the host can activate the popup directly; it also returns focus to the text
        /// box.
        /// </summary>
        public void AttachDeactivateEvent()
        {
            this.Deactivate += new EventHandler(OnDeactivate);
            m_textBox.Focus();
            m_bActive = true;
        }

        private void OnDeactivate(object sender, System.EventArgs e)
        {
            // Watch-out for re-entrancy - avoid double calls
            if (m_bSuspendClose == false)
            {
                CloseForm();
            }
        }

        /// <summary>
        /// Hiding instead of disposing lets the same instance be initialized and shown again.
        /// </summary>
        private void CloseForm()
        {
            // Return the graphic element to its up state
            if (m_graphicElement != null)
            {
                m_graphicElement.m_state = ElleLix.Visualization.GraphicLibraryPublic.aaState.Up;
            }
            
            // A new delegate removes the earlier one because delegates compare equal by target and
            // method.
            this.Deactivate -= new EventHandler(OnDeactivate);
            m_bActive = false;
            this.Visible = false;
        }

        /// <summary>
        /// Clicking into the box activates the popup just as typing does.
        /// </summary>
        private void m_textBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_bActive == false)
            {
                AttachDeactivateEvent();
            }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 108x20 box at (4,4) in a 114x26 client area, with no control box and no
        /// taskbar entry. StartPosition is Manual, so the caller sets Location.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_textBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            m_textBox.Location = new System.Drawing.Point(4, 4);
            m_textBox.Name = "m_textBox";
            m_textBox.Size = new System.Drawing.Size(108, 20);
            m_textBox.TabIndex = 0;
            m_textBox.MouseDown += new MouseEventHandler(this.m_textBox_MouseDown);
            m_textBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_textBox_OnKeyDown);  

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(114, 26);
            this.ControlBox = false;
            this.Controls.Add(m_textBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "UserInputTextBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

    }
    
}
