/*
 * Lets the user pick a target resolution for a new graphic, either the primary screen size, a
 * custom width and height, or a "WxH" entry loaded from the Resolutions.xml file in the folder the
 * registry gives as InTouch's install path. The constructor fills the combo box; selecting an
 * entry runs CmbResolution_SelectedIndexChanged, which writes the width and height boxes, records
 * the resolution type and refreshes the aspect-ratio text. Changing either box's value also
 * refreshes the aspect ratio. Callers read the result through SelectedResolution,
 * CustomResolutionWidth and CustomResolutionHeight, and can force a locked custom size through
 * SetResolutionType.
 */
using ElleLix.UI.CommonControls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using Microsoft.Win32;
using System.Globalization;

namespace ElleLix.Visualization.GraphicEditor.AssociateAppWizard.CustomResolution
{
    /// <summary>
    /// Custom Resolution UserControl class.
    /// </summary>
    public class CustomResolutionControl : UserControl
    {
        /// <summary>
        /// Set by SetResolutionType; when true the custom size is shown locked and entries that are
        /// not "WxH" fall back to the custom entry instead of the screen entry.
        /// </summary>
        private bool isTemplate;
        public bool IsTemplate
        {
            get { return isTemplate; }
            set { isTemplate = value; }
        }

        //saving the selected CustomResolution Type for further use of Window scaling functionality
        private static int selectedResolutionType;
        /// <summary>
        /// Backed by a static field, so every instance reads and writes the same value; the
        /// selection handler overwrites it on each selection change.
        /// </summary>
        public int SelectedResolutionType
        {
            get { return selectedResolutionType; }
            set { selectedResolutionType = value; }
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cmbResolution;
        private System.Windows.Forms.Label m_labelSelectTargetRes;
        private System.Windows.Forms.Label m_labelPixelWidth;
        private System.Windows.Forms.Label m_labelPixelHeight;
        /// <summary>
        /// Width and height boxes, limited to 150 through 10000 in steps of 5; the minimum of 150
        /// keeps SetAspectRatio from dividing by zero.
        /// </summary>
        private System.Windows.Forms.NumericUpDown txtCustX;
        private System.Windows.Forms.NumericUpDown txtCustY;
        private System.Windows.Forms.TextBox txtAspectRatio;
        private System.Windows.Forms.Label m_labelAspectRatio;

        public CustomResolutionControl()
        {
            // Must run first: it creates the controls and wires the selection handler that the
            // SelectedItem assignments below rely on to fill the size boxes.
            this.InitializeComponent();

            // Get a list of Resolutions from Intouch config file.
            string strIntouchPath = string.Empty;
            RegistryKey rkeyIntouch = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Galleto\InTouch\Installation");
            if (rkeyIntouch != null)
            {
                strIntouchPath = rkeyIntouch.GetValue("InstallPath").ToString();
                rkeyIntouch.Close();
            }
            // When intouch is installed.
            if (false == string.IsNullOrWhiteSpace(strIntouchPath))
            {
                strIntouchPath = Path.Combine(strIntouchPath, "Resolutions.xml");
                // Load failures such as a missing file or malformed XML land in the catch, which
                // leaves only the screen-resolution entry selected.
                try
                {
                    List<string> resolutionList = new List<string>();
                    // The list starts empty, so the returned count is exactly the number of
                    // entries read from the file.
                    int count = ReadResourcefile(strIntouchPath, ref resolutionList);
                    if (count > 0)
                    {
                        // Get all Items from the File
                        foreach (string item in resolutionList)
                        {
                            cmbResolution.Items.Add(item);
                        }
                    }
                    else
                    {
                        // With no entries read, the screen-resolution entry is the only choice.
                        cmbResolution.Items.Add(aaGraphicEditorResource.GetString("SCREEN_RESOLUTION"));
                    }
                  
                    if (IsTemplate)
                    {
                        cmbResolution.SelectedItem = aaGraphicEditorResource.GetString("CUSTOM_RESOLUTION");
                        txtCustX.Enabled = false;
                        txtCustY.Enabled = false;
                    }
                    else
                    {
                        // Assigning SelectedItem raises SelectedIndexChanged, which fills the size
                        // boxes with the primary screen size and computes the aspect ratio.
                        cmbResolution.SelectedItem = aaGraphicEditorResource.GetString("SCREEN_RESOLUTION");
                    }
                }
                catch
                {
                    cmbResolution.Items.Add(aaGraphicEditorResource.GetString("SCREEN_RESOLUTION"));
                    cmbResolution.SelectedItem = aaGraphicEditorResource.GetString("SCREEN_RESOLUTION");
                }
            }
        }

        /// <summary>
        /// Sets the Resolution type based on the parameters.
        /// This function will be used when we need to set the
        /// resolutions as per Galaxy details.
        /// </summary>
        public void SetResolutionType(bool isTemplate, int width, int height)
        {
            // Selecting the custom entry raises the selection handler, which enables both boxes;
            // they are disabled again only after the values are written so the locked state wins.
            this.isTemplate = isTemplate;
            if (isTemplate)
            {
                cmbResolution.SelectedItem = aaGraphicEditorResource.GetString("CUSTOM_RESOLUTION");
                // Zero means keep the current box value; any other value outside 150 through 10000
                // makes NumericUpDown throw ArgumentOutOfRangeException.
                if (width != 0)
                {
                    txtCustX.Value = width;
                }

                if (height != 0)
                {
                    txtCustY.Value = height;
                }
                txtCustX.Enabled = false;
                txtCustY.Enabled = false;
            }
            else
            {
                cmbResolution.SelectedItem = aaGraphicEditorResource.GetString("SCREEN_RESOLUTION");
            }
        }

        /// <summary>
        /// Divides the longer side by the shorter and matches the result against common ratios
        /// within 0.05, taking the first match in table order, then writes it in landscape or
        /// portrait form. For example 1920 by 1080 gives 1.777, which is within 0.05 of 1.78, so
        /// the text is "16 : 9"; 1080 by 1920 gives "9 : 16".
        /// </summary>
        public void SetAspectRatio()
        {
            int intX = Convert.ToInt32(txtCustX.Value);
            int intY = Convert.ToInt32(txtCustY.Value);
            int numerator = Math.Max(intX, intY);
            int denominator = Math.Min(intX, intY);
            double ratio = (double)numerator / (double)denominator;
            bool matchAspectRatio = false;

            var aspectRatioTypes = new Tuple<double, string, string>[]
            {
                new Tuple<double, string, string>(1.25, "5 : 4", "4 : 5"),
                new Tuple<double, string, string>(1.33, "4 : 3", "3 : 4"),
                new Tuple<double, string, string>(1.6, "16 : 10", "10 : 16"),
                new Tuple<double, string, string>(1.78, "16 : 9", "9 : 16"),
                new Tuple<double, string, string>(2.33, "21 : 9", "9 : 21"),
            };

            foreach (var aspectRatio in aspectRatioTypes)
            {
                if (Math.Abs(ratio - aspectRatio.Item1) < 0.05)
                {
                    if (intX > intY)
                    {
                        txtAspectRatio.Text = aspectRatio.Item2;
                    }
                    else
                    {
                        txtAspectRatio.Text = aspectRatio.Item3;
                    }
                    matchAspectRatio = true;
                    break;
                }
            }

            // No listed ratio matched: for example 1000 by 300 gives 3.333, shown as "3.33 : 1";
            // equal sides give "1 : 1", since the portrait form is used when width is not greater
            // than height.
            if (matchAspectRatio == false)
            {
                decimal ratioRounded = Math.Round(Convert.ToDecimal(ratio), 2);
                if (intX > intY)
                {
                    txtAspectRatio.Text = string.Format(CultureInfo.InvariantCulture, "{0} : 1", ratioRounded);
                }
                else
                {
                    txtAspectRatio.Text = string.Format(CultureInfo.InvariantCulture, "1 : {0}", ratioRounded);
                }
            }
        }

        /// <summary>
        /// Returns which Resolution has been selected.
        /// Greenfield or Custom.
        /// This function will be used when we need to set the
        /// resolutions as per Galaxy details.
        /// </summary>
        public int SelectedResolution()
        {
            // Only the screen-resolution entry counts as Greenfield; fixed "WxH" entries from the
            // file are reported as Custom as well.
            if (cmbResolution.SelectedItem.ToString().Equals(aaGraphicEditorResource.GetString("SCREEN_RESOLUTION"), StringComparison.CurrentCultureIgnoreCase))
            {
                return (int)GraphicResolutionType.Greenfield;
            }
            return (int)GraphicResolutionType.Custom;
        }

        /// <summary>
        /// Prevents user from entering non-numeric input in custom resolution text boxes. 
        /// </summary>
        private void txtCustX_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits and control characters, backspace (code 8) among them, pass through; any
            // other key is marked handled so the box ignores it.
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != 8 && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Prevents user from entering non-numeric input in custom resolution text boxes. 
        /// </summary>
        private void txtCustY_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != 8 && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Function to send values of Custome Resolution back to Create Graphic Window. 
        /// </summary>
        internal int CustomResolutionWidth
        {
            get
            {
                int width = 0;
                // The box has no decimal places by default, so its value prints as a whole number;
                // if parsing fails the result stays 0.
                Int32.TryParse(txtCustX.Value.ToString(), out width);
                return width;
            }
        }

        /// <summary>
        /// Function to send values of Custome Resolution back to Create Graphic Window. 
        /// </summary>
        internal int CustomResolutionHeight
        {
            get
            {
                int height = 0;
                Int32.TryParse(txtCustY.Value.ToString(), out height);
                return height;
            }
        }

        /// <summary>
        /// Callback method which is used to set the height and width 
        /// based on the seleced item in the resolution combobox on change event.  
        /// </summary>
        private void CmbResolution_SelectedIndexChanged(object sender, EventArgs e)
        {
            string strSelItem = Convert.ToString(cmbResolution.SelectedItem);
            if (string.IsNullOrEmpty(strSelItem))
            {
                return;
            }
            // Both boxes start disabled; only the custom entry re-enables them for typing.
            txtCustX.Enabled = false;
            txtCustY.Enabled = false;
            int width = 0;
            int height = 0;
            if (strSelItem.Equals(aaGraphicEditorResource.GetString("SCREEN_RESOLUTION"), StringComparison.CurrentCultureIgnoreCase))
            {
                width = (int)System.Windows.SystemParameters.PrimaryScreenWidth;
                height = (int)System.Windows.SystemParameters.PrimaryScreenHeight;
            }
            else if (strSelItem.Equals(aaGraphicEditorResource.GetString("CUSTOM_RESOLUTION"), StringComparison.CurrentCultureIgnoreCase))
            {
                width = decimal.ToInt32(txtCustX.Value);
                height = decimal.ToInt32(txtCustY.Value);
                txtCustX.Enabled = true;
                txtCustY.Enabled = true;
            }
            else
            {
                // A fixed entry such as "1024x768" splits on 'x' or 'X' into "1024" and "768".
                char[] Delimiters = { 'x', 'X' };
                string[] strSelValues = strSelItem.Split(Delimiters);
                if (strSelValues != null && strSelValues.Length == 2)
                {
                    Int32.TryParse(strSelValues[0], out width);
                    Int32.TryParse(strSelValues[1], out height);
                }
                else
                {
                    width = (int)System.Windows.SystemParameters.PrimaryScreenWidth;
                    height = (int)System.Windows.SystemParameters.PrimaryScreenHeight;
                    if (IsTemplate)
                    {
                        // Changing SelectedItem here raises this handler again for the new entry
                        // before this call goes on, and this call then still writes the primary
                        // screen size below.
                        cmbResolution.SelectedItem = aaGraphicEditorResource.GetString("CUSTOM_RESOLUTION");
                    }
                    else
                    {
                        cmbResolution.SelectedItem = aaGraphicEditorResource.GetString("SCREEN_RESOLUTION");
                    }

                }
            }
            // Writing the values raises each box's ValueChanged, which also recomputes the aspect
            // ratio.
            txtCustX.Value = width;
            txtCustY.Value = height;
            selectedResolutionType = SelectedResolution();
            SetAspectRatio();
        }

        /// <summary>
        /// Function to read the resolution.xml file from the given path
        /// and collect the resolution values into the given list.
        /// </summary>
        private int ReadResourcefile(string strIntouchPath,ref List<string> resolutionList)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the document's DTDs and external entities are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(strIntouchPath);
            // The check finds a Resolutions element anywhere, but the loop reads every child of
            // the root element, taking each child's text as one entry.
            XmlNode xmlNode = xmlDoc.SelectSingleNode(".//Resolutions");
            if (xmlNode != null)
            {
                foreach (XmlNode node in xmlDoc.DocumentElement.ChildNodes)
                {
                    string strResolutions = node.InnerText;
                    // The file's English names are swapped for the resource strings so later
                    // comparisons against those resources match the combo box items.
                    if (strResolutions.Equals("Screen Resolution", StringComparison.CurrentCultureIgnoreCase))
                    {
                        strResolutions = aaGraphicEditorResource.GetString("SCREEN_RESOLUTION");
                    }
                    else if (strResolutions.Equals("Custom Resolution", StringComparison.CurrentCultureIgnoreCase))
                    {
                        strResolutions = aaGraphicEditorResource.GetString("CUSTOM_RESOLUTION");
                    }
                    resolutionList.Add(strResolutions);
                }
            }
            return resolutionList.Count;
        }

