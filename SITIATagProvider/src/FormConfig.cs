/*
 * A dialog loads a SiemensConfig for the given path and source and shows its stored PLC address in
 * one text box. On OK, IsValidIp parses the entered address and rewrites the box in canonical
 * form. If that canonical text differs from the stored IP, the tag export file is reloaded from
 * the PLC. The config fields are then written and the dialog closes with OK. Cancel uses the
 * button's DialogResult and has no handler, so no field of _config is changed on that path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TagSourceLibrary.Config;
using System.Net;
using System.IO;

namespace SITIATagProvider
{
    /// <summary>
    /// Dialog that edits the PLC address. It refreshes the local tag export only when the address
    /// actually changes.
    /// </summary>
    public class FormConfig : Form
    {
        /// <summary>
        /// Created once in the constructor and changed only in ButtonOk_Click, after validation
        /// passes.
        /// </summary>
        SiemensConfig _config;

        // The System.ComponentModel.Container object that manages the components.
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtPLCIP;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOk;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        
        /// <summary>
        /// disableOk disables the OK button.
        /// </summary>
        public FormConfig(string configPath, string source, string language, bool disableOk)
        {
            try
            {
                // Must run first, because InitializeControls and the next line use controls that
                // are created here.
                InitializeComponent();

                //Constructor Fundamentals
                _config = new SiemensConfig(configPath, source);

                //Control Setup   
                InitializeControls();
                // With disableOk set, the address can still be viewed and edited but not
                // confirmed.
                ButtonOk.Enabled = !disableOk;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::FormConfig", ex);
            }
        }

        public void InitializeControls()
        {
            try
            {
                // Shows the stored address as it is. It is not parsed or validated until OK is
                // pressed.
                txtPLCIP.Text = _config.IP;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::InitializeControls", ex);
            }
        }

        private bool IsValidPort(string portNumber)
        {
            try
            {
                int port;
                // A value that is not a number fails the parse, and so does one above the Int32
                // range. For example, "8080" gives true, while "70000" and "-1" give false.
                bool isNumber = Int32.TryParse(portNumber, out port);
                //Port number should be between 0 to 65535
                if (isNumber && port >= 0 && port <= 65535)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidPort", ex);
            }
        }

        private bool IsValidIp(string ipAdress)
        {
            try
            {
                IPAddress address;
                bool result = IPAddress.TryParse(ipAdress, out address);

                if (result)
                {
                    txtPLCIP.Text = address.ToString();
                }

                return result;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidIp", ex);
            }
        }

        private void ButtonOk_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                //Making sure the IP address of the PLC has been entered
                bool valid = IsValidIp(txtPLCIP.Text);
                if (!valid)
                {
                    // The dialog stays open and nothing in _config is changed.
                    MessageBox.Show("Enter valid IP", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Plain concatenation with no separator, so ConfigPath must already end with a
                // path separator.
                string xsyFile = _config.ConfigPath + _config.SourceName + "_sitia.xml";
                // xsyFile stays the concatenated form used for the reload and the deletion. Only
                // this converted form is stored in the config.
                string xsyPath = TagSourceLibrary.Config.SourceConfig.GetAppRelativePath(xsyFile, _config.ConfigPath);

                // Contacting the PLC is skipped when the address is unchanged, so pressing OK
                // again needs no network access.
                if (txtPLCIP.Text != _config.IP)
                {
                    // The export call is synchronous and blocks the UI thread. The buttons are
                    // disabled to stop a second click or a cancel while it runs.
                    Cursor.Current = Cursors.WaitCursor;
                    ButtonOk.Enabled = false;
                    ButtonCancel.Enabled = false;
                    // The buttons are enabled again right after the call returns, whether the
                    // reload succeeded or not.
                    bool reloaded = TagsSource.ReloadTagsFromPLC(txtPLCIP.Text, xsyFile);
                    ButtonOk.Enabled = true;
                    ButtonCancel.Enabled = true;
                    Cursor.Current = Cursors.Default;

                    if (!reloaded)
                    {
                        DialogResult result = MessageBox.Show("Tag definitions could not be loaded from this IP address.\nDo you want to keep this IP address anyway?", "Communication error", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                        // Answering No returns before any config field is written, so the stored
                        // IP keeps its old value and the dialog stays open.
                        if (result == DialogResult.No)
                        {
                            return;
                        }
                        else
                        {
                            // The user kept an address that could not be read, so the existing
                            // export is deleted. This keeps tags from the previous address from
                            // being loaded under the new one.
                            File.Delete(xsyFile);
                       }
                    }
                }
                // These fields are set on every successful OK, including when the address is
                // unchanged and no reload happened.
                _config.DriverName      = "SITIA";
                _config.CommMethod      = SourceConfig.CommunicationMethod.Ethernet;
                _config.IP              = txtPLCIP.Text;
                // Cleared, because this provider reads its tags from the export file named in
                // XSYFile.
                _config.SourceFile      = "";
                // Stores the app-relative form of the path. XSYFullPath resolves it again against
                // the parent of ConfigPath.
                _config.XSYFile         = (xsyPath);
                // Must come after IP is set, because it copies the stored IP into DriverStation.
                _config.UpdateDriverStation();
      
                // Setting DialogResult tells the caller that OK was accepted. Close then ends the
                // modal dialog.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // Restores the controls before rethrowing, so a failure does not leave the dialog
                // locked.
                ButtonOk.Enabled = true;
                ButtonCancel.Enabled = true;
                Cursor.Current = Cursors.Default;
                // The original exception is kept as InnerException.
                throw new Exception("Exception in FormConfig::ButtonOk_Click", ex);
            }
        }
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The owned components are released only when disposing is true. The base Form always
            // gets the call.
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
        /// Only ButtonOk gets a Click handler here, and ButtonCancel closes the form through its
        /// DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPLCIP = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.txtPLCIP);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(5, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(391, 90);
            this.groupBox1.TabIndex = 37;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Tag Integration Configuration";
            // 
            // txtPLCIP
            // 
            this.txtPLCIP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtPLCIP.Location = new System.Drawing.Point(73, 26);
            this.txtPLCIP.Name = "txtPLCIP";
            this.txtPLCIP.Size = new System.Drawing.Size(305, 20);
            this.txtPLCIP.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "PLC IP:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(318, 100);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(78, 23);
            this.ButtonCancel.TabIndex = 42;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            // 
            // ButtonOk
            // 
            this.ButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOk.Location = new System.Drawing.Point(234, 100);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(78, 23);
            this.ButtonOk.TabIndex = 41;
            this.ButtonOk.Text = "OK";
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "XSY Files|*.XSY";
            // 
            // FormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 135);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfig";
            this.ShowIcon = false;
            this.Text = "Siemens Tag Integration";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

    }
}
