/*
 * Dialog for editing one tag source's PLC connection settings: it loads values from an OMRONConfig
 * into the controls, validates the node ID and IP address when OK is clicked, and writes them
 * back. The model list offers CJ2 and NJ/NX, and choosing anything other than NJ/NX clears and
 * disables the system-variable checkbox. A successful OK calls UpdateDriverStation and closes with
 * DialogResult.OK; Cancel closes with DialogResult.Cancel.
 */
using System;
using System.Net;
using System.Windows.Forms;
using TagSourceLibrary.Config;

namespace OMRONTagProvider
{
    public partial class FormConfig : Form
    {
        /// <summary>
        /// Any failure while building the controls or reading settings is rethrown wrapped, with
        /// the original as the inner exception; disableOk lets a caller show the dialog with OK
        /// disabled.
        /// </summary>
        public FormConfig(string configPath, string source, string language, bool disableOk)
        {
            try
            {
                InitializeComponent();

                _config = new OMRONConfig(configPath, source);
                // Must run after the config is created, since every control value is read from it.
                InitializeControls();
                buttonOK.Enabled = !disableOk;
            }
            catch(Exception e)
            {
                throw new Exception("Exception in FormConfig::FormConfig",e);
            }
        }

        public void InitializeControls()
        {
            try
            {
                textBoxIPAddress.Text = _config.IP;
                textBoxNodeID.Text = _config.NodeID;
                // The order of these items fixes the indexes used below: CJ2 is 0 and NJ/NX is 1.
                comboBoxModels.Items.Add("CJ2");
                comboBoxModels.Items.Add("NJ/NX");

                // The stored models "NJ" and "NX" map back to NJ/NX, and any unknown value also
                // selects index 1. Setting SelectedIndex raises
                // comboBoxModels_SelectedIndexChanged, which sets whether the checkbox is enabled.
                if (_config.PLCModel == "CJ2")
                {
                    comboBoxModels.SelectedIndex = 0;
                }
                else if(_config.PLCModel == "NJ/NX" || _config.PLCModel == "NJ" || _config.PLCModel == "NX")
                {
                    comboBoxModels.SelectedIndex = 1;
                }
                else
                {
                    //default to NJ/NX
                    comboBoxModels.SelectedIndex = 1;
                }
                checkBoxSystemTags.Checked = _config.SystemTags;
            }
            catch(Exception e)
            {
                throw new Exception("Exception in FormConfig::InitializeControls", e);
            }

        }

        private void FormConfig_Load(object sender, EventArgs e)
        {
            // Replaces the designer's FixedDialog border with FixedSingle when the form loads.
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {

            // The node ID must be a whole number from 0 to 255: a blank entry, a non-numeric one
            // such as "abc" and an out-of-range one such as "300" each show a message and keep the
            // dialog open.
            if (string.IsNullOrWhiteSpace(textBoxNodeID.Text))
            {
                MessageBox.Show("Invalid NodeID, it must be a number between (0 to 255)");
                return;
            }
            int result;
            if (int.TryParse(textBoxNodeID.Text, out result))
            {
                if (result < 0 || result > 255)
                {
                    MessageBox.Show("NodeID out of range, it must be a number between (0 to 255)");
                    return;
                }
            }
            else
            {
                MessageBox.Show("Invalid NodeID, it must be a number between (0 to 255)");
                return;
            }

            // SystemTags is written before the IP check, so it is written even when the IP is
            // rejected.
            _config.SystemTags = checkBoxSystemTags.Checked;
            IPAddress address;
            // IPAddress.TryParse accepts both IPv4 and IPv6 text; the remaining settings are
            // written only after it succeeds.
            if (IPAddress.TryParse(textBoxIPAddress.Text, out address))
            {
                _config.IP = textBoxIPAddress.Text;
                // The model is written as displayed, for example "NJ/NX"; UpdateDriverStation then
                // shortens it.
                _config.PLCModel = comboBoxModels.SelectedItem.ToString();
                _config.CommMethod = SourceConfig.CommunicationMethod.Ethernet;
                _config.NodeID = textBoxNodeID.Text;

            // Runs after IP, NodeID and PLCModel are written, because it builds the driver station
            // string from them.
            _config.UpdateDriverStation();

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            else
            {
                MessageBox.Show("Invalid IP Address!");
            }
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void comboBoxModels_SelectedIndexChanged(object sender, EventArgs e)
        {
            string model = comboBoxModels.SelectedItem.ToString();

            // Only NJ/NX allows system-defined variables, which matches the wrapper's
            // SystemVariableNames being available only for the NJ family.
            if (model != "NJ/NX")
            {
                checkBoxSystemTags.Checked = false;
                checkBoxSystemTags.Enabled = false;
                return;
            }
            checkBoxSystemTags.Enabled = true; 
        }
    }
}
