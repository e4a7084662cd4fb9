using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class implements an Animation Control for editing
    /// disable animation.
    /// </summary>
    public class aaDisableBinaryControl : aaBinaryControl
    {
        #region Private Members 

        /// <summary>
        /// Instance of Disable Animation Class
        /// </summary>
        private aaDisableAnimation m_disableAnimation;
        /// <summary>
        /// Instance of GraphicElement
        /// </summary>
        private ElleLix.Visualization.GraphicLibrary.aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Instace of DisablePagePreference
        /// </summary>
        private ElleLix.Visualization.GraphicEditor.aaDisablePagePreferences m_DisablePagePreference;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label label1;
        private RadioButton m_radioButtonFalse;
        private RadioButton m_radioButtonTrue; 

         # endregion Private Members

        #region Public Functions

        /// <summary>
        /// Default Constructor
        /// </summary>
        public aaDisableBinaryControl()
        {
            // The Load handler depends on Initialize having already set the animation. If Load
            // fires first, no session preferences are picked up.
            InitializeComponent();
            this.Load += new EventHandler(aaDisableBinaryControl_Load);
        }

        /// <summary>
        /// Creating instance of DisablePageSessionVariables when control is Loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void aaDisableBinaryControl_Load(object sender, EventArgs e)
        {
            if (m_disableAnimation != null)
            {
                // Preferences live in the graphic element's shared ambient data, so the splitter
                // layout carries over when the page reopens in the same session.
                m_GraphicElement = (m_disableAnimation as aaAnimation).GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    m_DisablePagePreference = m_GraphicElement.SharedAmbientData.GetData(
                    aaSharedAmbientData.aaSharedDataKey.DisablePagePreferences) as ElleLix.Visualization.GraphicEditor.aaDisablePagePreferences;
                    // When none are stored yet, a default object is created and kept for
                    // SaveVariables to update.
                    if (m_DisablePagePreference == null)
                    {
                        m_DisablePagePreference = new ElleLix.Visualization.GraphicEditor.aaDisablePagePreferences();
                        if (m_DisablePagePreference != null)
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.DisablePagePreferences,
                                m_DisablePagePreference);
                    }
                }
            }
        }

        /// <summary>
        /// Initialize method
        /// </summary>
        /// <param name="animationEditor">Animation Editor object that hosts this control.</param>
        /// <param name="animation">Animation object of the proper type that this control edits.</param>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // A null editor makes the whole call a no-op and leaves the control unbound.
            if (animationEditor != null)
            {
                // Pass this call on to our base class, then store some references to our strongly typed class
                base.Initialize(animationEditor, animation);
                m_disableAnimation = animation as aaDisableAnimation;
                m_expressionEdit.Initialize(animationEditor, animation);
                // A read-only editor disables every child control, so nothing can be changed.
                if (m_animationEditor.IsReadOnly)
                {
                    this.Enabled = false;
                }
            }
        }

        /// <summary>
        /// This method causes this instance of UserControl to load the data from the animation object
        /// and load it into the Animation Grid
        /// </summary>
        public override void LoadData()
        {
            // Without a disable animation nothing is loaded, and the radio buttons keep their
            // designer state.
            if (m_disableAnimation == null)
                return;

            if (m_expressionEdit != null)
            {
                m_expressionEdit.LoadData(m_disableAnimation.Expression);
            }
            // Exactly one radio button ends up checked, matching DisabledState.
            if (m_disableAnimation.DisabledState)
            {
                m_radioButtonTrue.Checked = true;
            }
            else
            {
                m_radioButtonFalse.Checked = true;
            }

            // Loading the Disable Page Preference from the SessionVariables object. By doing so,
            // retains the same Page UI when the Disable Page is re launched in the same session.
            if (m_DisablePagePreference != null)
            {
                int i = m_DisablePagePreference.SplitDistance;
                // Zero means no distance was recorded yet, so the designer layout is kept.
                if ( i > 0)
                {
                    try
                    {
                        // SplitContainer rejects a distance outside its panel limits, for example
                        // after the control was made smaller. The error is logged and the current
                        // layout kept.
                        m_splitContainer.SplitterDistance = i;
                    }
                    catch (Exception e)
                    {
                        string Error = string.Format("Error: Disable animation session variable settings " +
                            "failed for the following reason: '{0}'", e.ToString());
                        ElleLix.Diagnostics.Logger.LogError(Error);
                    }
                }
            }
        }


        /// <summary>
        /// This method causes this instance of UserControl to save the data that it currently
        /// has to an animation object.
        /// </summary>
        public override void SaveData()
        {
            if (m_disableAnimation == null)
                return;
            if (m_expressionEdit != null)
            {
                m_expressionEdit.SaveData(m_disableAnimation.Expression);
            }
            // DisabledState is true only when the True button is checked. Any other state saves
            // false.
            m_disableAnimation.DisabledState = m_radioButtonTrue.Checked;
        }

        /// <summary>
        /// Saves the Disable Page Session variables to SessionVariableObject
        /// </summary>
        public override void SaveVariables()
        {
            // Nothing is saved if Load never found a graphic element.
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                    return;
                if (m_DisablePagePreference == null)
                    m_DisablePagePreference = new ElleLix.Visualization.GraphicEditor.aaDisablePagePreferences();
                if (m_DisablePagePreference != null)
                {
                    // The preference object is stored and then given the current splitter
                    // distance, which LoadData restores on the next open.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.DisablePagePreferences,
                        m_DisablePagePreference);
                    m_DisablePagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        /// <summary>
        /// This method is called when we want to update the error status of the expression.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            if (m_expressionEdit != null)
            {
                m_expressionEdit.UpdateErrorStatus();
            }
        }

        #endregion Public Functions

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        #endregion
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaDisableBinaryControl));
            this.label1 = new System.Windows.Forms.Label();
            this.m_radioButtonTrue = new System.Windows.Forms.RadioButton();
            this.m_radioButtonFalse = new System.Windows.Forms.RadioButton();
            this.m_bottomHostPanel.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.m_radioButtonFalse);
            this.m_bottomHostPanel.Controls.Add(this.m_radioButtonTrue);
            this.m_bottomHostPanel.Controls.Add(this.label1);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.label1, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioButtonTrue, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioButtonFalse, 0);
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_radioButtonTrue
            // 
            resources.ApplyResources(this.m_radioButtonTrue, "m_radioButtonTrue");
            this.m_radioButtonTrue.Name = "m_radioButtonTrue";
            this.m_radioButtonTrue.TabStop = true;
            this.m_radioButtonTrue.UseVisualStyleBackColor = true;
            // 
            // m_radioButtonFalse
            // 
            resources.ApplyResources(this.m_radioButtonFalse, "m_radioButtonFalse");
            this.m_radioButtonFalse.Name = "m_radioButtonFalse";
            this.m_radioButtonFalse.TabStop = true;
            this.m_radioButtonFalse.UseVisualStyleBackColor = true;
            // 
            // aaDisableBinaryControl
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaDisableBinaryControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
