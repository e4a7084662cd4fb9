namespace ElleLix.Visualization.AnimationEditor
{
    partial class aaOrientationLinearControl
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaOrientationLinearControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_cCWEndExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_cWEndExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_cCWExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_cWExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.panel5 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.m_linePreviewSeparator = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_OffsetTextBox = new ElleLix.Visualization.AnimationEditor.aaIntegerValueTextBox();
            this.m_useCurrentRadioButton = new System.Windows.Forms.RadioButton();
            this.m_replaceCurrentRadioButton = new System.Windows.Forms.RadioButton();
            this.label10 = new System.Windows.Forms.Label();
            this.m_dYTextBox = new ElleLix.Visualization.AnimationEditor.aaIntegerValueTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_dXTextBox = new ElleLix.Visualization.AnimationEditor.aaIntegerValueTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.m_aaOrientationPreviewControl = new ElleLix.Visualization.AnimationEditor.aaOrientationPreviewControl();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel5.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_topHostPanel
            // 
            resources.ApplyResources(this.m_topHostPanel, "m_topHostPanel");
            // 
            // m_expressionEdit
            // 
            resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
            // 
            // m_labelExpression
            // 
            resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
            // 
            // m_labelMain
            // 
            resources.ApplyResources(this.m_labelMain, "m_labelMain");
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label6, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_cCWEndExpressionEdit, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_cWEndExpressionEdit, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.m_cCWExpressionEdit, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_cWExpressionEdit, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 8);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 270);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_cCWEndExpressionEdit
            // 
            this.m_cCWEndExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_cCWEndExpressionEdit, "m_cCWEndExpressionEdit");
            this.m_cCWEndExpressionEdit.Expression = "";
            this.m_cCWEndExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_cCWEndExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_cCWEndExpressionEdit.Name = "m_cCWEndExpressionEdit";
            // 
            // m_cWEndExpressionEdit
            // 
            this.m_cWEndExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_cWEndExpressionEdit, "m_cWEndExpressionEdit");
            this.m_cWEndExpressionEdit.Expression = "";
            this.m_cWEndExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_cWEndExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_cWEndExpressionEdit.Name = "m_cWEndExpressionEdit";
            // 
            // m_cCWExpressionEdit
            // 
            this.m_cCWExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_cCWExpressionEdit, "m_cCWExpressionEdit");
            this.m_cCWExpressionEdit.Expression = "";
            this.m_cCWExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_cCWExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_cCWExpressionEdit.Name = "m_cCWExpressionEdit";
            // 
            // m_cWExpressionEdit
            // 
            this.m_cWExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_cWExpressionEdit, "m_cWExpressionEdit");
            this.m_cWExpressionEdit.Expression = "";
            this.m_cWExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_cWExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_cWExpressionEdit.Name = "m_cWExpressionEdit";
            // 
            // panel5
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel5, 4);
            this.panel5.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_linePreviewSeparator, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel2, 2, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // m_linePreviewSeparator
            // 
            resources.ApplyResources(this.m_linePreviewSeparator, "m_linePreviewSeparator");
            this.m_linePreviewSeparator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.m_linePreviewSeparator.Name = "m_linePreviewSeparator";
            this.m_linePreviewSeparator.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_OffsetTextBox);
            this.panel1.Controls.Add(this.m_useCurrentRadioButton);
            this.panel1.Controls.Add(this.m_replaceCurrentRadioButton);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.m_dYTextBox);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.m_dXTextBox);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label7);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_OffsetTextBox
            // 
            this.m_OffsetTextBox.Count = 0;
            resources.ApplyResources(this.m_OffsetTextBox, "m_OffsetTextBox");
            this.m_OffsetTextBox.MaxCount = 360;
            this.m_OffsetTextBox.MinCount = 0;
            this.m_OffsetTextBox.Name = "m_OffsetTextBox";
            this.m_OffsetTextBox.ResetMax = false;
            // 
            // m_useCurrentRadioButton
            // 
            resources.ApplyResources(this.m_useCurrentRadioButton, "m_useCurrentRadioButton");
            this.m_useCurrentRadioButton.Name = "m_useCurrentRadioButton";
            this.m_useCurrentRadioButton.TabStop = true;
            this.m_useCurrentRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_replaceCurrentRadioButton
            // 
            resources.ApplyResources(this.m_replaceCurrentRadioButton, "m_replaceCurrentRadioButton");
            this.m_replaceCurrentRadioButton.Name = "m_replaceCurrentRadioButton";
            this.m_replaceCurrentRadioButton.TabStop = true;
            this.m_replaceCurrentRadioButton.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // m_dYTextBox
            // 
            this.m_dYTextBox.Count = 0;
            resources.ApplyResources(this.m_dYTextBox, "m_dYTextBox");
            this.m_dYTextBox.MaxCount = 2000;
            this.m_dYTextBox.MinCount = -2000;
            this.m_dYTextBox.Name = "m_dYTextBox";
            this.m_dYTextBox.ResetMax = false;
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // m_dXTextBox
            // 
            this.m_dXTextBox.Count = 0;
            resources.ApplyResources(this.m_dXTextBox, "m_dXTextBox");
            this.m_dXTextBox.MaxCount = 2000;
            this.m_dXTextBox.MinCount = -2000;
            this.m_dXTextBox.Name = "m_dXTextBox";
            this.m_dXTextBox.ResetMax = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.m_aaOrientationPreviewControl);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // m_aaOrientationPreviewControl
            // 
            resources.ApplyResources(this.m_aaOrientationPreviewControl, "m_aaOrientationPreviewControl");
            this.m_aaOrientationPreviewControl.Name = "m_aaOrientationPreviewControl";
            this.m_aaOrientationPreviewControl.ShowMax = true;
            this.m_aaOrientationPreviewControl.ShowMin = true;
            // 
            // aaOrientationLinearControl
            // 
            this.Name = "aaOrientationLinearControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.m_bottomHostPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private aaExpressionEdit m_cCWEndExpressionEdit;
        private aaExpressionEdit m_cWEndExpressionEdit;
        private aaExpressionEdit m_cCWExpressionEdit;
        private aaExpressionEdit m_cWExpressionEdit;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.PictureBox m_linePreviewSeparator;
        private System.Windows.Forms.Label label11;
        private aaOrientationPreviewControl m_aaOrientationPreviewControl;
        private aaIntegerValueTextBox m_OffsetTextBox;
        private System.Windows.Forms.RadioButton m_useCurrentRadioButton;
        private System.Windows.Forms.RadioButton m_replaceCurrentRadioButton;
        private System.Windows.Forms.Label label10;
        private aaIntegerValueTextBox m_dYTextBox;
        private System.Windows.Forms.Label label9;
        private aaIntegerValueTextBox m_dXTextBox;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
    }
}
