using System;
using TagSourceLibrary;
using TagSourceLibrary.Config;
using System.Windows.Forms;
using System.Net;
using System.IO;

namespace SRTPSymbolicTagProvider
{
    /// <summary>
    /// Form FormConfig used for editing TagIntegration configuration
    /// </summary>
    public partial class FormConfig : Form
    {

        //Defines the configuration for the SRTP Tag integration. It may be a new configuration or one that is edited.
        private SRTPSymbolicConfig _config;

        /// <summary>
        /// FormConfig constructor.Responsible for initializing the form and controls
        /// </summary>
        /// <param name="configPath"></param>
        /// <param name="source"></param>
        /// <param name="language"></param>
        /// <param name="disableOk"></param>
        public FormConfig(string configPath, string source, string language, bool disableOk)
        {
            // Every handler wraps its failure in a new exception named after the method, with the
            // original kept as InnerException.
            try
            {
                InitializeComponent();
                _config = new SRTPSymbolicConfig(configPath, source);
                InitializeControls(); 
                ButtonOk.Enabled = !disableOk;
              
            }

            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::FormConfig", ex);
            }
        }

        //Opens the symbol file selection dialog
        private void ButtonBrowseFile_Click(object sender, EventArgs e)
        {
            try
            {
                // The text box is set only when a file was chosen in the dialog.
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    txtXSYFile.Text = SourceConfig.GetAppRelativePath(openFileDialog1.FileName, _config.ConfigPath);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::ButtonBrowseFile_Click", ex);
            }
        }

        /// <summary>
        /// Event called when OK button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            try
            {
                // IsValidIp also normalises the text box before the file is checked.
                bool isIpValid = IsValidIp(txtPLCIP.Text);
                if (!isIpValid)
                {
                    MessageBox.Show("Enter Valid IP", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                bool isFileValid = IsValidFilePath(txtXSYFile.Text);
                if (!isFileValid)
                {
                    MessageBox.Show("Enter Valid File Path", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }


                _config.DriverName = "SRTP";
                // Comes from the file dialog. It stays empty when the path came from the loaded
                // configuration and Browse was not used.
                _config.FileSelName = openFileDialog1.FileName;
                _config.CommMethod = SourceConfig.CommunicationMethod.TCPIP;
                // Stored with a ":SYMBOLIC" suffix. InitializeControls splits on ':' to get the
                // address back.
                _config.IP = txtPLCIP.Text + ":" + "SYMBOLIC";
                _config.SourceFile = txtXSYFile.Text;
                _config.UpdateDriverStation();
                DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::ButtonOk_Click", ex);
            }
        }

        /// <summary>
        /// InitializeControls is responsible for initializing the Form controls with SEDRV configuration values
        /// </summary>
        public void InitializeControls()
        {
            try
            {
                LoadPlatforms();
                string ipAddress = _config.IP;


                // The stored value has the form "address:SYMBOLIC". A part without ':' can match
                // here, so only an IPv4 address is recovered. IsValidIp itself writes the matching
                // part into the text box.
                string[] ipAddressParts = ipAddress.Split(':');
                foreach (string substring in ipAddressParts)
                {
                    if (IsValidIp(substring))
                    {
                        txtPLCIP.Text = substring;
                    }
                }

              
                txtXSYFile.Text = _config.SourceFile;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::InitializeControls", ex);
            }
        }

        /// <summary>
        /// Validates an IP Address of the format XXX.XXX.XXX.XXX and shows the parsed address in the IP textbox.
        /// </summary>
        /// <param name="ipAddress">IP address in the string format</param>
        /// <returns>bool true/false</returns>
        private bool IsValidIp(string ipAddress)
        {
            try
            {
                // On success this overwrites the IP text box with the parsed address in canonical
                // form. Every call therefore changes the UI, including calls made only to test a
                // value.
                IPAddress parsedIp;
                bool isIpAddress = IPAddress.TryParse(ipAddress, out parsedIp);
                if (isIpAddress)
                {
                    txtPLCIP.Text = parsedIp.ToString();
                 }

                return isIpAddress;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidIp", ex);
            }
        }

        /// <summary>
        /// Validates a Port number.
        /// </summary>
        /// <param name="PortNumber">Port number</param>
        /// <returns>bool true if the port number is valid; otherwise false</returns>
        private bool IsValidPort(string portNumber)
        {
            try
            {
                Int32 portNo;
                // Accepts 0 through 65535. Text that is not a number fails TryParse.
                if (Int32.TryParse(portNumber, out portNo) && portNo >= 0 && portNo <= UInt16.MaxValue)
                {
                    return true;
                }
                else
                {
                    
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidPort", ex);
            }
        }

        /// <summary>
        /// Validates a SlaveId.
        /// </summary>
        /// <param name="SlaveId">Slave ID</param>
        /// <returns>bool true if the slaveId is valid; otherwise false</returns>
        private bool IsValidSlaveId(string slaveId)
        {
            try
            {
                Int32 slaveIdValue;
                bool isValidSlave = Int32.TryParse(slaveId, out slaveIdValue);
                // When parsing fails, slaveIdValue is 0 and the flag is already false. Zero counts
                // as valid, and negative numbers do not.
                if (slaveIdValue < 0)
                {
                    isValidSlave = false;
                }

                return isValidSlave;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidSlaveId", ex);
            }
        }

        /// <summary>
        /// Validates the file path
        /// </summary>
        /// <param name="path">File path as string</param>
        /// <returns></returns>
        private bool IsValidFilePath(string path)
        {
            try
            {
                string fullPath = path;
                // A relative path is resolved as ConfigPath followed by "..\" and the path, so it
                // is relative to the parent of the configuration location. A null or empty path is
                // still combined here, and the check below then rejects it.
                if (!Path.IsPathRooted(path))
                    fullPath = Path.GetFullPath(_config.ConfigPath + @"..\" + path);
                if (!String.IsNullOrEmpty(path) && File.Exists(fullPath))
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidFilePath", ex);
            }
        }

        private void LoadPlatforms()
        {
         
        }

        /// <summary>
        /// Event called when some event is processed in the controls
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbPlatform_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // Marks every key press as handled, so typing never changes the control.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::cmbPlatform_KeyPress", ex);
            }
        }
    }
}
