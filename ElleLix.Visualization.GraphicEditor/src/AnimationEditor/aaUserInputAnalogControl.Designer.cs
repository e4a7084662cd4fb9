namespace ElleLix.Visualization.AnimationEditor
{
    partial class aaUserInputAnalogControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaUserInputAnalogControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.m_messageExpressionEdit = new aaExpressionEdit();
            this.m_messageLabel = new System.Windows.Forms.Label();
            this.m_messageStaticTextButton = new aaStaticTextButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_keypadCheckBox = new System.Windows.Forms.CheckBox();
            this.m_inputOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_minValueLabel = new System.Windows.Forms.Label();
            this.m_interactionLabel = new System.Windows.Forms.Label();
            this.m_shortcutControl = new aaShortcutControl();
            this.m_maxValueLabel = new System.Windows.Forms.Label();
            this.m_maxValueExpressionEdit = new aaExpressionEdit();
            this.m_minValueExpressionEdit = new aaExpressionEdit();
            this.m_restrictInputValuesCheckBox = new System.Windows.Forms.CheckBox();
            this.m_trueMessageExpressionEdit = new aaExpressionEdit();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.aaExpressionEdit1 = new aaExpressionEdit();
            this.m_textLabel = new System.Windows.Forms.Label();
            this.textFormatEditor1 = new ElleLix.Visualization.GraphicEditor.AnimationEditor.TextFormatEditor();
            this.m_bottomHostPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.textFormatEditor1);
            this.m_bottomHostPanel.Controls.Add(this.m_textLabel);
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 278);
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_textLabel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.textFormatEditor1, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AllowDrop = true;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 2, 10);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_minValueLabel, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_interactionLabel, 1, 10);
            this.tableLayoutPanel1.Controls.Add(this.m_shortcutControl, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.m_maxValueLabel, 1, 6);
            this.tableLayoutPanel1.Controls.Add(this.m_maxValueExpressionEdit, 2, 6);
            this.tableLayoutPanel1.Controls.Add(this.m_minValueExpressionEdit, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_restrictInputValuesCheckBox, 2, 3);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 200);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel3, 2);
            this.tableLayoutPanel3.Controls.Add(this.m_messageExpressionEdit, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_messageLabel, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_messageStaticTextButton, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // m_messageExpressionEdit
            // 
            resources.ApplyResources(this.m_messageExpressionEdit, "m_messageExpressionEdit");
            this.m_messageExpressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            this.m_messageExpressionEdit.Expression = "";
            this.m_messageExpressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_messageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_messageExpressionEdit.Name = "m_messageExpressionEdit";
            // 
            // m_messageLabel
            // 
            resources.ApplyResources(this.m_messageLabel, "m_messageLabel");
            this.m_messageLabel.Name = "m_messageLabel";
            // 
            // m_messageStaticTextButton
            // 
            resources.ApplyResources(this.m_messageStaticTextButton, "m_messageStaticTextButton");
            this.m_messageStaticTextButton.Name = "m_messageStaticTextButton";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_keypadCheckBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_inputOnlyCheckBox, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // m_keypadCheckBox
            // 
            resources.ApplyResources(this.m_keypadCheckBox, "m_keypadCheckBox");
            this.m_keypadCheckBox.Checked = true;
            this.m_keypadCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_keypadCheckBox.Name = "m_keypadCheckBox";
            this.m_keypadCheckBox.UseVisualStyleBackColor = true;
            // 
            // m_inputOnlyCheckBox
            // 
            resources.ApplyResources(this.m_inputOnlyCheckBox, "m_inputOnlyCheckBox");
            this.m_inputOnlyCheckBox.Name = "m_inputOnlyCheckBox";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // m_minValueLabel
            // 
            resources.ApplyResources(this.m_minValueLabel, "m_minValueLabel");
            this.m_minValueLabel.Name = "m_minValueLabel";
            // 
            // m_interactionLabel
            // 
            resources.ApplyResources(this.m_interactionLabel, "m_interactionLabel");
            this.m_interactionLabel.Name = "m_interactionLabel";
            // 
            // m_shortcutControl
            // 
            resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
            this.tableLayoutPanel1.SetColumnSpan(this.m_shortcutControl, 3);
            this.m_shortcutControl.Name = "m_shortcutControl";
            this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
            // 
            // m_maxValueLabel
            // 
            resources.ApplyResources(this.m_maxValueLabel, "m_maxValueLabel");
            this.m_maxValueLabel.Name = "m_maxValueLabel";
            // 
            // m_maxValueExpressionEdit
            // 
            resources.ApplyResources(this.m_maxValueExpressionEdit, "m_maxValueExpressionEdit");
            this.m_maxValueExpressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            this.m_maxValueExpressionEdit.Expression = "";
            this.m_maxValueExpressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_maxValueExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
            this.m_maxValueExpressionEdit.Name = "m_maxValueExpressionEdit";
            this.tableLayoutPanel1.SetRowSpan(this.m_maxValueExpressionEdit, 2);
            // 
            // m_minValueExpressionEdit
            // 
            resources.ApplyResources(this.m_minValueExpressionEdit, "m_minValueExpressionEdit");
            this.m_minValueExpressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            this.m_minValueExpressionEdit.Expression = "";
            this.m_minValueExpressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_minValueExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_minValueExpressionEdit.Name = "m_minValueExpressionEdit";
            this.tableLayoutPanel1.SetRowSpan(this.m_minValueExpressionEdit, 2);
            // 
            // m_restrictInputValuesCheckBox
            // 
            resources.ApplyResources(this.m_restrictInputValuesCheckBox, "m_restrictInputValuesCheckBox");
            this.m_restrictInputValuesCheckBox.Name = "m_restrictInputValuesCheckBox";
            this.m_restrictInputValuesCheckBox.UseVisualStyleBackColor = true;
            this.m_restrictInputValuesCheckBox.Click += new System.EventHandler(this.m_restrictInputValuesCheckBox_Clicked);
            // 
            // m_trueMessageExpressionEdit
            // 
            resources.ApplyResources(this.m_trueMessageExpressionEdit, "m_trueMessageExpressionEdit");
            this.m_trueMessageExpressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            this.m_trueMessageExpressionEdit.Expression = "";
            this.m_trueMessageExpressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_trueMessageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_trueMessageExpressionEdit.Name = "m_trueMessageExpressionEdit";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // aaExpressionEdit1
            // 
            resources.ApplyResources(this.aaExpressionEdit1, "aaExpressionEdit1");
            this.aaExpressionEdit1.AttributeFilterType = aaAttributeFilterType.All;
            this.aaExpressionEdit1.Expression = "";
            this.aaExpressionEdit1.ExpressionEditType = aaExpressionEditType.Expression;
            this.aaExpressionEdit1.MinimumSize = new System.Drawing.Size(0, 24);
            this.aaExpressionEdit1.Name = "aaExpressionEdit1";
            // 
            // m_textLabel
            // 
            resources.ApplyResources(this.m_textLabel, "m_textLabel");
            this.m_textLabel.Name = "m_textLabel";
            // 
            // textFormatEditor1
            // 
            resources.ApplyResources(this.textFormatEditor1, "textFormatEditor1");
            this.textFormatEditor1.Name = "textFormatEditor1";
            // 
            // aaUserInputAnalogControl
            // 
            this.Name = "aaUserInputAnalogControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.CheckBox m_inputOnlyCheckBox;
        private System.Windows.Forms.Label m_messageLabel;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label m_minValueLabel;
        private System.Windows.Forms.Label m_maxValueLabel;
        private System.Windows.Forms.Label m_interactionLabel;
        private aaExpressionEdit m_messageExpressionEdit;
        private aaExpressionEdit m_trueMessageExpressionEdit;
        private aaExpressionEdit m_maxValueExpressionEdit;
        private aaShortcutControl m_shortcutControl;
        private System.Windows.Forms.CheckBox m_restrictInputValuesCheckBox;
        private aaExpressionEdit m_minValueExpressionEdit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox m_keypadCheckBox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private aaExpressionEdit aaExpressionEdit1;
        /// <summary>
        /// Member to indicate radio check suppression
        /// </summary>
        protected bool m_suppressRadioChecked;

        /// <summary>
        /// Member to indicate if the animation page has been validated
        /// </summary>
        protected bool m_animationPageValidated;

        private System.Windows.Forms.Label m_textLabel;
        private aaStaticTextButton m_messageStaticTextButton;
        private ElleLix.Visualization.GraphicEditor.AnimationEditor.TextFormatEditor textFormatEditor1;
    }
}
