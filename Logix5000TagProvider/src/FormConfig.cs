/*
 * A modal dialog that edits one Logix5000Config, built from the config path and source given to
 * the constructor. The constructor copies the stored values into the controls. Choosing Driver or
 * Opc in the connection-type box shows only that mode's fields and resizes the form. The browse
 * button fills the L5K file path. OK validates the visible mode's fields, writes them into the
 * config object, then closes with DialogResult.OK. Cancel sets DialogResult.Cancel and disposes
 * the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using TagSourceLibrary.Config;

using SourceConfig = TagSourceLibrary.Config.SourceConfig;

namespace Logix5000TagProvider
{
	public class FormConfig : Form
	{
		/// <summary>
		/// Shared by every handler: OkClick writes the edited values into it, and the browse
		/// handler uses its ConfigPath as the base for the chosen file's path.
		/// </summary>
		private readonly Logix5000Config _config;
	    private IContainer components;
		private ComboBox OpcServerComboBox;
		private OpenFileDialog openFileDialog1;
		private Label PLCAddressLabel;
		private Label OpcServerLabel;
		private Label RemoteServerLabel;
		private Label UpdateRateLabel;
		private TextBox RemoteServerTextBox;
		private TextBox UpdateRateTextBox;
        private Label ConnectionTypeLabel;
        private TextBox PLCAddressTextBox;
        private ComboBox ConnectionTypeComboBox;
        private GroupBox TagIntegrationConfigurationGroupBox;
        private Button ButtonCancel;
        private Button ButtonOk;
        private Button ButtonBrowseFile;
        /// <summary>
        /// Read-only in the designer, so only the constructor and the browse handler ever fill it.
        /// </summary>
        private TextBox L5KFilePathTextBox;
        private Label label11;
        private Label CPUSlotLabel;
        private TextBox CPUSlotTextBox;

		/// <summary>
		/// Loads the saved settings into the fields. The config must be built before
		/// InitializeComponent so the fields can be filled from it.
		/// </summary>
		public FormConfig(string configPath, string source, string language, bool disableOk) 
		{
			_config = new Logix5000Config(configPath, source);
			
			InitializeComponent();
			ButtonOk.Enabled = !disableOk;

            // All connection fields start hidden; only the SelectedIndexChanged handler shows the
            // set that matches the chosen type.
            if (ConnectionTypeComboBox != null)
                ConnectionTypeComboBox.Text = _config.CommMethod.ToString();
			L5KFilePathTextBox.Text = _config.SourceFile;
			OpcServerComboBox.Text = _config.OPCServer;
			RemoteServerTextBox.Text = _config.OPCServerIP;
			UpdateRateTextBox.Text = _config.OPCServerUpdateRate.ToString();
            var driverStation = _config.DriverStation;
            string[] stationParts = driverStation.Split(':');
			PLCAddressTextBox.Text = stationParts[0];
            if (stationParts.Length > 1)
                CPUSlotTextBox.Text = stationParts[1];
            else
                CPUSlotTextBox.Text = "0";
		}

		/// <summary>
		/// Saves only after validation passes. A failed check returns early, so DialogResult stays
		/// unset and the dialog remains open.
		/// </summary>
		private void OkClick(object sender, EventArgs e)
		{
			if(_config!=null)
			{
				_config.SourceFile = L5KFilePathTextBox.Text;
                // Index 1 is "Opc". Any other index, including no selection, is saved as the
                // driver connection.
                if (ConnectionTypeComboBox.SelectedIndex == 1)
                {
                    int updateRate;
                    // Only text that int.TryParse accepts after trimming passes, and that parsed
                    // value is what gets stored.
                    if (!int.TryParse(UpdateRateTextBox.Text.Trim(), out updateRate))
                    {
                        MessageBox.Show("Invalid update rate", "RSLogix 5000 Family",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        UpdateRateTextBox.Focus();
                        UpdateRateTextBox.SelectionStart = 0;
                        UpdateRateTextBox.SelectionLength = UpdateRateTextBox.Text.Length;
                        return;
                    }
                    _config.CommMethod = SourceConfig.CommunicationMethod.OPC;
                    _config.OPCServer = OpcServerComboBox.Text;
                    _config.OPCServerIP = RemoteServerTextBox.Text;
                    _config.OPCServerUpdateRate = updateRate;
                }
                else
                {
                    _config.CommMethod = SourceConfig.CommunicationMethod.DRIVER;
                    // Every driver connection gets this same fixed driver name, whatever the user
                    // entered.
                    _config.DriverName = "ABCIP";
					var plcAddress = PLCAddressTextBox.Text.Trim();
				    IPAddress ip;
                    if (!IPAddress.TryParse(PLCAddressTextBox.Text.Trim(),out ip))
                    {
                        var valid = true;
						foreach (var ipBlock in plcAddress.Split('.'))
                        {
                            var ipBlockValue = -1;
                            if (int.TryParse(ipBlock, out ipBlockValue))
                                continue;
                            valid = false;
                            break;
                        }

                        if ((valid || Uri.CheckHostName(plcAddress) == UriHostNameType.Unknown) && (!IsValidTagName(plcAddress)))
                        {
                            MessageBox.Show("Invalid PLC IP address or hostname", "RSLogix 5000 Family",
                                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                            PLCAddressTextBox.Focus();
                            PLCAddressTextBox.SelectionStart = 0;
                            PLCAddressTextBox.SelectionLength = PLCAddressTextBox.Text.Length;
                            return;
                        }
					}
					else
                        plcAddress = ip.ToString();
                    uint cpuSlot = 0;
				    var cpuSlotText = CPUSlotTextBox.Text.Trim();
                    // An empty slot is allowed and keeps cpuSlot at 0, so it is saved as
                    // "address:0".
                    if (!string.IsNullOrEmpty(CPUSlotTextBox.Text.Trim()) && !uint.TryParse(CPUSlotTextBox.Text.Trim(), out cpuSlot) && (!IsValidTagName(cpuSlotText)))
                    {
                        MessageBox.Show("Invalid CPU slot number", "RSLogix 5000 Family",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        CPUSlotTextBox.Focus();
                        CPUSlotTextBox.SelectionStart = 0;
                        CPUSlotTextBox.SelectionLength = CPUSlotTextBox.Text.Length;
                        return;
                    }
			        if (IsValidTagName(cpuSlotText))
                        _config.DriverStation = plcAddress + ":" + cpuSlotText;
                    else
                        _config.DriverStation = plcAddress + ":" + cpuSlot;
                }
			}
		    
			// Set only here because ButtonOk carries no DialogResult of its own.
			DialogResult = DialogResult.OK;
			Close();
		}

	    private void ConnectionTypeComboBoxSelectedIndexChanged(object sender, EventArgs e)
	    {
	        // The driver fields move up to the first free rows, 28 pixels apart. The form height
	        // differs per mode.
	        if(ConnectionTypeComboBox.SelectedIndex==0)
	        {
                PLCAddressLabel.Location = new Point(6, 57);
                PLCAddressTextBox.Location = new Point(107, 54);
                PLCAddressLabel.Visible = true;
                PLCAddressTextBox.Visible = true;
                CPUSlotLabel.Location = new Point(6, 57 + 28);
                CPUSlotTextBox.Location = new Point(107, 54 + 28);
                CPUSlotLabel.Visible = true;
                CPUSlotTextBox.Visible = true;
	            OpcServerComboBox.Visible = false;
	            RemoteServerTextBox.Visible = false;
                UpdateRateTextBox.Visible = false;
                OpcServerLabel.Visible = false;
                RemoteServerLabel.Visible = false;
                UpdateRateLabel.Visible = false;
                Size = new Size(394, 265);
            }
            else
            {
                // The OPC controls are never moved. They keep their designer rows at 54, 82 and
                // 108, which the driver fields take over only while these are hidden.
                OpcServerComboBox.Visible = true;
                RemoteServerTextBox.Visible = true;
                UpdateRateTextBox.Visible = true;
                OpcServerLabel.Visible = true;
                RemoteServerLabel.Visible = true;
                UpdateRateLabel.Visible = true;
                PLCAddressLabel.Visible = false;
                PLCAddressTextBox.Visible = false;
                CPUSlotLabel.Visible = false;
                CPUSlotTextBox.Visible = false;
                Size = new Size(394, 289);
        }
        }

	    private void L5KFileButtonClick1(object sender, EventArgs e)
		{
			// Cancelling the file dialog leaves the current path untouched.
			if (openFileDialog1.ShowDialog() != DialogResult.OK)
				return;
            // The stored path is whatever GetAppRelativePath derives from the chosen file and the
            // config's own path.
            L5KFilePathTextBox.Text = SourceConfig.GetAppRelativePath(openFileDialog1.FileName, _config.ConfigPath);
		}
    
		/// <summary>
		/// Also reached by Escape, because ButtonCancel is the form's CancelButton. No config
		/// values are written on this path.
		/// </summary>
		private void CancelClick(object sender, EventArgs e)
		{
            DialogResult = DialogResult.Cancel;
			Dispose();
		}
        
		/// <summary>
		/// True for a brace-wrapped token without spaces, e.g. "{PLC_IP}" or "{}". "{" alone and
		/// "{a b}" are false.
		/// </summary>
		private bool IsValidTagName(string tag)
		{
			if (!string.IsNullOrEmpty(tag) && tag[0] == '{' && tag[tag.Length-1]=='}' && !tag.Contains(" "))
				return true;
			return false;
		}

        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
    
        /// <summary>
        /// The group box is anchored on all four sides, so the form size set by the connection-type
        /// handler stretches it. The same size change moves the bottom-anchored buttons, file path
        /// and its label.
        /// </summary>
        private void InitializeComponent()
        {
			this.OpcServerComboBox = new System.Windows.Forms.ComboBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.PLCAddressLabel = new System.Windows.Forms.Label();
			this.OpcServerLabel = new System.Windows.Forms.Label();
			this.RemoteServerLabel = new System.Windows.Forms.Label();
			this.UpdateRateLabel = new System.Windows.Forms.Label();
			this.RemoteServerTextBox = new System.Windows.Forms.TextBox();
			this.UpdateRateTextBox = new System.Windows.Forms.TextBox();
            this.ConnectionTypeLabel = new System.Windows.Forms.Label();
            this.PLCAddressTextBox = new System.Windows.Forms.TextBox();
            this.ConnectionTypeComboBox = new System.Windows.Forms.ComboBox();
            this.TagIntegrationConfigurationGroupBox = new System.Windows.Forms.GroupBox();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonBrowseFile = new System.Windows.Forms.Button();
            this.L5KFilePathTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.CPUSlotTextBox = new System.Windows.Forms.TextBox();
            this.CPUSlotLabel = new System.Windows.Forms.Label();
            this.TagIntegrationConfigurationGroupBox.SuspendLayout();
            this.SuspendLayout();
			// 
			// OpcServerComboBox
			// 
			this.OpcServerComboBox.DisplayMember = "1";
			this.OpcServerComboBox.FormattingEnabled = true;
			this.OpcServerComboBox.Items.AddRange(new object[] {
            "SoftwareToolbox.TopServer",
            "RSLinx.Opc"});
			this.OpcServerComboBox.Location = new System.Drawing.Point(107, 54);
			this.OpcServerComboBox.Name = "OpcServerComboBox";
			this.OpcServerComboBox.Size = new System.Drawing.Size(130, 21);
			this.OpcServerComboBox.TabIndex = 1;
			this.OpcServerComboBox.Visible = false;
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "L5K Files|*.L5K";
			// 
			// PLCAddressLabel
			// 
			this.PLCAddressLabel.AutoSize = true;
			this.PLCAddressLabel.Location = new System.Drawing.Point(8, 137);
            this.PLCAddressLabel.Name = "PLCAddressLabel";
            this.PLCAddressLabel.Size = new System.Drawing.Size(84, 13);
			this.PLCAddressLabel.TabIndex = 1;
			this.PLCAddressLabel.Text = "PLC IP Address:";
            this.PLCAddressLabel.Visible = false;
			// 
			// OpcServerLabel
			// 
			this.OpcServerLabel.AutoSize = true;
			this.OpcServerLabel.Location = new System.Drawing.Point(6, 57);
			this.OpcServerLabel.Name = "OpcServerLabel";
			this.OpcServerLabel.Size = new System.Drawing.Size(64, 13);
			this.OpcServerLabel.TabIndex = 11;
			this.OpcServerLabel.Text = "Opc Server:";
			this.OpcServerLabel.Visible = false;
			// 
			// RemoteServerLabel
			// 
			this.RemoteServerLabel.AutoSize = true;
			this.RemoteServerLabel.Location = new System.Drawing.Point(6, 111);
			this.RemoteServerLabel.Name = "RemoteServerLabel";
			this.RemoteServerLabel.Size = new System.Drawing.Size(81, 13);
			this.RemoteServerLabel.TabIndex = 10;
			this.RemoteServerLabel.Text = "Remote Server:";
			this.RemoteServerLabel.Visible = false;
			// 
			// UpdateRateLabel
			// 
			this.UpdateRateLabel.AutoSize = true;
			this.UpdateRateLabel.Location = new System.Drawing.Point(6, 85);
			this.UpdateRateLabel.Name = "UpdateRateLabel";
			this.UpdateRateLabel.Size = new System.Drawing.Size(71, 13);
			this.UpdateRateLabel.TabIndex = 9;
			this.UpdateRateLabel.Text = "Update Rate:";
			this.UpdateRateLabel.Visible = false;
			// 
			// RemoteServerTextBox
			// 
			this.RemoteServerTextBox.Location = new System.Drawing.Point(107, 108);
			this.RemoteServerTextBox.Name = "RemoteServerTextBox";
			this.RemoteServerTextBox.Size = new System.Drawing.Size(130, 20);
			this.RemoteServerTextBox.TabIndex = 3;
			this.RemoteServerTextBox.Visible = false;
			// 
			// UpdateRateTextBox
			// 
			this.UpdateRateTextBox.Location = new System.Drawing.Point(107, 82);
			this.UpdateRateTextBox.Name = "UpdateRateTextBox";
			this.UpdateRateTextBox.Size = new System.Drawing.Size(130, 20);
			this.UpdateRateTextBox.TabIndex = 2;
			this.UpdateRateTextBox.Visible = false;
            // 
            // ConnectionTypeLabel
            // 
            this.ConnectionTypeLabel.AutoSize = true;
            this.ConnectionTypeLabel.Location = new System.Drawing.Point(6, 30);
            this.ConnectionTypeLabel.Name = "ConnectionTypeLabel";
            this.ConnectionTypeLabel.Size = new System.Drawing.Size(91, 13);
            this.ConnectionTypeLabel.TabIndex = 5;
            this.ConnectionTypeLabel.Text = "Connection Type:";
            // 
            // PLCAddressTextBox
            // 
            this.PLCAddressTextBox.Location = new System.Drawing.Point(107, 134);
            this.PLCAddressTextBox.Name = "PLCAddressTextBox";
            this.PLCAddressTextBox.Size = new System.Drawing.Size(130, 20);
            this.PLCAddressTextBox.TabIndex = 4;
            this.PLCAddressTextBox.Visible = false;
            // 
            // ConnectionTypeComboBox
            // 
            this.ConnectionTypeComboBox.FormattingEnabled = true;
            this.ConnectionTypeComboBox.Items.AddRange(new object[] {
            "Driver",
            "Opc"});
            this.ConnectionTypeComboBox.Location = new System.Drawing.Point(107, 27);
            this.ConnectionTypeComboBox.Name = "ConnectionTypeComboBox";
            this.ConnectionTypeComboBox.Size = new System.Drawing.Size(93, 21);
            this.ConnectionTypeComboBox.TabIndex = 0;
            this.ConnectionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ConnectionTypeComboBoxSelectedIndexChanged);
            // 
            // TagIntegrationConfigurationGroupBox
            // 
            this.TagIntegrationConfigurationGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.OpcServerLabel);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.RemoteServerLabel);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.CPUSlotLabel);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.PLCAddressLabel);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.CPUSlotTextBox);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.PLCAddressTextBox);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.UpdateRateLabel);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.ConnectionTypeLabel);
			this.TagIntegrationConfigurationGroupBox.Controls.Add(this.RemoteServerTextBox);
            this.TagIntegrationConfigurationGroupBox.Controls.Add(this.ConnectionTypeComboBox);
			this.TagIntegrationConfigurationGroupBox.Controls.Add(this.OpcServerComboBox);
			this.TagIntegrationConfigurationGroupBox.Controls.Add(this.UpdateRateTextBox);
            this.TagIntegrationConfigurationGroupBox.Location = new System.Drawing.Point(12, 12);
            this.TagIntegrationConfigurationGroupBox.Name = "TagIntegrationConfigurationGroupBox";
            this.TagIntegrationConfigurationGroupBox.Size = new System.Drawing.Size(352, 134);
            this.TagIntegrationConfigurationGroupBox.TabIndex = 0;
            this.TagIntegrationConfigurationGroupBox.TabStop = false;
            this.TagIntegrationConfigurationGroupBox.Text = "Tag Integration Configuration";
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(280, 216);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(88, 23);
            this.ButtonCancel.TabIndex = 9;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.CancelClick);
			// 
			// ButtonOk
			// 
			this.ButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.ButtonOk.Location = new System.Drawing.Point(178, 216);
			this.ButtonOk.Name = "ButtonOk";
			this.ButtonOk.Size = new System.Drawing.Size(88, 23);
			this.ButtonOk.TabIndex = 8;
			this.ButtonOk.Text = "Ok";
			this.ButtonOk.UseVisualStyleBackColor = true;
			this.ButtonOk.Click += new System.EventHandler(this.OkClick);
            // 
            // ButtonBrowseFile
            // 
            this.ButtonBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonBrowseFile.Location = new System.Drawing.Point(262, 175);
            this.ButtonBrowseFile.Name = "ButtonBrowseFile";
            this.ButtonBrowseFile.Size = new System.Drawing.Size(106, 23);
            this.ButtonBrowseFile.TabIndex = 7;
            this.ButtonBrowseFile.Text = "Browse...";
            this.ButtonBrowseFile.UseVisualStyleBackColor = true;
            this.ButtonBrowseFile.Click += new System.EventHandler(this.L5KFileButtonClick1);
            // 
            // L5KFilePathTextBox
            // 
            this.L5KFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.L5KFilePathTextBox.Location = new System.Drawing.Point(12, 177);
            this.L5KFilePathTextBox.Multiline = true;
            this.L5KFilePathTextBox.Name = "L5KFilePathTextBox";
            this.L5KFilePathTextBox.ReadOnly = true;
            this.L5KFilePathTextBox.Size = new System.Drawing.Size(239, 20);
            this.L5KFilePathTextBox.TabIndex = 6;
            this.L5KFilePathTextBox.Tag = "symbolFile";
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(10, 161);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(48, 13);
            this.label11.TabIndex = 30;
            this.label11.Text = "L5K File:";
			// 
			// CPUSlotTextBox
			// 
			this.CPUSlotTextBox.Location = new System.Drawing.Point(107, 160);
			this.CPUSlotTextBox.Name = "CPUSlotTextBox";
			this.CPUSlotTextBox.Size = new System.Drawing.Size(130, 20);
			this.CPUSlotTextBox.TabIndex = 5;
			this.CPUSlotTextBox.Visible = false;
			// 
			// CPUSlotLabel
			// 
			this.CPUSlotLabel.AutoSize = true;
			this.CPUSlotLabel.Location = new System.Drawing.Point(8, 163);
			this.CPUSlotLabel.Name = "CPUSlotLabel";
			this.CPUSlotLabel.Size = new System.Drawing.Size(93, 13);
			this.CPUSlotLabel.TabIndex = 1;
			this.CPUSlotLabel.Text = "CPU Slot Number:";
			this.CPUSlotLabel.Visible = false;
            // 
            // FormConfig
            // 
            this.AcceptButton = this.ButtonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.ButtonCancel;
            this.ClientSize = new System.Drawing.Size(378, 251);
            this.Controls.Add(this.TagIntegrationConfigurationGroupBox);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOk);
            this.Controls.Add(this.ButtonBrowseFile);
            this.Controls.Add(this.L5KFilePathTextBox);
            this.Controls.Add(this.label11);
            this.Name = "FormConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = " Tag Integration";
            this.TagIntegrationConfigurationGroupBox.ResumeLayout(false);
            this.TagIntegrationConfigurationGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
