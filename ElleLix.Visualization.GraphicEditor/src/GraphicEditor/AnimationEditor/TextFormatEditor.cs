/*
 * Edits the text format of a text, text box or group element on a cloned TextFormatInfo, so the
 * element changes only when SaveGraphicElementData is called. LoadGraphicElementData clones the
 * info, fills the style combo from the editor form's format style collection and then shows the
 * info in the controls. In the style combo, the first entry stands for a plain format string, the
 * second for a built-in type chosen in the type combo, and any further entries for named custom
 * styles. Each selection change copies all controls back into the clone and recomputes which
 * controls are visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.TextFormatter;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor
{
    /// <summary>
    /// A user control for adjusting text formatting
    /// </summary>
    public partial class TextFormatEditor : UserControl
    {
        /// <summary>
        /// Working copy edited by the controls; it is only set when LoadGraphicElementData receives
        /// a supported element.
        /// </summary>
        private TextFormatInfo textFormatInfo;
        /// <summary>
        /// True while ShowTextFormatterInfo fills the controls, so the SelectedIndexChanged
        /// handlers do not copy half-filled controls back into textFormatInfo.
        /// </summary>
        private bool initializing;
        /// <summary>
        /// Taken from the editor form in PopulateFormatStyles; it keeps an earlier value when no
        /// form is found.
        /// </summary>
        private FormatStyleCollection formatStyleCollection;

        /// <summary>
        /// Initialize the format types combo.
        /// </summary>
        public TextFormatEditor()
        {
            // The six type entries added next must follow the enum order, because type combo index
            // i is stored as ETextFormatType value i + 1 and read back as value minus 1; the fifth
            // entry, index 4, becomes value 5.
            InitializeComponent();

            // Setup format style
            comboBoxFormatTypes.Items.Add(aaGraphicEditorResource.GetString("TextFormatterType.Real"));
            comboBoxFormatTypes.Items.Add(aaGraphicEditorResource.GetString("TextFormatterType.FixedDecimal"));
            comboBoxFormatTypes.Items.Add(aaGraphicEditorResource.GetString("TextFormatterType.Integer"));
            comboBoxFormatTypes.Items.Add(aaGraphicEditorResource.GetString("TextFormatterType.Exponential"));
            comboBoxFormatTypes.Items.Add(aaGraphicEditorResource.GetString("TextFormatterType.Hex"));
            comboBoxFormatTypes.Items.Add(aaGraphicEditorResource.GetString("TextFormatterType.Binary"));

        }

        #region Graphic element data

        /// <summary>
        /// Load TextFormatter info from the passed graphic element and populate the
        /// dialog fields accordingly.
        /// </summary>
        /// <param name="graphicElement">
        /// An aaGraphicElement object containing the text format to be edited by the dialog.
        /// </param>
        public void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            //clone data so we won't affect the client data if cancel operation occurs.
            if (graphicElement is aaText)
            {
                // For aaText the format string slot holds the element's Text, which is what the
                // text box edits.
                aaText text = graphicElement as aaText;
                this.textFormatInfo = text.TextFormatInfo.Clone();
                this.textFormatInfo.FormatString = text.Text;
            }
            else if (graphicElement is aaTextBox)
            {
                aaTextBox text = graphicElement as aaTextBox;
                this.textFormatInfo = text.TextFormatInfo.Clone();
            }
            else if (graphicElement is aaGroup 
                && (!(graphicElement is aaPath)))
            {
                // aaPath is excluded even though it passes the aaGroup test; any other element
                // type leaves textFormatInfo as it was.
                aaGroup group = graphicElement as aaGroup;
                this.textFormatInfo = group.TextFormatInfo.Clone();
            }
           
            //populate control contents.
            this.PopulateFormatStyles(graphicElement);
            // The styles are listed first because showing a custom style selects its name in the
            // style combo, which must already hold that name.
            this.ShowTextFormatterInfo();
        }

        /// <summary>
        /// Save TextFormatter info to the passed graphic element
        /// </summary>
        /// <param name="graphicElement">An aaGraphicElement object that was edited</param>
        public void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            // Pulls the latest control values into the clone before it is handed to the element.
            this.SaveTextFormatterInfo();
            if (graphicElement is aaText)
            {
                aaText text = graphicElement as aaText;
                // For aaText the edited string becomes the element's Text, while the info handed
                // over keeps the element's existing FormatString.
                string originText = this.textFormatInfo.FormatString;
                this.textFormatInfo.FormatString = text.TextFormatInfo.FormatString;
                text.TextFormatInfo = this.textFormatInfo;
                text.Text = originText;
            }
            else if (graphicElement is aaTextBox)
            {
                aaTextBox text = graphicElement as aaTextBox;
                text.TextFormatInfo = this.textFormatInfo;
                // For aaTextBox the format string is also copied to TextFormat.
                text.TextFormat = this.textFormatInfo.FormatString;
            }
            else if (graphicElement is aaGroup
                && (!(graphicElement is aaPath)))
            {
                aaGroup group = graphicElement as aaGroup;
                group.TextFormatInfo = this.textFormatInfo;
            }
        }
        #endregion

        #region Controls

        private void TextFormatEditor_Load(object sender, EventArgs e)
        {
        }

        private void comboBoxFormatStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignored while initializing; otherwise all controls are saved, not only the combo
            // that changed.
            if (!this.initializing)
            {
                this.SaveTextFormatterInfo();
                this.CheckControlVisibility();
            }
        }

        private void comboBoxFormatTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.initializing)
            {
                this.SaveTextFormatterInfo();
                this.CheckControlVisibility();
            }
        }
        #endregion

        #region Settings
        /// <summary>
        /// Show textFormatter info in all the controls
        /// </summary>
        private void ShowTextFormatterInfo()
        {
            this.initializing = true;
            // Format Style combo
            if (this.textFormatInfo.FormatType == ETextFormatType.eFormatString)
            {
                // Format string mode puts both combos on their first entry.
                this.comboBoxFormatStyles.SelectedIndex = 0;
                this.comboBoxFormatTypes.SelectedIndex = 0;
            }
            else if (this.textFormatInfo.FormatType != ETextFormatType.eCustomStyle)
            {
                this.comboBoxFormatStyles.SelectedIndex = 1;
                // Built-in types map back to the type combo, for example value 1 to index 0.
                this.comboBoxFormatTypes.SelectedIndex = (int)this.textFormatInfo.FormatType - 1;
            }
            else
            {
                // A custom style is selected by its name; if the id is not in the collection, or
                // no collection is loaded, the style combo keeps its current selection.
                if (this.formatStyleCollection != null)
                {
                    ElleLix.Visualization.TextFormatter.FormatStyleInfo styleInfo =
                        this.formatStyleCollection.GetformatStyleById(this.textFormatInfo.FormatStyleId, false);
                    if (styleInfo != null)
                    {
                        this.comboBoxFormatStyles.SelectedItem = styleInfo.FormatName;
                    }
                }
            }
            this.textBoxFormatString.Text = this.textFormatInfo.FormatString;

            // FixedWidth
            this.checkBoxFixedWidth.Checked = this.textFormatInfo.FixedWidth;
            // Precision
            this.numericUpDownPrecision.Text =
                this.textFormatInfo.Precision.ToString(CultureInfo.CurrentCulture);
            // Range
            this.numericUpDownFrom.Text =
                this.textFormatInfo.BitsRange.Start.ToString(CultureInfo.CurrentCulture);
            this.numericUpDownTo.Text =
                this.textFormatInfo.BitsRange.End.ToString(CultureInfo.CurrentCulture);

            this.initializing = false;
            this.CheckControlVisibility();
        }

        private void CheckControlVisibility()
        {
            //Formatting is custom, change the layout.
            bool visible = true;
            // A custom style hides every format control, leaving only the style combo.
            if (textFormatInfo.FormatType == ETextFormatType.eCustomStyle)
                visible = false;

            // Format string mode shows only the text box; each built-in type shows the type combo
            // and the fixed width box instead.
            this.textBoxFormatString.Visible = visible 
                && this.textFormatInfo.FormatType == ETextFormatType.eFormatString;
            this.comboBoxFormatTypes.Visible = visible 
                && this.textFormatInfo.FormatType != ETextFormatType.eFormatString;
            this.checkBoxFixedWidth.Visible = visible 
                && this.textFormatInfo.FormatType != ETextFormatType.eFormatString;
            // Precision is shown only for eFixedDegree and eExponential, and the bit range only
            // for eHex and eBin.
            this.labelPrecision.Visible = this.numericUpDownPrecision.Visible = visible && (
                this.textFormatInfo.FormatType == ETextFormatType.eFixedDegree
                || this.textFormatInfo.FormatType == ETextFormatType.eExponential);
            this.numericUpDownFrom.Visible =
            this.numericUpDownTo.Visible = this.labelFrom.Visible =
                this.labelTo.Visible = visible && (
                this.textFormatInfo.FormatType == ETextFormatType.eHex
                || this.textFormatInfo.FormatType == ETextFormatType.eBin);
        }


        /// <summary>
        /// Save textFormatter info from all the controls
        /// </summary>
        private void SaveTextFormatterInfo()
        {
            // Format style combo
            if (this.comboBoxFormatStyles.SelectedIndex == 0)
            {
                this.textFormatInfo.FormatType = ETextFormatType.eFormatString;
            }
            else if (this.comboBoxFormatStyles.SelectedIndex == 1)
            {
                // With no type selected, the first one is picked. Setting SelectedIndex raises
                // SelectedIndexChanged, which runs this method once more with index 0 before this
                // call carries on.
                if (this.comboBoxFormatTypes.SelectedIndex < 0)
                {
                    this.comboBoxFormatTypes.SelectedIndex = 0;
                }
                // For example, type index 2 is stored as value 3.
                this.textFormatInfo.FormatType = (ETextFormatType)(ushort)(this.comboBoxFormatTypes.SelectedIndex + 1);
            }
            else
            {
                this.textFormatInfo.FormatType = ETextFormatType.eCustomStyle;
                // FormatStyleId keeps its old value when the selected name is not found in the
                // collection.
                if (this.formatStyleCollection != null)
                {
                    ElleLix.Visualization.TextFormatter.FormatStyleInfo styleInfo =
                        this.formatStyleCollection.GetformatStyleByName((string)comboBoxFormatStyles.SelectedItem);
                    if (styleInfo != null)
                    {
                        this.textFormatInfo.FormatStyleId = styleInfo.FormatId;
                    }
                }
            }
            this.textFormatInfo.FormatString = this.textBoxFormatString.Text;

            // FixedWidth
            this.textFormatInfo.FixedWidth = this.checkBoxFixedWidth.Checked;
            // Range
            BitsRange range = new BitsRange();
            // TryParse uses the current culture, matching the ToString calls in
            // ShowTextFormatterInfo; text that does not parse as Int16 gives 0. The designer
            // limits both range boxes to 0 to 31 and precision to 0 to 8.
            Int16.TryParse(this.numericUpDownFrom.Text, out range.Start);
            Int16.TryParse(this.numericUpDownTo.Text, out range.End);
            this.textFormatInfo.BitsRange = range;
            // Precision
            Int16 precision;
            Int16.TryParse(this.numericUpDownPrecision.Text, out precision);
            this.textFormatInfo.Precision = precision;
        }

        private void PopulateFormatStyles(aaGraphicElement graphicElement)
        {
            // The explicit cast throws if the host is of another type; a null host gives a null
            // designer and skips the lookup.
            ElleLix.Visualization.GraphicEditor.UIComponents.aaDesignerPanel designer =
                (ElleLix.Visualization.GraphicEditor.UIComponents.aaDesignerPanel)graphicElement.ParentContainer.Host;
                if (designer != null)
                {
                    aaGraphicEditorForm host = designer.Host;
                    if (host != null)
                    {
                        formatStyleCollection = host.formatStyleCollection;
                    }
                }
            // The list is rebuilt on every load: the two fixed entries come first, so custom
            // styles start at index 2, followed by every style name in the collection's
            // enumeration order.
            this.comboBoxFormatStyles.Items.Clear();
            this.comboBoxFormatStyles.Items.Add(aaGraphicEditorResource.GetString("TextFormatter.FormatString"));
            this.comboBoxFormatStyles.Items.Add(aaGraphicEditorResource.GetString("TextFormatter.Custom"));
            if (null != this.formatStyleCollection)
            {
                foreach (KeyValuePair<ushort, FormatStyleInfo> kvPair
                    in this.formatStyleCollection.FormatStyleInfoCollection)
                {
                    this.comboBoxFormatStyles.Items.Add(kvPair.Value.FormatName);
                }
            }
        }
        #endregion

    }
}
