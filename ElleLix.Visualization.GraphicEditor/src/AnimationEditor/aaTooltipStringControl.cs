/*
 * Edits a tooltip animation's expression in a split layout and keeps the splitter position in a
 * preferences object held in the graphic element's shared ambient data. Initialize binds the
 * animation and the expression editor, the Load handler fetches or creates the preferences object,
 * LoadData fills the editor and restores the splitter, SaveData writes the expression back, and
 * SaveVariables records the splitter position. The splitter is restored only if the Load handler
 * has found preferences before LoadData runs; otherwise that step is skipped.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using Application = System.Windows.Forms.Application;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaTooltipStringControl : aaAnimationControl
    {
        /// <summary>
        /// Set by Initialize; null when the animation passed in is not a tooltip animation, and
        /// then LoadData and SaveData return without doing anything.
        /// </summary>
        private ElleLix.Visualization.GraphicLibrary.aaTooltipAnimation m_tooltipAnimation;
        /// <summary>
        /// Assigned only in the Load handler, so SaveVariables stores nothing if the control has
        /// not loaded yet.
        /// </summary>
        private ElleLix.Visualization.GraphicLibrary.aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Read from or placed into the ambient data under the ExpSessionVariables key; it stays
        /// null until the Load handler finds an element that has ambient data.
        /// </summary>
        private ElleLix.Visualization.GraphicEditor.aaTooltipPagePreferences m_TooltipPagePreference;

        #region Constructor

        public aaTooltipStringControl()
            : base()
        {
            InitializeComponent();
            // Both panels draw a single horizontal line in the theme border colour, framing the
            // expression row and the lower host panel.
            m_borderLinePanel1.PanelBorderStyle = ElleLix.Visualization.GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel1.BorderColor      = ElleLix.Visualization.GraphicEditor.ThemeColor.BorderColor;

            m_borderLinePanel2.PanelBorderStyle = ElleLix.Visualization.GraphicEditor.ColorPicker.aaBorderStyle.HorizontalLine;
            m_borderLinePanel2.BorderColor      = ElleLix.Visualization.GraphicEditor.ThemeColor.BorderColor;

            // The preference lookup is done on Load rather than here, so it reads m_animation as
            // it stands when the control is shown.
            Load += new EventHandler(aaTooltipStringControl_Load);
        }

        void aaTooltipStringControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null)
                {
                    if (m_GraphicElement.SharedAmbientData != null)
                    {
                        // The as cast yields null both when no entry exists and when the entry is
                        // of another type; either way a default object is created and stored in
                        // its place.
                        m_TooltipPagePreference =
                            (m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ExpSessionVariables))
                            as ElleLix.Visualization.GraphicEditor.aaTooltipPagePreferences;

                        if (m_TooltipPagePreference == null)
                        {
                            m_TooltipPagePreference = new ElleLix.Visualization.GraphicEditor.aaTooltipPagePreferences();

                            if (m_TooltipPagePreference != null)
                            {
                                // Save it into ambient data
                                m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ExpSessionVariables, m_TooltipPagePreference);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region public Methods

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_tooltipAnimation = animation as aaTooltipAnimation;
            // The static text button is handed to the expression editor so the two work as one
            // input.
            m_expressionEdit.Initialize(animationEditor, animation, m_staticTextButton);
        }
        /// <summary>
        /// Update controls from model data
        /// </summary>
        public override void LoadData()
        {
            if (null == this.m_tooltipAnimation)
                return;

            aaExpression expression = this.m_tooltipAnimation.Expression;

            // Update tooltip expression
            if (expression != null)
            {
                m_expressionEdit.LoadData(expression);

                // By default, make sure the ExpectedExpressionOrReference is set to be false to be
                // consistent with the aaStaticTextButton that by default set to be IsStaticText
                if (expression.ExpectedExpressionType == ElleLix.Visualization.GraphicLibraryPublic.aaExpressionType.Basic)
                {
                    expression.ExpectedExpressionOrReference = false;
                }
                else
                {
                    expression.ExpectedExpressionOrReference = true;
                }
            }

            if (m_TooltipPagePreference != null)
            {
                int iSplitDistance = m_TooltipPagePreference.SplitDistance;
                // A distance of zero or less counts as not yet saved, so the designer's default
                // layout is left unchanged.
                if (iSplitDistance > 0)
                {
                    // Setting the splitter distance may fail when the container size has not
                    // been set up yet. Thus, we need enclose it in try catch and log the failure.
                    try
                    {
                        // For example, a saved distance of 120 is applied here; if the container
                        // is still too small for it, the exception is caught and logged and
                        // loading continues.
                        m_splitContainer.SplitterDistance = iSplitDistance;
                    }
                    catch (Exception exp)
                    {
                        string sMessage = string.Format("Error: Tooltip animation session variable settings failed for the following reason: '{0}'", exp.ToString());
                        ElleLix.Diagnostics.Logger.LogError(sMessage);
                    }
                }
            }
        }

        /// <summary>
        /// Save the model with the latest data from the controls
        /// </summary>
        public override void SaveData()
        {
            if (null == this.m_tooltipAnimation)
                return;

            // The editor's current text is written into the animation's existing expression object
            // rather than replacing it.
            this.m_expressionEdit.SaveData(
                this.m_tooltipAnimation.Expression);            
        }

        /// <summary>
        /// Creates the preferences object if none was loaded, stores it in ambient data, then
        /// copies the current splitter distance into it for the next LoadData.
        /// </summary>
        public override void SaveVariables()
        {
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData != null)
                {
                    if (m_TooltipPagePreference == null)
                    {
                        m_TooltipPagePreference = new ElleLix.Visualization.GraphicEditor.aaTooltipPagePreferences();
                    }

                    if (m_TooltipPagePreference != null)
                    {
                        // Save it into ambient data
                        m_GraphicElement.SharedAmbientData.SetData(
                            aaSharedAmbientData.aaSharedDataKey.ExpSessionVariables, m_TooltipPagePreference);

                        // The distance is set after SetData, on the same object reference that was
                        // just stored.
                        m_TooltipPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                    }
                }
            }
        }

        /// <summary>
        /// Check various error conditions and update any error indicators as errorProvider
        /// or border highlights accordingly
        /// </summary>
        public override void UpdateErrorStatus()
        {
            m_expressionEdit.UpdateErrorStatus();            
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// Keeps the expression flag in step with the button, using the same rule as LoadData:
        /// static text means false, anything else true.
        /// </summary>
        private void m_staticTextButton_Click(object sender, System.EventArgs e)
        {
            if (m_staticTextButton.IsStaticText == true)
            {
                m_tooltipAnimation.Expression.ExpectedExpressionOrReference = false;
            }
            else
            {
                // To view or modify the expression, make sure it's ConstantorTag value is turned off
                m_tooltipAnimation.Expression.ExpectedExpressionOrReference = true;
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaTooltipStringControl));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_staticTextButton = new ElleLix.Visualization.AnimationEditor.aaStaticTextButton();
            this.m_label = new System.Windows.Forms.Label();
            this.m_expressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_borderLinePanel1 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_bottomHostPanel = new System.Windows.Forms.Panel();
            this.m_borderLinePanel2 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_staticTextButton);
            this.m_splitContainer.Panel1.Controls.Add(this.m_label);
            this.m_splitContainer.Panel1.Controls.Add(this.m_expressionEdit);
            this.m_splitContainer.Panel1.Controls.Add(this.m_borderLinePanel1);
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_bottomHostPanel);
            // 
            // m_staticTextButton
            // 
            resources.ApplyResources(this.m_staticTextButton, "m_staticTextButton");
            this.m_staticTextButton.Name = "m_staticTextButton";
            this.m_staticTextButton.Click += new System.EventHandler(this.m_staticTextButton_Click);
            // 
            // m_label
            // 
            resources.ApplyResources(this.m_label, "m_label");
            this.m_label.Name = "m_label";
            // 
            // m_expressionEdit
            // 
            resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
            this.m_expressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_expressionEdit.Expression = "";
            this.m_expressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_expressionEdit.Name = "m_expressionEdit";
            // 
            // m_borderLinePanel1
            // 
            resources.ApplyResources(this.m_borderLinePanel1, "m_borderLinePanel1");
            this.m_borderLinePanel1.GradientStopPosition = 0;
            this.m_borderLinePanel1.Name = "m_borderLinePanel1";
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.m_borderLinePanel2);
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Name = "m_bottomHostPanel";
            // 
            // m_borderLinePanel2
            // 
            resources.ApplyResources(this.m_borderLinePanel2, "m_borderLinePanel2");
            this.m_borderLinePanel2.GradientStopPosition = 0;
            this.m_borderLinePanel2.Name = "m_borderLinePanel2";
            // 
            // aaTooltipStringControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_splitContainer);
            this.Name = "aaTooltipStringControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_bottomHostPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Its SplitterDistance is the value saved and restored through the preferences object.
        /// </summary>
        private SplitContainer m_splitContainer;
        private aaExpressionEdit m_expressionEdit;
        private aaStaticTextButton m_staticTextButton;
        private GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel1;
        /// <summary>
        /// Protected so subclasses can place extra content in the lower half of the split.
        /// </summary>
        protected Panel m_bottomHostPanel;
        private GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel2;
        private Label m_label;
    }
}
