/*
 * Checkbox animation tab that edits the caption override flag, its title expression and, for
 * online elements, the element's plain caption text. It also remembers the splitter position
 * through a preferences object kept in the element's shared ambient data. The Load handler fetches
 * or creates that object, LoadData applies its stored split distance, and SaveVariables stores the
 * current one. The Load event must have run before LoadData for the stored position to be applied,
 * because until then the preferences field is null.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ElleLix.Diagnostics;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.CommonControls;

namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    public partial class aaCheckboxControl : WinCCControlTemplate
    {
        /// <summary>
        /// Set only in the Load handler; SaveVariables does nothing while this is null.
        /// </summary>
        private aaGraphicElement m_GraphicElement = null;

        /// <summary>
        /// Stored under a fixed key in the element's shared ambient data, so other tabs on the same
        /// element get the same object.
        /// </summary>
        private aaCheckBoxControlPagePreferences m_CheckBoxControlPagePreference;

        public aaCheckboxControl()
        {
            InitializeComponent();
            this.Load += aaCheckboxControl_Load;
        }

        void aaCheckboxControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;

                if (m_GraphicElement != null &&
                    m_GraphicElement.SharedAmbientData != null)
                {
                    // The as cast gives null when no entry exists or the entry has another type,
                    // and in either case a new object is created and stored.
                    m_CheckBoxControlPagePreference = m_GraphicElement.SharedAmbientData.GetData(
                        aaSharedAmbientData.aaSharedDataKey.
                        DataKeyCheckBoxControlPagePreference) as
                        aaCheckBoxControlPagePreferences;

                    if (m_CheckBoxControlPagePreference == null)
                    {
                        m_CheckBoxControlPagePreference =
                            new aaCheckBoxControlPagePreferences();

                        if (m_CheckBoxControlPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(
                            aaSharedAmbientData.aaSharedDataKey.
                            DataKeyCheckBoxControlPagePreference,
                            m_CheckBoxControlPagePreference);
                        }
                    }
                }
            }
        }

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            // The title expression editor is bound to the same animation as the base template.
            this.m_editExprValue.Initialize(animationEditor, animation);
            if (m_animationEditor != null && m_animationEditor.IsReadOnly) 
            {
                m_textControl.ReadOnly = true;
                m_OverrideCaption.Enabled = false;
            }
        }

        public override void LoadData()
        {
            base.LoadData();

            aaCheckBoxAnimation checkBoxAnim = m_animation as aaCheckBoxAnimation;
            if (checkBoxAnim == null)
                return;

            m_OverrideCaption.Checked = checkBoxAnim.OverrideCaption;
            // The title expression can be edited only while the override is checked, and the
            // checkbox handler keeps it so.
            m_editExprValue.Enabled = m_OverrideCaption.Checked;
            m_editExprValue.LoadData(checkBoxAnim.TitleExpression);

            // Read and set the window sizes for a checkbox control 
            // anytime a checkbox control animation is loaded.

            if (m_CheckBoxControlPagePreference != null)
            {

                int nSplitDistance = m_CheckBoxControlPagePreference.SplitDistance;
                // A value of 0 or less is treated as no stored position, and the designer layout
                // is kept.
                if (nSplitDistance > 0)
                {
                    try
                    {
                        // The SplitterDistance setter throws for values the container cannot
                        // accept, for example when it is now smaller; the error is logged and the
                        // layout is left as it is.
                        this.m_splitContainer.SplitterDistance = nSplitDistance;
                    }
                    catch (Exception e)
                    {
                        string strSessionVariableError = string.
                            Format("Error: CheckBox Control " +
                            "animation session variable settings " +
                            "failed for the following reason: '{0}'",
                            e.ToString());

                        Logger.LogError(strSessionVariableError);
                    }
                }
            }
        }

        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            base.LoadGraphicElementData(graphicElement);

            aaCheckBox graphicControl = graphicElement as aaCheckBox;
            if (graphicControl == null)
                return;

            // For an element that is not online, the caption box is disabled and left unfilled;
            // save skips such elements as well.
            if (graphicControl.ControlState != ControlState.OnLine)
            {
                m_textControl.Enabled = false;
                return;
            }

            m_textControl.Text = graphicControl.Caption;
        }

        public override void SaveData()
        {
            base.SaveData();

            aaCheckBoxAnimation checkBoxAnim = m_animation as aaCheckBoxAnimation;
            if (checkBoxAnim == null)
                return;

            checkBoxAnim.OverrideCaption = m_OverrideCaption.Checked;
            m_editExprValue.SaveData(checkBoxAnim.TitleExpression);
        }

        public override void SaveVariables()
        {
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }

                // Covers an element whose ambient data was missing when Load ran but is present
                // now.
                if (m_CheckBoxControlPagePreference == null)
                {
                    m_CheckBoxControlPagePreference =
                        new aaCheckBoxControlPagePreferences();
                }

                if (m_CheckBoxControlPagePreference != null)
                {
                    m_GraphicElement.SharedAmbientData.SetData(
                        aaSharedAmbientData.aaSharedDataKey.
                        DataKeyCheckBoxControlPagePreference,
                        m_CheckBoxControlPagePreference);

                    // Records the current splitter position, which LoadData reads back the next
                    // time this tab is loaded.
                    m_CheckBoxControlPagePreference.SplitDistance =
                        this.m_splitContainer.SplitterDistance;
                }
            }
        }

        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            base.SaveGraphicElementData(graphicElement);

            aaCheckBox graphicControl = graphicElement as aaCheckBox;
            if (graphicControl == null)
                return;

            if (graphicControl.ControlState != ControlState.OnLine)
                return;

            // The element's flag is raised only for the duration of the Caption assignment and
            // cleared straight after it.
            graphicControl.m_savingGraphicElementData = true;

            graphicControl.Caption = m_textControl.Text;

            graphicControl.m_savingGraphicElementData = false;
        }

        public override void UpdateErrorStatus()
        {
            base.UpdateErrorStatus();
            this.m_editExprValue.UpdateErrorStatus();
        }

        /// <summary>
        /// Writes the override to the animation at once, toggles the expression editor, and
        /// revalidates it so the error status matches the new enabled state.
        /// </summary>
        private void m_OverrideCaption_CheckedChanged(object sender, EventArgs e)
        {
            aaCheckBoxAnimation checkBoxAnim = m_animation as aaCheckBoxAnimation;
            if (checkBoxAnim != null)
            {
                checkBoxAnim.OverrideCaption = m_OverrideCaption.Checked;
            }
            m_editExprValue.Enabled = m_OverrideCaption.Checked;
            m_editExprValue.ValidateExpression();
        }

    }
}
