namespace ElleLix.Visualization.AnimationEditor
{
    partial class aaHyperlinkStringControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaHyperlinkStringControl));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.m_staticTextButton = new aaStaticTextButton();
            this.m_label = new System.Windows.Forms.Label();
            this.m_expressionEdit = new aaExpressionEdit();
            this.m_borderLinePanel1 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_bottomHostPanel = new System.Windows.Forms.Panel();
            this.m_borderLinePanel2 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_shortcutControl = new aaShortcutControl();
            this.m_buttonPreview = new System.Windows.Forms.Button();
            this.m_labelPreview = new System.Windows.Forms.Label();
            this.m_protocalPanel = new System.Windows.Forms.Panel();
            this.m_labelProtocol = new System.Windows.Forms.Label();
            this.m_httpProtocol = new System.Windows.Forms.RadioButton();
            this.m_httpsProtocol = new System.Windows.Forms.RadioButton();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_buttonPreview
            // 
            this.m_buttonPreview.BackColor = System.Drawing.SystemColors.ButtonFace;
            resources.ApplyResources(this.m_buttonPreview, "m_buttonPreview");
            this.m_buttonPreview.Name = "m_buttonPreview";
            this.m_buttonPreview.UseVisualStyleBackColor = false;
            this.m_buttonPreview.Click += new System.EventHandler(this.m_buttonPreview_Click);
            // 
            // m_labelPreview
            // 
            resources.ApplyResources(this.m_labelPreview, "m_labelPreview");
            this.m_labelPreview.Name = "m_labelPreview";
            // 
            // m_labelProtocol
            // 
            resources.ApplyResources(this.m_labelProtocol, "m_labelProtocol");
            this.m_labelProtocol.Name = "m_labelProtocol";
            // 
            // m_httpProtocol
            // 
            resources.ApplyResources(this.m_httpProtocol, "m_httpProtocol");
            this.m_httpProtocol.Checked = true;
            this.m_httpProtocol.Name = "m_httpProtocol";
            // 
            // m_httpsProtocol
            // 
            resources.ApplyResources(this.m_httpsProtocol, "m_httpsProtocol");
            this.m_httpsProtocol.Name = "m_httpsProtocol";
            // 
            // m_protocalPanel
            // 
            resources.ApplyResources(this.m_protocalPanel, "m_protocalPanel");
            this.m_protocalPanel.Controls.Add(this.m_labelProtocol);
            this.m_protocalPanel.Controls.Add(this.m_httpProtocol);
            this.m_protocalPanel.Controls.Add(this.m_httpsProtocol);
            this.m_protocalPanel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.m_protocalPanel.Name = "m_protocalPanel";
            // 
            // m_splitContainer
            // 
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
            this.m_expressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            this.m_expressionEdit.Expression = "";
            this.m_expressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_expressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_expressionEdit.Name = "m_expressionEdit";
            this.m_expressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_expressionEdit_ExpressionChanged);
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
            this.m_bottomHostPanel.Controls.Add(this.m_protocalPanel);
            this.m_bottomHostPanel.Controls.Add(this.m_shortcutControl);
            this.m_bottomHostPanel.Controls.Add(this.m_labelPreview);
            this.m_bottomHostPanel.Controls.Add(this.m_buttonPreview);
            this.m_bottomHostPanel.Name = "m_bottomHostPanel";
            // 
            // m_borderLinePanel2
            // 
            resources.ApplyResources(this.m_borderLinePanel2, "m_borderLinePanel2");
            this.m_borderLinePanel2.GradientStopPosition = 0;
            this.m_borderLinePanel2.Name = "m_borderLinePanel2";
            // 
            // m_shortcutControl
            // 
            resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
            this.m_shortcutControl.Name = "m_shortcutControl";
            this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
            // 
            // aaHyperlinkStringControl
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

        private System.Windows.Forms.SplitContainer m_splitContainer;
        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel1;
        protected System.Windows.Forms.Panel m_bottomHostPanel;
        private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_borderLinePanel2;
        private System.Windows.Forms.Label m_label;
        private aaExpressionEdit m_expressionEdit;
        private aaStaticTextButton m_staticTextButton;
        private aaShortcutControl m_shortcutControl;
        private System.Windows.Forms.Label m_labelPreview;
        private System.Windows.Forms.Button m_buttonPreview;
        private System.Windows.Forms.Panel m_protocalPanel;
        private System.Windows.Forms.Label m_labelProtocol;
        private System.Windows.Forms.RadioButton m_httpProtocol;
        private System.Windows.Forms.RadioButton m_httpsProtocol;
    }
}
