/*
 * Edits a combo box element's drop-down style and optional maximum text length for a combo box
 * animation. Initialize fills the style list and applies the read-only and enum-list locks,
 * LoadGraphicElementData copies the element's style and length into the inputs, and
 * SaveGraphicElementData writes them back. Both load and save skip elements that are not online,
 * leaving their stored values untouched. ListType must be set before Initialize, because
 * Initialize reads it once to decide whether the style list is locked. The checkbox and selection
 * handlers keep the length input enabled only where a length can be saved.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public partial class ComboBoxCommonControl : aaAnimationControl
    {
        /// <summary>
        /// Controls whether style editing applies: ListEnum locks the list at index 2 and makes
        /// load and save skip the style and length fields, except that save forces DropDownList.
        /// </summary>
        private aaAnimationDataType m_listType = aaAnimationDataType.ListStatic;

        public ComboBoxCommonControl()
        {
            InitializeComponent();
            // Reads the text box's window value at index -16 and writes it back with bit 0x2000
            // added; reading Handle creates the text box window if it does not exist yet.
            // Initialize repeats the same step.
            int ExtendedStyles = Win32.GetWindowLong((int)m_textMaxLen.Handle,
                                                     -16);
            Win32.SetWindowLong((int)m_textMaxLen.Handle,
                                -16,
                                ExtendedStyles | 0x2000);
        }

        public aaAnimationDataType ListType
        {
            get { return m_listType; }
            set { m_listType = value; }
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            int ExtendedStyles = Win32.GetWindowLong((int)m_textMaxLen.Handle,
                                                     -16);
            Win32.SetWindowLong((int)m_textMaxLen.Handle,
                                -16,
                                ExtendedStyles | 0x2000);
            // Enum.GetValues returns values in numeric order, so each item index equals its
            // ComboBoxStyle value (Simple 0, DropDown 1, DropDownList 2); load and save cast
            // between SelectedIndex and DropDownType on that basis.
            foreach (ComboBoxStyle item in Enum.GetValues(typeof(ComboBoxStyle)))
            {
                string strStyleName = "ComboBoxStyle." + item.ToString();
                // A resource caption is used when one exists, otherwise the enum name, so the list
                // always has one entry per style.
                string strItemDescription = aaGraphicEditorResource.GetString(strStyleName);
                if (!string.IsNullOrEmpty(strItemDescription))
                {
                    m_comboType.Items.Add(strItemDescription);
                }
                else
                {
                    m_comboType.Items.Add(item.ToString());
                }
            }
            if (m_listType == aaAnimationDataType.ListEnum)
            {
                // for enum list, the default style is drop down list and not editable
                m_comboType.SelectedIndex = 2;
                m_comboType.Enabled = false;
            }
            // Setting SelectedIndex above already fired the selection handler, which disables the
            // checkbox for index 2; this call then brings the text box into line with the
            // checkbox.
            UpdateMaxLenEnabled();
            // The read-only lock runs last so that it overrides any enabling done above.
            if(m_animationEditor != null && m_animationEditor.IsReadOnly )
            {
                m_comboType.Enabled = false;
                m_btnMaxLength.Enabled = false;
                m_textMaxLen.ReadOnly = true;
            }
        }

        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            base.LoadGraphicElementData(graphicElement);

            aaComboBox comboBox = graphicElement as aaComboBox;
            // For an element that is not online, all three inputs are disabled and nothing is
            // loaded.
            if (comboBox.ControlState != ControlState.OnLine)
            {
                m_comboType.Enabled = false;
                m_btnMaxLength.Enabled = false;
                m_textMaxLen.Enabled = false;
                return;
            }

            if (m_listType != aaAnimationDataType.ListEnum)
            {
                // Valid because item index and enum value match; this also fires the selection
                // handler.
                m_comboType.SelectedIndex = (int)(comboBox.DropDownType);
                if (comboBox.DropDownType != ComboBoxStyle.DropDownList)
                {
                    // A stored length of 0 shows as unchecked and empty; a stored 20 checks the
                    // box and shows "20".
                    if (comboBox.MaxLength != 0)
                    {
                        m_btnMaxLength.Checked = true;
                        m_textMaxLen.Enabled = true;
                        m_textMaxLen.Text = comboBox.MaxLength.ToString();
                    }
                    else
                    {
                        m_btnMaxLength.Checked = false;
                        m_textMaxLen.Enabled = false;
                        m_textMaxLen.Clear();
                    }
                }
                else
                {
                    m_btnMaxLength.Checked = false;
                    m_textMaxLen.Enabled = false;
                    m_textMaxLen.Clear();
                }
            }
        }

        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            base.SaveGraphicElementData(graphicElement);

            aaComboBox comboBox = graphicElement as aaComboBox;
            // Do not save anything if it is offline.
            if (comboBox.ControlState != ControlState.OnLine)
            {
                return;
            }
            if (m_listType != aaAnimationDataType.ListEnum)
            {
                // Reverses the cast done on load, for example index 1 becomes DropDown.
                comboBox.DropDownType = (ComboBoxStyle)m_comboType.SelectedIndex;
                if (comboBox.DropDownType != ComboBoxStyle.DropDownList)
                {
                    // Starts at 0, so an unchecked box or text that cannot be parsed saves 0,
                    // which load then shows as unchecked.
                    int MaxLen = 0;
                    if (m_btnMaxLength.Checked)
                    {
                        try
                        {
                            // Parses in base 10, so "12" gives 12; text that fails to convert,
                            // such as "abc", throws, and the catch keeps 0.
                            MaxLen = Convert.ToInt32(m_textMaxLen.Text, 10);
                        }
                        catch
                        {
                            MaxLen = 0;
                        }
                    }
                    comboBox.MaxLength = MaxLen;
                }
            }
            else
            {
                // For enum lists only the style is written, forced to DropDownList to match the
                // index locked in Initialize; MaxLength is left as it was.
                comboBox.DropDownType = ComboBoxStyle.DropDownList;
            }
        }

        private void m_btnMaxLength_CheckedChanged(object sender, EventArgs e)
        {
            UpdateMaxLenEnabled();
        }

        private void UpdateMaxLenEnabled()
        {
            // The text box is usable only when the checkbox is both enabled and checked, so
            // disabling the checkbox for DropDownList or read-only mode disables the text box too.
            this.m_textMaxLen.Enabled = this.m_btnMaxLength.Enabled && this.m_btnMaxLength.Checked;
        }

        private void m_comboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_animationEditor != null && !m_animationEditor.IsReadOnly)
            {
                // Index 2 is DropDownList, for which save ignores the length, so the checkbox is
                // turned off; the read-only check stops this from undoing the lock set in
                // Initialize.
                m_btnMaxLength.Enabled = m_comboType.SelectedIndex != 2;
                UpdateMaxLenEnabled();
            }
        }
    }
}
