/*
 * Shows font mappings from an XML string in an editable two-column DataGrid and writes the edited
 * mappings back out as XML. LoadXml fills an ArrayList of aaFontMapping rows. Outside edit mode it
 * also fills a SortedList keyed by the unsupported font name. PopulateDataGrid binds the list to
 * the grid through a table style. The dialog's size, position, column widths and save checkbox are
 * restored from and stored into a preferences object held in the editor's shared ambient data.
 * SaveXml, AppendFontMappingXmlData and SaveToGalaxy turn the list back into XML and stored bytes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml;
using System.IO;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Configuration;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// Summary description for aaFontMappingDialog.
    /// </summary>
    public class aaFontMappingDialog : System.Windows.Forms.Form
    {
        #region Member Variables
        /// <summary>
        /// Created in the constructor and assigned to Form.Font. Dispose calls ResetFont before
        /// disposing it, so the form no longer refers to the font once it is released.
        /// </summary>
        System.Drawing.Font m_uiFont;
        protected System.Windows.Forms.Button m_btnOK;
        protected System.Windows.Forms.Button m_btnCancel;
        private System.Windows.Forms.DataGrid m_dataGrid;
        private System.Windows.Forms.DataGridTableStyle m_tableStyle;
        /// <summary>
        /// Holds the rows bound to the grid. SaveXml casts every item to aaFontMapping, and the
        /// mapped-font column receives this same list reference.
        /// </summary>
        private System.Collections.ArrayList m_fontMappingList;
        /// <summary>
        /// Created only when the dialog is not in edit mode, so in edit mode TextFontMappingList
        /// returns null.
        /// </summary>
        private System.Collections.SortedList m_textFontMappingList;
        private System.Windows.Forms.Label m_labelMsg;
        private System.Windows.Forms.CheckBox m_checkBoxSave;
        private System.Windows.Forms.Label label1;
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private aaGraphicEditorForm m_graphicEditor = null;
        /// <summary>
        /// The instance stored in shared ambient data, so SavePreferences updates the shared copy
        /// in place.
        /// </summary>
        private aaEditFontMapDlgPreferences m_preferences = null;
        #endregion

        #region Constructor/Destructor
        /// <summary>
        /// The order of calls matters. The list must exist before LoadXml adds to it. LoadXml must
        /// run before PopulateDataGrid so the grid binds the filled list. The grid style must exist
        /// before InitializeFontMappingDialog sets the widths of its two columns.
        /// </summary>
        public aaFontMappingDialog(string sXml, bool bEditFontMapping, aaGraphicEditorForm graphicEditor)
        {
            m_graphicEditor = graphicEditor;

            InitializeComponent();
            m_uiFont = new System.Drawing.Font("Tahoma", 8F);
            this.Font = m_uiFont;

            // setup the strings real time.
            if (bEditFontMapping)
            {
                m_btnOK.Text = aaGraphicEditorResource.GetString("FontMappingDialog.OK");
                m_btnCancel.Text = aaGraphicEditorResource.GetString("FontMappingDialog.Cancel");
                m_labelMsg.Text = aaGraphicEditorResource.GetString("FontMappingDialog.Msg");
            }
            else
            {
                m_labelMsg.Text = aaGraphicEditorResource.GetString("FontMappingDialog.Msg");
            }

            m_fontMappingList = new ArrayList();
            if (!bEditFontMapping)
            {
                m_textFontMappingList = new SortedList();
            }
            LoadXml(sXml, bEditFontMapping);
            PopulateDataGrid();

            // read from ambient data to set the checkbox state
            m_checkBoxSave.Checked = true;
            // Can override the default checked state, but only when earlier preferences carry a
            // positive width.
            InitializeFontMappingDialog();
        }

        internal void InitializeFontMappingDialog()
        {
            try
            {
                if (m_graphicEditor != null)
                {
                    if (m_graphicEditor.SharedAmbientData != null)
                    {
                        // Read with "as", so a missing entry or an object of another type yields
                        // null and a new preferences object is used.
                        m_preferences = m_graphicEditor.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.aaSharedKey_EditFontMappingSettings) as aaEditFontMapDlgPreferences;
                        if (m_preferences == null)
                        {
                            m_preferences = new aaEditFontMapDlgPreferences();
                        }
                        if (m_preferences != null)
                        {
                            // Stored back so that later dialogs and SavePreferences work on this
                            // same object.
                            m_graphicEditor.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.aaSharedKey_EditFontMappingSettings, m_preferences);
                            Size lastSize = new Size(m_preferences.DlgWidth, m_preferences.DlgHeight);
                            // A positive width is taken to mean a layout was saved before.
                            // Otherwise the designer size, start position and column widths are
                            // kept.
                            if (m_preferences.DlgWidth > 0)
                            {
                                // Manual start position is needed for the assigned DesktopLocation
                                // to be used instead of the designer's start position.
                                StartPosition = FormStartPosition.Manual;
                                Size = lastSize;
                                DesktopLocation = m_preferences.EditorBounds;
                                if (m_preferences.SaveMapping)
                                {
                                    m_checkBoxSave.Checked = true;
                                }
                                else
                                {
                                    m_checkBoxSave.Checked = false;
                                }
                                // Relies on PopulateDataGrid having installed one table style with
                                // two column styles.
                                m_dataGrid.TableStyles[0].GridColumnStyles[0].Width = m_preferences.Column1Width;
                                m_dataGrid.TableStyles[0].GridColumnStyles[1].Width = m_preferences.Column2Width;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Any failure is only logged, and the dialog keeps whatever layout was applied
                // before the exception.
                string excStr = string.Format("Error: Edit Font Mapping dialog session variable settings failed for the following reason: '{0}'", exc.ToString());
                ElleLix.Diagnostics.Logger.LogError(excStr);
            }
        } 

        /// <summary>
        /// Copies the current location, size, checkbox state and both column widths into the shared
        /// preferences. Nothing is saved when there is no editor or no ambient data.
        /// </summary>
        private void SavePreferences()
        {
            try
            {
                if (m_graphicEditor != null)
                {
                    if (m_graphicEditor.SharedAmbientData == null)
                    {
                        return;
                    }
                    if (m_preferences == null)
                    {
                        // Also registered in ambient data so the next dialog finds it.
                        m_preferences = new aaEditFontMapDlgPreferences();
                        m_graphicEditor.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.aaSharedKey_EditFontMappingSettings, m_preferences);
                    }

                    if (m_preferences != null)
                    {
                        bool bSave = false;
                        if (m_checkBoxSave.Checked)
                        {
                            bSave = true;
                        }
                        else
                        {
                            bSave = false;
                        }

                        m_preferences.EditorBounds = DesktopLocation;
                        m_preferences.DlgHeight = Size.Height;
                        m_preferences.DlgWidth = Size.Width;
                        m_preferences.SaveMapping = bSave;
                        m_preferences.Column1Width = m_dataGrid.TableStyles[0].GridColumnStyles[0].Width;
                        m_preferences.Column2Width = m_dataGrid.TableStyles[0].GridColumnStyles[1].Width;
                    }
                }
            }
            catch (Exception exc)
            {
                string excStr = string.Format("Error: Edit Font Mapping dialog session variable saving failed for the following reason: '{0}'", exc.ToString());
                ElleLix.Diagnostics.Logger.LogError(excStr);
            }
        }

        /// <summary>
        /// Runs on every close. OK and Cancel both call Close, so the layout is saved either way.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            SavePreferences();
            base.OnClosed(e);
        }

        /// <summary>
        /// Clear disposes the grid's column and table styles and drops the row list. Each
        /// aaTextFontMapping in the sorted list is then disposed. The list itself is emptied, so a
        /// caller holding the list from TextFontMappingList sees it empty after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing == true)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                Clear();

                // if it is not edit font mapping then clear the sorted list
                if (m_textFontMappingList != null)
                {
                    for (int x = 0; x < m_textFontMappingList.Count; x++)
                    {
                        aaTextFontMapping textFontMapping = m_textFontMappingList.GetByIndex(x) as aaTextFontMapping;
                        if (textFontMapping != null)
                        {
                            textFontMapping.Dispose();
                            textFontMapping = null;
                        }
                    }
                    m_textFontMappingList.Clear();
                    m_textFontMappingList = null;
                }
            }

            if (m_tableStyle != null)
            {
                m_tableStyle.Dispose();
                m_tableStyle = null;
            }

            base.Dispose(disposing);
            // Resets the form font before disposing m_uiFont so the form stops referring to the
            // disposed font.
            this.ResetFont();
            if (m_uiFont != null)
            {
                m_uiFont.Dispose();
                m_uiFont = null;
            }
        }

        // Clear all objects in the list and clear the list
        void Clear()
        {
            // make sure we don't refresh the table style
            if (m_dataGrid != null)
            {
                // Disposes every column style and then each table style. This is needed before the
                // grid is rebound or disposed.
                for (int x = 0; x < m_dataGrid.TableStyles.Count; x++)
                {
                    for (int y = 0; y < m_dataGrid.TableStyles[x].GridColumnStyles.Count; y++)
                    {
                        m_dataGrid.TableStyles[x].GridColumnStyles[y].Dispose();
                    }
                    m_dataGrid.TableStyles[x].GridColumnStyles.Clear();
                    m_dataGrid.TableStyles[x].Dispose();
                }
            }

            m_dataGrid.TableStyles.Clear();

            // Only the dialog's reference is dropped here; the rows themselves are not disposed.
            // The FontMappingList setter assigns a new list afterwards.
            if (m_fontMappingList != null)
            {
                for (int x = 0; x < m_fontMappingList.Count; x++)
                {
                    aaFontMapping fontMapping = m_fontMappingList[x] as aaFontMapping;
                    if (fontMapping != null)
                    {
                        fontMapping = null;
                    }
                }
                m_fontMappingList.Clear();
                m_fontMappingList = null;
            }
        }
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaFontMappingDialog));
            this.m_btnOK = new System.Windows.Forms.Button();
            this.m_btnCancel = new System.Windows.Forms.Button();
            this.m_checkBoxSave = new System.Windows.Forms.CheckBox();
            this.m_dataGrid = new System.Windows.Forms.DataGrid();
            this.m_labelMsg = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).BeginInit();
            this.SuspendLayout();
            //
            // m_btnOK
            //
            this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.m_btnOK, "m_btnOK");
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
            //
            // m_btnCancel
            //
            this.m_btnCancel.CausesValidation = false;
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
            //
            // m_checkBoxSave
            //
            resources.ApplyResources(this.m_checkBoxSave, "m_checkBoxSave");
            this.m_checkBoxSave.Name = "m_checkBoxSave";
            //
            // m_dataGrid
            //
            this.m_dataGrid.CaptionVisible = false;
            this.m_dataGrid.DataMember = "";
            this.m_dataGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.m_dataGrid, "m_dataGrid");
            this.m_dataGrid.Name = "m_dataGrid";
            this.m_dataGrid.PreferredColumnWidth = 200;
            this.m_dataGrid.PreferredRowHeight = 30;
            this.m_dataGrid.RowHeadersVisible = false;
            this.m_dataGrid.RowHeaderWidth = 10;
            //
            // m_labelMsg
            //
            resources.ApplyResources(this.m_labelMsg, "m_labelMsg");
            this.m_labelMsg.Name = "m_labelMsg";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // aaFontMappingDialog
            //
            this.AcceptButton = this.m_btnOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_btnCancel;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_labelMsg);
            this.Controls.Add(this.m_dataGrid);
            this.Controls.Add(this.m_checkBoxSave);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "aaFontMappingDialog";
            ((System.ComponentModel.ISupportInitialize)(this.m_dataGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Methods
        public System.Collections.SortedList TextFontMappingList
        {
            get
            {
                return m_textFontMappingList;
            }
        }

        public System.Collections.ArrayList FontMappingList
        {
            set
            {
                // If the same list is assigned again, the field is nulled first so that Clear does
                // not empty the caller's list before it is rebound.
                if (m_fontMappingList == value)
                {
                    m_fontMappingList = null;
                }
                // Tears down the old styles, takes the new list and rebuilds the grid style bound
                // to it.
                Clear();
                m_fontMappingList = value;
                PopulateDataGrid();
            }
            get
            {
                return m_fontMappingList;
            }
        }
        /// <summary>
        /// Reflects the checkbox directly, so its value is read live rather than stored.
        /// </summary>
        public bool IsSaveFontMapping
        {
            get
            {
                return m_checkBoxSave.Checked;
            }
        }

        /// <summary>
        /// Builds a fresh table style for each binding. DataGrid matches a table style to an
        /// ArrayList source by the mapping name "ArrayList".
        /// </summary>
        void CreateDataGridStyle()
        {
            // setup the data grid mapping
            m_tableStyle = new DataGridTableStyle();
            if (m_tableStyle != null)
            {
                m_tableStyle.MappingName = "ArrayList";
                m_tableStyle.PreferredRowHeight = 25;

                // create no active cell column.								
                DataGridNoActiveCellColumn unsupportedFontColumn = new DataGridNoActiveCellColumn(0);
                // Column mapping names must match the aaFontMapping property names, or the grid
                // shows no data in that column.
                unsupportedFontColumn.MappingName = "UnsupportedFont";
                unsupportedFontColumn.HeaderText = aaGraphicEditorResource.GetString("FontMappingDialog.UnsupportedFont");
                unsupportedFontColumn.Width = 186;
                unsupportedFontColumn.Alignment = HorizontalAlignment.Center;
                unsupportedFontColumn.ReadOnly = true;
                m_tableStyle.GridColumnStyles.Add(unsupportedFontColumn);

                DataGridFontEditBoxColumn mappedFontColumn = new DataGridFontEditBoxColumn();
                // Gets the list as it stands when the style is built, so PopulateDataGrid must
                // follow any change of m_fontMappingList.
                mappedFontColumn.FontMappingList = m_fontMappingList;
                mappedFontColumn.MappingName = "MappedFont";
                mappedFontColumn.HeaderText = aaGraphicEditorResource.GetString("FontMappingDialog.MappedFont");
                mappedFontColumn.Width = 187;
                mappedFontColumn.Alignment = HorizontalAlignment.Center;
                // Unlike the read-only first column, the mapped-font column is left editable.
                mappedFontColumn.m_readOnly = false;
                //add the textbox column to the grid
                m_tableStyle.GridColumnStyles.Add(mappedFontColumn);

                m_tableStyle.AllowSorting = false;
                m_tableStyle.RowHeadersVisible = false;
            }

        }

        /// <summary>
        /// Replaces any previous table style with the new one and then binds the current list,
        /// which may be null.
        /// </summary>
        void PopulateDataGrid()
        {
            // set up the style of the grid
            CreateDataGridStyle();

            // clear the table styles, and reset
            m_dataGrid.TableStyles.Clear();
            m_dataGrid.TableStyles.Add(m_tableStyle);

            // bind the arraylist to the data grid
            m_dataGrid.DataSource = m_fontMappingList;

        }


        /// <summary>
        /// Reads the XML into rows, and outside edit mode also into the sorted list. An empty
        /// string leaves the list empty.
        /// </summary>
        void LoadXml(string sXml, bool bEditFontMapping)
        {
            if (sXml == "")
            {
                return ;
            }

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, parsing does not fetch external DTDs or entities.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(sXml);

            //Get Registed List
            string sUnsupportedFontPath = "//UnsupportedFont";
            // Matches UnsupportedFont elements at any depth. For <UnsupportedFont
            // Name="A"><MappedFont>B</MappedFont></UnsupportedFont>, the row gets UnsupportedFont
            // "A" and MappedFont "B". Each node needs a Name attribute and a first child, since
            // both are read without checks.
            XmlNodeList nodeFontMappingList = xmlDoc.SelectNodes(sUnsupportedFontPath);

            // if there is no unsupported font, then return the null string
            if (nodeFontMappingList != null)
            {

                for (int i = 0 ; i < nodeFontMappingList.Count ; i++)
                {
                    // get each unsupported font mapping node in the xml string.
                    XmlNode node = nodeFontMappingList[i];

                    // get the name of the unsupported font
                    string unsupportedFont = node.Attributes["Name"].Value;

                    // dissect the child node for mapped font
                    XmlNode childNode = node.FirstChild;

                    // create the font list box item and set the variables
                    aaFontMapping fontMapping = new aaFontMapping();
                    // The mapped font is taken from the InnerText of the node's first child,
                    // whatever that child's element name is.
                    fontMapping.UnsupportedFont = unsupportedFont;

                    // get the name of the mapped font
                    string mappedFont = childNode.InnerText;
                    fontMapping.MappedFont = mappedFont;

                    // add font mapping to the list
                    m_fontMappingList.Add(fontMapping);

                    // if it is not edit font mapping then add the unsupported font and mapped font to 
                    // sorted list
                    if (!bEditFontMapping)
                    {
                        // add the item to the sroted list
                        if (!m_textFontMappingList.ContainsKey(unsupportedFont))
                        {
                            // The grid list keeps every duplicate name, but the sorted list keeps
                            // only the first mapping seen for each unsupported font.
                            aaTextFontMapping textFontMapping = new aaTextFontMapping();
                            textFontMapping.MappedFont = mappedFont;
                            m_textFontMappingList.Add(unsupportedFont, textFontMapping);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes the current rows in the shape LoadXml reads: an XML declaration and an
        /// UnsupportedFonts root with one UnsupportedFont element per row. Edits made in the grid
        /// therefore round-trip. A null or empty list returns "".
        /// </summary>
        public string SaveXml()
        {
            if (m_fontMappingList != null)
            {
                if (m_fontMappingList.Count > 0)
                {
                    XmlDocument xmlDoc = new XmlDocument();

                    XmlNode xmlNodeVersion = xmlDoc.CreateXmlDeclaration("1.0", "utf-8", "");
                    xmlDoc.AppendChild(xmlNodeVersion);
                    XmlNode xmlNode = xmlDoc.CreateNode(XmlNodeType.Element, "", "UnsupportedFonts", "");
                    xmlDoc.AppendChild(xmlNode);

                    if (m_fontMappingList != null)
                    {
                        for (int i = 0 ; i < m_fontMappingList.Count ; i++)
                        {
                            XmlNode fontMappingNode = xmlDoc.CreateNode(XmlNodeType.Element, "", "UnsupportedFont", "");
                            aaFontMapping fontMapping = m_fontMappingList[i] as aaFontMapping;
                            XmlAttribute xmlAttr = xmlDoc.CreateAttribute("Name");
                            xmlAttr.Value = fontMapping.UnsupportedFont;
                            fontMappingNode.Attributes.SetNamedItem(xmlAttr);

                            XmlNode mappedFontNode = xmlDoc.CreateNode(XmlNodeType.Element, "", "MappedFont", "");
                            mappedFontNode.InnerText = fontMapping.MappedFont;
                            fontMappingNode.AppendChild(mappedFontNode);
                            xmlNode.AppendChild(fontMappingNode);
                        }
                    }

                    return xmlDoc.OuterXml;
                }
            }
            return "";
        }

        /// <summary>
        /// Merges the mappings from sXml after this dialog's own mappings under the single
        /// UnsupportedFonts root. There is no duplicate check, so a font present in both appears
        /// twice. If either side is empty, the other string is returned unchanged.
        /// </summary>
        public string AppendFontMappingXmlData(string sXml)
        {
            string sEntireXml = SaveXml();
            if (sXml == "")
            {
                return sEntireXml;
            }
            if (sEntireXml == "")
            {
                return sXml;
            }

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(sEntireXml);
            string sUnsupportedFontsPath = "//UnsupportedFonts";
            // SaveXml always creates this root, so this node is found whenever the method reaches
            // this point.
            System.Xml.XmlNode unsupportedFontList = xmlDoc.SelectSingleNode(sUnsupportedFontsPath);

            XmlDocument appendedXmlDoc = new XmlDocument();
            appendedXmlDoc.XmlResolver = null;
            appendedXmlDoc.LoadXml(sXml);
            //Get the list
            string sUnsupportedFontPath = "//UnsupportedFont";
            XmlNodeList nodeFontMappingList = appendedXmlDoc.SelectNodes(sUnsupportedFontPath);

            if (nodeFontMappingList != null && unsupportedFontList != null)
            {
                for (int i = 0 ; i < nodeFontMappingList.Count ; i++)
                {
                    XmlNode node = nodeFontMappingList[i];
                    string unsupportedFontName = node.Attributes["Name"].Value;
                    XmlNode childNode = node.FirstChild;
                    string mappedFontName = childNode.InnerText;

                    XmlNode fontMappingNode = xmlDoc.CreateNode(XmlNodeType.Element, "", "UnsupportedFont", "");
                    XmlAttribute xmlAttr = xmlDoc.CreateAttribute("Name");
                    xmlAttr.Value = unsupportedFontName;
                    fontMappingNode.Attributes.SetNamedItem(xmlAttr);

                    XmlNode mappedFontNode = xmlDoc.CreateNode(XmlNodeType.Element, "", "MappedFont", "");
                    mappedFontNode.InnerText = mappedFontName;
                    fontMappingNode.AppendChild(mappedFontNode);
                    unsupportedFontList.AppendChild(fontMappingNode);
                }
            }

            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Stores the XML string as bytes under the "FontMapping" key. Nothing is written for a
        /// null configuration or an empty string.
        /// </summary>
        public void SaveToGalaxy(IGalaxyConfiguration gf, string sXml)
        {
            if (gf != null)
            {
                if (sXml != "")
                {
                    MemoryStream sourceStream = new MemoryStream();
                    BinaryWriter binFile = new BinaryWriter(sourceStream);
                    // BinaryWriter.Write(string) writes a length prefix followed by UTF-8 bytes,
                    // so the stored data must be read back with BinaryReader.ReadString.
                    binFile.Write(sXml);

                    byte[] buffer = sourceStream.ToArray();
                    binFile.Close();

                    gf.SetGalaxyData("FontMapping", buffer);
                }
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Only closes the dialog. The button's DialogResult of Cancel is what reaches the caller
        /// of ShowDialog.
        /// </summary>
        private void m_btnCancel_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only closes the dialog. The button's DialogResult of OK tells the caller to read
        /// FontMappingList or SaveXml.
        /// </summary>
        private void m_btnOK_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        #endregion
    }

    /// <summary>
    /// One grid row. Its property names are the MappingName values of the two column styles.
    /// </summary>
    public class aaFontMapping
    {
        #region Member Variables

        private string m_mappedFont;
        private string m_unsupportedFont;
        #endregion

        public string UnsupportedFont
        {
            get
            {
                return m_unsupportedFont;
            }
            set
            {
                m_unsupportedFont = value;
            }
        }

        public string MappedFont
        {
            get
            {
                return m_mappedFont;
            }
            set
            {
                m_mappedFont = value;
            }
        }
    }
}
