namespace ElleLix.Visualization.GraphicEditor
{
   partial class aaAlarmAnimationControl
   {
      private System.ComponentModel.IContainer components;
      private System.Windows.Forms.Label lblReferences;
      private System.Windows.Forms.RadioButton rbStdReferences;
      private System.Windows.Forms.Label lblStdFields;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_expressionEdit;
      private System.Windows.Forms.RadioButton rbCustomReferences;
      private System.Windows.Forms.Label lblInAlarm;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_AlarmExpressionEdit;
      private System.Windows.Forms.Label lblAcked;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_AckedExpressionEdit;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_ModeExpressionEdit;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_SeverityExpressionEdit;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_ShelvedExpressionEdit;
      private System.Windows.Forms.Label lblMode;
      private System.Windows.Forms.Label lblSeverity;
      private System.Windows.Forms.Label lblShelved;
      private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_IndicatorExpressionEdit;
      private System.Windows.Forms.Label lblBorder;
      private System.Windows.Forms.Label lblOutput;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Panel panel4;
      private System.Windows.Forms.Panel panel5;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.Panel panel6;
      private System.Windows.Forms.Panel panel7;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Panel panel12;
      private System.Windows.Forms.Panel panel8;
      private System.Windows.Forms.Label lblIndicator;
      private System.Windows.Forms.Panel panel9;
      private System.Windows.Forms.Panel panel10;
      private System.Windows.Forms.Label lblShowIndicator;

      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaAlarmAnimationControl));
         this.lblOutput = new System.Windows.Forms.Label();
         this.lblBorder = new System.Windows.Forms.Label();
         this.m_IndicatorExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.lblSeverity = new System.Windows.Forms.Label();
         this.lblShelved = new System.Windows.Forms.Label();
         this.lblMode = new System.Windows.Forms.Label();
         this.m_SeverityExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.m_ModeExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.m_AckedExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.lblAcked = new System.Windows.Forms.Label();
         this.m_AlarmExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.m_expressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.m_ShelvedExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.lblInAlarm = new System.Windows.Forms.Label();
         this.rbCustomReferences = new System.Windows.Forms.RadioButton();
         this.lblStdFields = new System.Windows.Forms.Label();
         this.rbStdReferences = new System.Windows.Forms.RadioButton();
         this.lblReferences = new System.Windows.Forms.Label();
         this.panel1 = new System.Windows.Forms.Panel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.panel8 = new System.Windows.Forms.Panel();
         this.lblIndicator = new System.Windows.Forms.Label();
         this.panel10 = new System.Windows.Forms.Panel();
         this.panel7 = new System.Windows.Forms.Panel();
         this.panel9 = new System.Windows.Forms.Panel();
         this.lblShowIndicator = new System.Windows.Forms.Label();
         this.panel12 = new System.Windows.Forms.Panel();
         this.panel6 = new System.Windows.Forms.Panel();
         this.panel5 = new System.Windows.Forms.Panel();
         this.panel3 = new System.Windows.Forms.Panel();
         this.panel4 = new System.Windows.Forms.Panel();
         this.panel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.panel8.SuspendLayout();
         this.panel10.SuspendLayout();
         this.panel7.SuspendLayout();
         this.panel9.SuspendLayout();
         this.panel12.SuspendLayout();
         this.panel6.SuspendLayout();
         this.panel5.SuspendLayout();
         this.panel3.SuspendLayout();
         this.panel4.SuspendLayout();
         this.SuspendLayout();
         // 
         // lblOutput
         // 
         resources.ApplyResources(this.lblOutput, "lblOutput");
         this.lblOutput.Name = "lblOutput";
         // 
         // lblBorder
         // 
         resources.ApplyResources(this.lblBorder, "lblBorder");
         this.lblBorder.Name = "lblBorder";
         // 
         // m_IndicatorExpressionEdit
         // 
         resources.ApplyResources(this.m_IndicatorExpressionEdit, "m_IndicatorExpressionEdit");
         this.m_IndicatorExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_IndicatorExpressionEdit.Expression = "";
         this.m_IndicatorExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_IndicatorExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_IndicatorExpressionEdit.Name = "m_IndicatorExpressionEdit";
         // 
         // lblSeverity
         // 
         resources.ApplyResources(this.lblSeverity, "lblSeverity");
         this.lblSeverity.Name = "lblSeverity";
         // 
         // lblShelved
         // 
         resources.ApplyResources(this.lblShelved, "lblShelved");
         this.lblShelved.Name = "lblShelved";
         // 
         // lblMode
         // 
         resources.ApplyResources(this.lblMode, "lblMode");
         this.lblMode.Name = "lblMode";
         // 
         // m_SeverityExpressionEdit
         // 
         resources.ApplyResources(this.m_SeverityExpressionEdit, "m_SeverityExpressionEdit");
         this.m_SeverityExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_SeverityExpressionEdit.Expression = "";
         this.m_SeverityExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_SeverityExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_SeverityExpressionEdit.Name = "m_SeverityExpressionEdit";
         // 
         // m_ModeExpressionEdit
         // 
         resources.ApplyResources(this.m_ModeExpressionEdit, "m_ModeExpressionEdit");
         this.m_ModeExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_ModeExpressionEdit.Expression = "";
         this.m_ModeExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_ModeExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_ModeExpressionEdit.Name = "m_ModeExpressionEdit";
         // 
         // m_AckedExpressionEdit
         // 
         resources.ApplyResources(this.m_AckedExpressionEdit, "m_AckedExpressionEdit");
         this.m_AckedExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_AckedExpressionEdit.Expression = "";
         this.m_AckedExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_AckedExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_AckedExpressionEdit.Name = "m_AckedExpressionEdit";
         // 
         // lblAcked
         // 
         resources.ApplyResources(this.lblAcked, "lblAcked");
         this.lblAcked.Name = "lblAcked";
         // 
         // m_AlarmExpressionEdit
         // 
         resources.ApplyResources(this.m_AlarmExpressionEdit, "m_AlarmExpressionEdit");
         this.m_AlarmExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_AlarmExpressionEdit.Expression = "";
         this.m_AlarmExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_AlarmExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_AlarmExpressionEdit.Name = "m_AlarmExpressionEdit";
         // 
         // m_expressionEdit
         // 
         resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
         this.m_expressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.Writable;
         this.m_expressionEdit.Expression = "";
         this.m_expressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference;
         this.m_expressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_expressionEdit.Name = "m_expressionEdit";
         // 
         // m_ShelvedExpressionEdit
         // 
         resources.ApplyResources(this.m_ShelvedExpressionEdit, "m_ShelvedExpressionEdit");
         this.m_ShelvedExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_ShelvedExpressionEdit.Expression = "";
         this.m_ShelvedExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_ShelvedExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_ShelvedExpressionEdit.Name = "m_ShelvedExpressionEdit";
         // 
         // lblInAlarm
         // 
         resources.ApplyResources(this.lblInAlarm, "lblInAlarm");
         this.lblInAlarm.Name = "lblInAlarm";
         // 
         // rbCustomReferences
         // 
         resources.ApplyResources(this.rbCustomReferences, "rbCustomReferences");
         this.rbCustomReferences.Name = "rbCustomReferences";
         this.rbCustomReferences.TabStop = true;
         this.rbCustomReferences.UseVisualStyleBackColor = true;
         // 
         // lblStdFields
         // 
         resources.ApplyResources(this.lblStdFields, "lblStdFields");
         this.lblStdFields.Name = "lblStdFields";
         // 
         // rbStdReferences
         // 
         resources.ApplyResources(this.rbStdReferences, "rbStdReferences");
         this.rbStdReferences.Checked = true;
         this.rbStdReferences.Name = "rbStdReferences";
         this.rbStdReferences.TabStop = true;
         this.rbStdReferences.UseVisualStyleBackColor = true;
         // 
         // lblReferences
         // 
         resources.ApplyResources(this.lblReferences, "lblReferences");
         this.lblReferences.Name = "lblReferences";
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.rbStdReferences);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.m_expressionEdit);
         this.panel2.Controls.Add(this.lblStdFields);
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.Name = "panel2";
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.panel8, 0, 9);
         this.tableLayoutPanel1.Controls.Add(this.panel10, 0, 8);
         this.tableLayoutPanel1.Controls.Add(this.panel7, 0, 7);
         this.tableLayoutPanel1.Controls.Add(this.panel9, 0, 10);
         this.tableLayoutPanel1.Controls.Add(this.panel12, 0, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel6, 0, 6);
         this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 1);
         this.tableLayoutPanel1.Controls.Add(this.panel5, 0, 5);
         this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 2);
         this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 4);
         this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 3);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // panel8
         // 
         this.panel8.Controls.Add(this.lblIndicator);
         resources.ApplyResources(this.panel8, "panel8");
         this.panel8.Name = "panel8";
         // 
         // lblIndicator
         // 
         resources.ApplyResources(this.lblIndicator, "lblIndicator");
         this.lblIndicator.Name = "lblIndicator";
         // 
         // panel10
         // 
         this.panel10.Controls.Add(this.lblShelved);
         this.panel10.Controls.Add(this.m_ShelvedExpressionEdit);
         resources.ApplyResources(this.panel10, "panel10");
         this.panel10.Name = "panel10";
         // 
         // panel7
         // 
         this.panel7.Controls.Add(this.lblSeverity);
         this.panel7.Controls.Add(this.m_SeverityExpressionEdit);
         resources.ApplyResources(this.panel7, "panel7");
         this.panel7.Name = "panel7";
         // 
         // panel9
         // 
         this.panel9.Controls.Add(this.lblShowIndicator);
         this.panel9.Controls.Add(this.m_IndicatorExpressionEdit);
         resources.ApplyResources(this.panel9, "panel9");
         this.panel9.Name = "panel9";
         // 
         // lblShowIndicator
         // 
         resources.ApplyResources(this.lblShowIndicator, "lblShowIndicator");
         this.lblShowIndicator.Name = "lblShowIndicator";
         // 
         // panel12
         // 
         this.panel12.Controls.Add(this.lblReferences);
         resources.ApplyResources(this.panel12, "panel12");
         this.panel12.Name = "panel12";
         // 
         // panel6
         // 
         this.panel6.Controls.Add(this.lblMode);
         this.panel6.Controls.Add(this.m_ModeExpressionEdit);
         resources.ApplyResources(this.panel6, "panel6");
         this.panel6.Name = "panel6";
         // 
         // panel5
         // 
         this.panel5.Controls.Add(this.lblAcked);
         this.panel5.Controls.Add(this.m_AckedExpressionEdit);
         resources.ApplyResources(this.panel5, "panel5");
         this.panel5.Name = "panel5";
         // 
         // panel3
         // 
         this.panel3.Controls.Add(this.lblInAlarm);
         this.panel3.Controls.Add(this.m_AlarmExpressionEdit);
         resources.ApplyResources(this.panel3, "panel3");
         this.panel3.Name = "panel3";
         // 
         // panel4
         // 
         this.panel4.Controls.Add(this.rbCustomReferences);
         resources.ApplyResources(this.panel4, "panel4");
         this.panel4.Name = "panel4";
         // 
         // aaAlarmAnimationControl
         // 
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         this.Controls.Add(this.tableLayoutPanel1);
         resources.ApplyResources(this, "$this");
         this.Name = "aaAlarmAnimationControl";
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         this.tableLayoutPanel1.ResumeLayout(false);
         this.panel8.ResumeLayout(false);
         this.panel8.PerformLayout();
         this.panel10.ResumeLayout(false);
         this.panel10.PerformLayout();
         this.panel7.ResumeLayout(false);
         this.panel7.PerformLayout();
         this.panel9.ResumeLayout(false);
         this.panel9.PerformLayout();
         this.panel12.ResumeLayout(false);
         this.panel12.PerformLayout();
         this.panel6.ResumeLayout(false);
         this.panel6.PerformLayout();
         this.panel5.ResumeLayout(false);
         this.panel5.PerformLayout();
         this.panel3.ResumeLayout(false);
         this.panel3.PerformLayout();
         this.panel4.ResumeLayout(false);
         this.panel4.PerformLayout();
         this.ResumeLayout(false);
      }
   }
}
