/*
 * Modal login dialog that collects a password and, when asked, a second verifying user name and
 * password. The constructor builds the controls, applies a fixed Tahoma font and theme colors,
 * relabels every label and button from the container's strings, and shows or hides the verified
 * rows. A caller sets UserName before showing it and reads Password, VerifiedUserName and
 * VerifiedPassword after it closes with OK. The background is a horizontal gradient between two
 * theme colors, re-read when system colors change or one particular window message arrives.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Forms;
    using System.Drawing;
    using System.ComponentModel;
    using System.Drawing.Design;
    using ElleLix.CommonUI.ThemeColor;
    using System.Drawing.Drawing2D;

    [ExcludeFromCodeCoverage]
    public class LoginInfoDlg : System.Windows.Forms.Form
    {
        /// <summary>
        /// Left gradient color; UpdateThemeColors fills it and OnPaintBackground reads it on every
        /// background paint, as with the right color below.
        /// </summary>
        private Color m_dialogBackColor1 = new Color();

        private Color m_dialogBackColor2 = new Color();

        /// <summary>
        /// Font created and owned by this dialog; Dispose detaches it from the form and then
        /// disposes it.
        /// </summary>
        private Font m_uiFont;

        #region Windows Designer

        #region Members

        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtVerifiedPassword;
        private System.Windows.Forms.TextBox txtVerifiedUserName;
        private System.Windows.Forms.Label lblVerifiedPassword;
        private System.Windows.Forms.Label lblVerifiedUserName;
        private CustomBorderPanel panel1;
        private System.ComponentModel.Container components;

        #endregion Members

        #region Designer Code

        /// <summary>
        /// The label and button texts set here are placeholders that the constructor replaces with
        /// the container's strings.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtVerifiedPassword = new System.Windows.Forms.TextBox();
            this.txtVerifiedUserName = new System.Windows.Forms.TextBox();
            this.lblVerifiedPassword = new System.Windows.Forms.Label();
            this.lblVerifiedUserName = new System.Windows.Forms.Label();
            this.panel1 = new CustomBorderPanel();

            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(9, 9);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(110, 23);
            this.lblUserName.TabIndex = 9;
            this.lblUserName.Text = "User name:";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(9, 38);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(110, 23);
            this.lblPassword.TabIndex = 1;
            this.lblPassword.Text = "&Password:";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnOK.Location = new System.Drawing.Point(189, 145);
            this.btnOK.Name = "btnOK";
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnCancel.Location = new System.Drawing.Point(270, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(134, 12);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(192, 20);
            this.txtUserName.TabIndex = 3;
            this.txtUserName.Text = "";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(134, 41);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(192, 20);
            this.txtPassword.TabIndex = 0;
            this.txtPassword.Text = "";
            // 
            // txtVerifiedPassword
            // 
            this.txtVerifiedPassword.Location = new System.Drawing.Point(134, 98);
            this.txtVerifiedPassword.Name = "txtVerifiedPassword";
            this.txtVerifiedPassword.PasswordChar = '*';
            this.txtVerifiedPassword.Size = new System.Drawing.Size(192, 20);
            this.txtVerifiedPassword.TabIndex = 2;
            this.txtVerifiedPassword.Text = "";
            // 
            // txtVerifiedUserName
            // 
            this.txtVerifiedUserName.Location = new System.Drawing.Point(134, 70);
            this.txtVerifiedUserName.Name = "txtVerifiedUserName";
            this.txtVerifiedUserName.Size = new System.Drawing.Size(192, 20);
            this.txtVerifiedUserName.TabIndex = 1;
            this.txtVerifiedUserName.Text = "";
            // 
            // lblVerifiedPassword
            // 
            this.lblVerifiedPassword.Location = new System.Drawing.Point(9, 95);
            this.lblVerifiedPassword.Name = "lblVerifiedPassword";
            this.lblVerifiedPassword.Size = new System.Drawing.Size(110, 23);
            this.lblVerifiedPassword.TabIndex = 5;
            this.lblVerifiedPassword.Text = "V&erified password:";
            this.lblVerifiedPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblVerifiedUserName
            // 
            this.lblVerifiedUserName.Location = new System.Drawing.Point(9, 67);
            this.lblVerifiedUserName.Name = "lblVerifiedUserName";
            this.lblVerifiedUserName.Size = new System.Drawing.Size(110, 23);
            this.lblVerifiedUserName.TabIndex = 3;
            this.lblVerifiedUserName.Text = "&Verified user name:";
            this.lblVerifiedUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblVerifiedPassword);
            this.panel1.Controls.Add(this.txtVerifiedUserName);
            this.panel1.Controls.Add(this.txtVerifiedPassword);
            this.panel1.Controls.Add(this.txtPassword);
            this.panel1.Controls.Add(this.txtUserName);
            this.panel1.Controls.Add(this.lblPassword);
            this.panel1.Controls.Add(this.lblUserName);
            this.panel1.Controls.Add(this.lblVerifiedUserName);
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(337, 129);
            this.panel1.TabIndex = 0;

            // 
            // LoginInfoDlg
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(354, 176);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginInfoDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Login";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Designer Code

        #endregion Windows Designer


        /// <summary>
        /// InitializeComponent must run first, since every later step styles, relabels or hides
        /// controls it creates.
        /// </summary>
        public LoginInfoDlg(bool bVerifiedLogin, aaGraphicContainer graphicContainer)
        {
            //
            // Required for Windows Form Designer support
            //

            InitializeComponent();
           
            m_uiFont = new System.Drawing.Font("Tahoma", 8.0f);
            this.Font = m_uiFont;
  
            panel1.PanelBorderStyle = eBorderStyle.FixedSingle;
            // Runs here so the colors exist before the first paint; later refreshes come from
            // system color changes.
            this.UpdateThemeColors();
            
            // we want the focus to go to the password TextBox.
            this.txtUserName.Enabled = false;
            // The user name box is disabled, so it shows the name given through UserName without
            // letting it be edited, and focus goes to the password box.
            this.txtPassword.Focus();

            
            // get the strings from the server graphic properties
            this.lblUserName.Text = (graphicContainer.LoginDialogUserNameString + ":");
            // Each label gets a colon appended; e.g. a container string "Password" becomes
            // "Password:".
            this.lblPassword.Text = (graphicContainer.LoginDialogPasswordString + ":");
            this.lblVerifiedUserName.Text = (graphicContainer.LoginDialogVerifiedUserNameString + ":");
            this.lblVerifiedPassword.Text = (graphicContainer.LoginDialogVerifiedPasswordString + ":");
            // The leading ampersand makes the first character of the button text its Alt-key
            // mnemonic.
            this.btnCancel.Text = "&" + graphicContainer.DialogCancelButtonString;
            this.btnOK.Text = "&" + graphicContainer.DialogOKButtonString;

            // Without verified login the verified rows stay in the layout but hidden, and their
            // properties return the empty text the designer gave the boxes.
            if (bVerifiedLogin == true)
            {
                this.lblVerifiedUserName.Visible = true;
                this.lblVerifiedPassword.Visible = true;
                this.txtVerifiedUserName.Visible = true;
                this.txtVerifiedPassword.Visible = true;
            }
            else
            {
                this.lblVerifiedUserName.Visible = false;
                this.lblVerifiedPassword.Visible = false;
                this.txtVerifiedUserName.Visible = false;
                this.txtVerifiedPassword.Visible = false;
            }
        }

        #region Overriden Methods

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

            // ResetFont runs first so the form no longer points at m_uiFont when it is disposed;
            // setting it to null stops a second Dispose from disposing it again.
            this.ResetFont();
            if (m_uiFont != null)
            {
                m_uiFont.Dispose();
                m_uiFont = null;
            }  
        }

        #endregion Overriden Methods

        #region UI Actions

        /// <summary>
        /// On a modal dialog, setting DialogResult closes it with OK; Cancel needs no handler
        /// because its button carries DialogResult.Cancel and is the CancelButton.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        #endregion UI Actions

        #region Properties

        /// <summary>
        /// Gets the Password
        /// </summary>
        internal string Password
        {
            // The box masks input with '*', but this returns the plain text typed.
            get{return this.txtPassword.Text;}
        }
        internal string VerifiedUserName
        {
            get { return this.txtVerifiedUserName.Text; }
        }
        internal string VerifiedPassword
        {
            get { return this.txtVerifiedPassword.Text; }
        }

        /// <summary>
        /// Sets the User Name
        /// </summary>
        internal string UserName
        {
            // Write-only; fills the disabled user name box, which the dialog never reads back.
            set { this.txtUserName.Text = value; }
        }

        #endregion Properties


        #region Theme colors Methods

        /// <summary>
        /// Prepare colors
        /// </summary>
        private void UpdateThemeColors()
        {
            // The panel gets its own border and back colors, so its area shows a flat color over
            // the gradient.
            m_dialogBackColor1 = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.DialogBackColor1);
            m_dialogBackColor2 = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.DialogBackColor2);

            this.panel1.BorderColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ControlBorderColor);
            this.panel1.BackColor = aaThemeColor.GetColor(ElleLix.CommonUI.ThemeColor.EUserInterfacePart.ControlBackColor);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // Gradient runs from the first color at the left to the second at the right; the brush
            // is disposed after each fill.
            using (System.Drawing.Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
                this.ClientRectangle,
                m_dialogBackColor1,
                m_dialogBackColor2,
                System.Drawing.Drawing2D.LinearGradientMode.Horizontal))
            {
                pevent.Graphics.FillRectangle(brush, 0, 0, this.Width, this.Height);
            }

        }

        /// <summary>
        /// For this one message number the theme provider, if any, is told first and the colors are
        /// re-read; every message still reaches the base handler.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x031A)
            {
                // update theme colors when the UI provider reports a change in system color
                if (aaThemeColor.ThemeColorProvider != null)
                {
                    aaThemeColor.ThemeColorProvider.OnThemeChanged();
                }

                this.UpdateThemeColors();
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Same refresh as the message path: provider notified if present, colors re-read, then the
        /// base event is raised.
        /// </summary>
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            // update theme colors when the system colors have changed
            if (aaThemeColor.ThemeColorProvider != null)
            {
                aaThemeColor.ThemeColorProvider.OnThemeChanged();
            }

            this.UpdateThemeColors();

            base.OnSystemColorsChanged(e);
        }
        #endregion  Theme colors Methods

    }

}