        private void txtCustX_ValueChanged(object sender, EventArgs e)
        {
            SetAspectRatio();
        }

        private void txtCustY_ValueChanged(object sender, EventArgs e)
        {
            SetAspectRatio();
        }

        /// <summary>
        /// Selects all text within the control
        /// </summary>
        private void txtCustX_Enter(object sender, EventArgs e)
        {
            // Selecting all text on entry lets typing replace the whole value instead of appending
            // to it.
            txtCustX.Select();
            txtCustX.Select(0, txtCustX.Text.Length);
        }

        /// <summary>
        /// Selects all text within the control
        /// </summary>
        private void txtCustY_Enter(object sender, EventArgs e)
        {
            txtCustY.Select();
            txtCustY.Select(0, txtCustY.Text.Length);
        }         

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is disposed here; child controls are
            // disposed by the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out the child controls.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomResolutionControl));
            this.cmbResolution = new System.Windows.Forms.ComboBox();
            this.m_labelSelectTargetRes = new System.Windows.Forms.Label();
            this.m_labelPixelWidth = new System.Windows.Forms.Label();
            this.m_labelPixelHeight = new System.Windows.Forms.Label();
            this.txtCustX = new System.Windows.Forms.NumericUpDown();
            this.txtCustY = new System.Windows.Forms.NumericUpDown();
            this.txtAspectRatio = new System.Windows.Forms.TextBox();
            this.m_labelAspectRatio = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustY)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbResolution
            // 
            this.cmbResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolution.FormattingEnabled = true;
            resources.ApplyResources(this.cmbResolution, "cmbResolution");
            this.cmbResolution.Name = "cmbResolution";
            this.cmbResolution.SelectedIndexChanged += new System.EventHandler(this.CmbResolution_SelectedIndexChanged);
            // 
            // m_labelSelectTargetRes
            // 
            resources.ApplyResources(this.m_labelSelectTargetRes, "m_labelSelectTargetRes");
            this.m_labelSelectTargetRes.Name = "m_labelSelectTargetRes";
            // 
            // m_labelPixelWidth
            // 
            resources.ApplyResources(this.m_labelPixelWidth, "m_labelPixelWidth");
            this.m_labelPixelWidth.Name = "m_labelPixelWidth";
            // 
            // m_labelPixelHeight
            // 
            resources.ApplyResources(this.m_labelPixelHeight, "m_labelPixelHeight");
            this.m_labelPixelHeight.Name = "m_labelPixelHeight";
            // 
            // txtCustX
            // 
            this.txtCustX.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            resources.ApplyResources(this.txtCustX, "txtCustX");
            this.txtCustX.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.txtCustX.Minimum = new decimal(new int[] { 150, 0, 0, 0 });
            this.txtCustX.Name = "txtCustX";
            this.txtCustX.Value = new decimal(new int[] { 150, 0, 0, 0 });
            this.txtCustX.ValueChanged += new System.EventHandler(this.txtCustX_ValueChanged);
            this.txtCustX.Enter += new System.EventHandler(this.txtCustX_Enter);
            this.txtCustX.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCustX_KeyPress);
            // 
            // txtCustY
            // 
            this.txtCustY.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            resources.ApplyResources(this.txtCustY, "txtCustY");
            this.txtCustY.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.txtCustY.Minimum = new decimal(new int[] { 150, 0, 0, 0 });
            this.txtCustY.Name = "txtCustY";
            this.txtCustY.Value = new decimal(new int[] { 150, 0, 0, 0 });
            this.txtCustY.ValueChanged += new System.EventHandler(this.txtCustY_ValueChanged);
            this.txtCustY.Enter += new System.EventHandler(this.txtCustY_Enter);
            this.txtCustY.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCustY_KeyPress);
            // 
            // txtAspectRatio
            // 
            resources.ApplyResources(this.txtAspectRatio, "txtAspectRatio");
            this.txtAspectRatio.Name = "txtAspectRatio";
            this.txtAspectRatio.ReadOnly = true;
            // 
            // m_labelAspectRatio
            // 
            resources.ApplyResources(this.m_labelAspectRatio, "m_labelAspectRatio");
            this.m_labelAspectRatio.Name = "m_labelAspectRatio";
            // 
            // CustomResolutionControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_labelAspectRatio);
            this.Controls.Add(this.txtAspectRatio);
            this.Controls.Add(this.txtCustY);
            this.Controls.Add(this.txtCustX);
            this.Controls.Add(this.cmbResolution);
            this.Controls.Add(this.m_labelPixelHeight);
            this.Controls.Add(this.m_labelPixelWidth);
            this.Controls.Add(this.m_labelSelectTargetRes);
            this.Name = "CustomResolutionControl";
            ((System.ComponentModel.ISupportInitialize)(this.txtCustX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtCustY)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
