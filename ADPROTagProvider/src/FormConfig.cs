using System;
using System.Linq;
using System.Windows.Forms;
using TagSourceLibrary.Config;

namespace ADPROTagProvider
{
    public partial class FormConfig : Form
    {
        #region private members

        /// <summary>
        /// Holds the driver's configuration settings.
        /// </summary>
        private ADPROConfig _config = null;

        #endregion

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="configPath"></param>
        /// <param name="source"></param>
        public FormConfig(string configPath, string source, string language, bool disableOk)
        {
            // read ini file settings
            _config = new ADPROConfig(configPath, source);

            // InitializeComponent creates the text boxes, so it must run before they are filled
            // below.
            InitializeComponent();
            ButtonOk.Enabled = !disableOk;

            // Extract the PLC address from the driver station stored in the ini file
            int index = _config.DriverStation.IndexOf(":");
            // DriverStation is saved as "address:port;csvpath", and only the text before the first
            // colon is shown. With no colon, or a colon in first place, both the address and port
            // boxes stay empty.
            if (index > 0)
            {
                PLCAddressTextBox.Text = _config.DriverStation.Substring(0, index);
                txtPortNumber.Text = _config.Port.ToString();
            }
            else
            {
                PLCAddressTextBox.Text = "";
            }
            CSVFilePathTextBox.Text = _config.SourceFile;
        }

        /// <summary>
        /// update the new settings in the ini file after the user clicked ok
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonOk_Click(object sender, EventArgs e)
        {
            // An empty port box falls back to 502, the same default as ADPROConfig.Port.
            if (txtPortNumber.Text == "")
            {
                _config.Port = 502;   /*by default port number is 502 for driver*/
            }
            // The port is checked before the station, so a bad port stops the click before any
            // address check. IsValidPortNo also rewrites the box with the parsed number, e.g.
            // "0502" becomes "502".
            if (txtPortNumber.Text != "" && !IsValidPortNo(txtPortNumber.Text))
            {
                MessageBox.Show("Enter Valid Port Number", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (txtPortNumber.Text.Trim() != "")
            {
                _config.Port = int.Parse(txtPortNumber.Text);
            }

            string validatedStation;

            if (Validations.ValidateStation(PLCAddressTextBox.Text, out validatedStation))
            {
                if (CSVFilePathTextBox.Text != "")
                {
                    _config.CommMethod = SourceConfig.CommunicationMethod.UseDriver;
                    _config.DriverName = "ADPRO";
                    _config.DriverStation = validatedStation + ":" + _config.Port + ";" + CSVFilePathTextBox.Text;
                    _config.SourceFile = CSVFilePathTextBox.Text;
                }
                else
                {
                    MessageBox.Show("Please select the CSV file", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    PLCAddressTextBox.Focus();
                    return;
                }
            }
            else
            {
                MessageBox.Show("Invalid PLC IP address", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                PLCAddressTextBox.Focus();
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// the user wants to know the configuration file name
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonBrowseFile_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The path is kept in the form GetAppRelativePath returns for the config path, and
                // that form is what gets saved.
                CSVFilePathTextBox.Text = SourceConfig.GetAppRelativePath(openFileDialog1.FileName, _config.ConfigPath);
            }
        }

        /// <summary>
        /// the user cancels the changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Dispose(); // clicking cancel frees the resources associated with this form 
        }

        private void PLCAddressTextBox_Leave(object sender, EventArgs e)
        {
            string validStation;
            Validations.ValidateStation(PLCAddressTextBox.Text, out validStation);
            PLCAddressTextBox.Text = validStation;
        }

        private bool IsValidPortNo(string portNo)
        {
            try
            {
                int port; //Port Number
                bool valid;   // To find Port number is Number or String

                valid = int.TryParse(portNo, out port);
                // Text that fails to parse, or a number outside 0 to 65535, is rejected.
                if (port < 0 || port > 65535)
                {
                    valid = false;
                }
                if (valid)
                {
                    txtPortNumber.Text = port.ToString();
                }
                return valid;
                
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in FormConfig::IsValidPortNo", ex);
            }
        }

        private void txtPortNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;

            if (!Char.IsDigit(ch)) //Allow Type Only Numbers
            {
                // Backspace (char 8) is let through so digits can still be deleted. Any other
                // non-digit is swallowed and reported.
                if (ch != 8)
                {
                    e.Handled = true;
                    MessageBox.Show("Please enter only digit");
                }

            }

        }
    }
}
