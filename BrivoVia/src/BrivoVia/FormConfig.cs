/*
 * Dialog that edits the Modbus connection settings kept in a ZallanexConfig. The constructor
 * builds the controls, creates the config and fills the controls from its stored values. OK checks
 * the IP, port, slave ID and symbol file path in that order and stops at the first failure with an
 * error box. Only when all four pass are the values written back to the config;
 * UpdateDriverStation then rebuilds the combined station string from them, and the dialog closes
 * with DialogResult.OK. Every method wraps failures in an Exception that names the method.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace BrivoVia
{
    public partial class FormConfig : Form
    {
        /// <summary>
        /// InitializeControls reads from the config and needs the controls from
        /// InitializeComponent, so these three calls must stay in this order. When disableOk is
        /// true, the settings can be viewed but not saved.
        /// </summary>
        public FormConfig(String configPath, String source, String language, bool disableOk)
        {
            try
            {
                InitializeComponent();
                _config = new ZallanexConfig(configPath, source);
                InitializeControls();
                ButtonOk.Enabled = !disableOk;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::FormConfig", ex);
            }
        }
        
        #region Events Handler
        private void ButtonBrowseFile_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // The text box holds whatever GetAppRelativePath returns for the chosen file
                    // and the config path. IsValidFilePath later resolves a value that isn't
                    // rooted against ConfigPath.
                    txtXSYFile.Text = TagSourceLibrary.Config.SourceConfig.GetAppRelativePath(openFileDialog1.FileName, _config.ConfigPath);
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::ButtonBrowseFile_Click", ex);
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean validIp = IsValidIp(txtPLCIP.Text);

                if (validIp == false)
                {
                    MessageBox.Show("Enter Valid IP", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Boolean validPort = IsValidPort(txtPort.Text);
                if (validPort == false)
                {
                    MessageBox.Show("Enter Valid Port Number", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Boolean validSlaveID = IsValidSlaveId(txtSlaveID.Text);
                if (validSlaveID == false)
                {
                    MessageBox.Show("Enter Valid Slave ID", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Boolean validFile = IsValidFilePath(txtXSYFile.Text);
                if (validFile == false)
                {
                    MessageBox.Show("Enter Valid File Path", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }


                //Set the Device Driver named the same as in the Zallanex Modbus driver.
                _config.DriverName = "SCHNE";
                //Set the communication method to Ethernet 
                _config.CommMethod = TagSourceLibrary.Config.SourceConfig.CommunicationMethod.Ethernet;


                // With no platform selected, the stored Platform setting is left unchanged.
                if (cmbPlatform.SelectedIndex >= 0)
                {
                    _config.PLCPlatform = (ZallanexConfig.Platform)cmbPlatform.SelectedItem;
                }

                _config.IP = txtPLCIP.Text;
                // These Parse calls can't fail on format, because IsValidPort and IsValidSlaveId
                // already parsed the same text.
                _config.Port = Int32.Parse(txtPort.Text);
                _config.SlaveID = Int32.Parse(txtSlaveID.Text);
                _config.SourceFile = txtXSYFile.Text;

                if(chkHMIOnly.Checked)
                {
                    _config.HMIOnly = true;
                }
                else
                {
                    _config.HMIOnly = false;
                }

                // Must run after every setting above is written, because it reads them back to
                // build the station string.
                _config.UpdateDriverStation();

                DialogResult = DialogResult.OK;

                Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::ButtonOk_Click", ex);
            }
        }
        #endregion


        #region Public Methods
        public void InitializeControls()
        {
            try
            {
                LoadPlatforms();

                // The combo box items are boxed Platform values, so the stored enum value selects
                // the matching entry by equality.
                cmbPlatform.SelectedItem = _config.PLCPlatform;

                txtPLCIP.Text = _config.IP;
                txtPort.Text = _config.Port.ToString();
                txtSlaveID.Text = _config.SlaveID.ToString();
                txtXSYFile.Text = _config.SourceFile;

                // This only sets the box; a false setting leaves the unchecked state from the
                // designer.
                if (_config.HMIOnly)
                {
                    chkHMIOnly.Checked = true;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::InitializeControls", ex);
            }
        }       

        private Boolean IsValidIp(String ipAdress)
        {   
            try
            {
                IPAddress ipVal;
                Boolean isValidIp = IPAddress.TryParse(ipAdress, out ipVal);

                if (isValidIp)
                {
                    txtPLCIP.Text = ipVal.ToString();
                }

                return isValidIp;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidIp", ex);
            }
        }

        /// <summary>
        /// Accepts 0 to 65535 inclusive; "70000" or "abc" returns false.
        /// </summary>
        private Boolean IsValidPort(String portNumber)
        {
            try
            {
                Int32 portNum;
                Boolean isValidPort = Int32.TryParse(portNumber, out portNum);

                if (isValidPort && portNum >= 0 && portNum <= 65535)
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

        /// <summary>
        /// A failed parse leaves id at 0, so the id &lt; 0 test only matters for parsed negatives
        /// such as "-3". There is no upper bound, so "500" passes.
        /// </summary>
        private Boolean IsValidSlaveId(String slaveId)
        {
            try
            {
                Int32 id;
                Boolean isValidSlaveId = Int32.TryParse(slaveId, out id);
                if (id < 0)
                {
                    isValidSlaveId = false;
                }
                return isValidSlaveId;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidSlaveId", ex);
            }
        }

      
        /// <summary>
        /// A path that isn't rooted is appended directly to ConfigPath followed by ..\ and
        /// normalised by GetFullPath before the existence check. A null or empty path fails the
        /// final test whatever validPath resolves to.
        /// </summary>
        private Boolean IsValidFilePath(String path)
        {
            try
            {
                String validPath = path;

                if (!Path.IsPathRooted(path))
                {
                    validPath = Path.GetFullPath(_config.ConfigPath +@"..\" + path);
                }

                if (!String.IsNullOrEmpty(path) && File.Exists(validPath))
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidFilePath", ex);
            }
        }

        /// <summary>
        /// Fills the combo box with the two Platform values, M340 first.
        /// </summary>
        private void LoadPlatforms()
        {
            try
            {
                cmbPlatform.Items.Add(ZallanexConfig.Platform.M340);
                cmbPlatform.Items.Add(ZallanexConfig.Platform.Premium);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::LoadPlatforms", ex);
            }
        }
        #endregion

        /// <summary>
        /// Marking every key press as handled stops typed text, so the platform can only be chosen
        /// from the list.
        /// </summary>
        private void cmbPlatform_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                e.Handled = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::cmbPlatform_KeyPress", ex);
            }
        }
        /// <summary>
        /// Created in the constructor; every settings read and write in this form goes through it.
        /// </summary>
        private ZallanexConfig _config;
    }
}
