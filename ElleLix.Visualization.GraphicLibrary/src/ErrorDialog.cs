namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Provides the functionality to display an error dialog with the provided error message.
    /// </summary>
    public class ErrorDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// The key code for escape key.
        /// </summary>
        internal const int EscapeKeyCode = 27;

        /// <summary>
        /// The key code for enter key.
        /// </summary>
        internal const int EnterKeyCode = 13;

        /// <summary>
        /// A collection of the user interface controls of the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The label that shows the error message.
        /// </summary>
        private System.Windows.Forms.Label lblErrorMsg;

        /// <summary>
        /// The label that shows the error icon.
        /// </summary>
        private System.Windows.Forms.Label lblIcon;

        /// <summary>
        /// The button that closes the dialog.
        /// </summary>
        private System.Windows.Forms.Button btnOk;

        /// <summary>
        /// Initializes a new instance of the ErrorDialog class.
        /// </summary>
        public ErrorDialog()
        {
            // The parameterless form keeps the placeholder text "Error Message" from
            // InitializeComponent until lblErrorMsg.Text is set.
            this.InitializeComponent();
        }

        /// <summary>
        /// Initializes a new instance of the ErrorDialog class with the provided message.
        /// </summary>
        /// <param name="errMessage">The error message.</param>
        public ErrorDialog(string errMessage)
        {
            this.InitializeComponent();
            // The label has a fixed 426 by 49 size and no AutoSize, so a long message wraps inside
            // it and anything below that height is not shown.
            this.lblErrorMsg.Text = errMessage;
        }

        /// <summary>
        /// Handles the Click event for btnOk.
        /// Closes the dialog.
        /// </summary>
        /// <param name="sender">A standard event param.</param>
        /// <param name="e">A standard event param.</param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // btnOk also has DialogResult OK, so a modal ShowDialog returns OK when the button
            // closes the form.
            this.Close();
        }

        /// <summary>
        /// Handles the KeyPress event for the ErrorDialog.
        /// </summary>
        /// <param name="sender">A standard event param.</param>
        /// <param name="e">A standard event param.</param>
        private void ErrorDialog_KeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // KeyChar is a char compared with the int constants, so 27 and 13 match the characters
            // Escape and Enter produce. KeyPreview is true, so this runs even while the OK button
            // has focus.
            if ((e.KeyChar == EscapeKeyCode) ||
               (e.KeyChar == EnterKeyCode))
            {
                this.Close();
            }
        }

        /// <summary>
        /// Dispose the unmanaged resources.
        /// </summary>
        /// <param name="disposing">true if called from an explicit dispose. If disposing is false, only unmanaged resources 
        /// can be disposed by this function.</param>
        protected override void Dispose(bool disposing)
        {
            // Other managed objects are released only on an explicit Dispose, never on the
            // finalizer path.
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
        /// Initializes the form and controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblErrorMsg = new System.Windows.Forms.Label();
            this.lblIcon = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblErrorMsg
            // 
            this.lblErrorMsg.Location = new System.Drawing.Point(81, 14);
            this.lblErrorMsg.Name = "lblErrorMsg";
            this.lblErrorMsg.Size = new System.Drawing.Size(426, 49);
            this.lblErrorMsg.TabIndex = 0;
            this.lblErrorMsg.Text = "Error Message";
            // 
            // lblIcon
            // 
            this.lblIcon.Image = global::ElleLix.Visualization.GraphicLibrary.Properties.Resources.Error;
            this.lblIcon.Location = new System.Drawing.Point(3, 2);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(69, 68);
            this.lblIcon.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(222, 73);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ErrorDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(519, 104);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblIcon);
            this.Controls.Add(this.lblErrorMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ErrorDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Error";
            this.TopMost = true;
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ErrorDialog_KeyPressed);
            this.ResumeLayout(false);

        }
    }
}
