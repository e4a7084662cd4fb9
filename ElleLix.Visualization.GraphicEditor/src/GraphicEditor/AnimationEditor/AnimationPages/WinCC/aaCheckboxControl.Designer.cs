namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    partial class aaCheckboxControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaCheckboxControl));
            this.lblCaption = new System.Windows.Forms.Label();
            this.m_OverrideCaption = new System.Windows.Forms.CheckBox();
            this.m_editExprValue = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.m_textControl = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.m_panelHost.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelHost
            // 
            this.m_panelHost.Controls.Add(this.m_textControl);
            this.m_panelHost.Controls.Add(this.label3);
            this.m_panelHost.Controls.Add(this.label1);
            this.m_panelHost.Controls.Add(this.m_editExprValue);
            this.m_panelHost.Controls.Add(this.lblCaption);
            this.m_panelHost.Controls.Add(this.m_OverrideCaption);
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            // 
            // lblCaption
            // 
            resources.ApplyResources(this.lblCaption, "lblCaption");
            this.lblCaption.Name = "lblCaption";
            // 
            // m_OverrideCaption
            // 
            resources.ApplyResources(this.m_OverrideCaption, "m_OverrideCaption");
            this.m_OverrideCaption.Name = "m_OverrideCaption";
            this.m_OverrideCaption.UseVisualStyleBackColor = true;
            this.m_OverrideCaption.CheckedChanged += new System.EventHandler(this.m_OverrideCaption_CheckedChanged);
            // 
            // m_editExprValue
            // 
            resources.ApplyResources(this.m_editExprValue, "m_editExprValue");
            this.m_editExprValue.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_editExprValue.Expression = "";
            this.m_editExprValue.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_editExprValue.MinimumSize = new System.Drawing.Size(0, 34);
            this.m_editExprValue.Name = "m_editExprValue";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_textControl
            // 
            resources.ApplyResources(this.m_textControl, "m_textControl");
            this.m_textControl.Name = "m_textControl";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // aaCheckboxControl
            // 
            this.HeaderCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("Checkbox.CheckedValue");
            this.Name = "aaCheckboxControl";
            this.ValueCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("Checkbox.Boolean");
            this.m_panelHost.ResumeLayout(false);
            this.m_panelHost.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label lblCaption;
        private System.Windows.Forms.CheckBox m_OverrideCaption;
        private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_editExprValue;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_textControl;
        private System.Windows.Forms.Label label3;
    }
}
