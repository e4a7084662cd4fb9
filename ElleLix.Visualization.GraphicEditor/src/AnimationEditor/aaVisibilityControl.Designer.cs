namespace ElleLix.Visualization.AnimationEditor
{
   partial class aaVisibilityControl
   {
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if(disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaVisibilityControl));
         this.Visible_label = new System.Windows.Forms.Label();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.VisibleFalse_radioButton = new System.Windows.Forms.RadioButton();
         this.VisibleTrue_radioButton = new System.Windows.Forms.RadioButton();
         this.m_bottomHostPanel.SuspendLayout();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.m_topHostPanel.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_expressionEdit
         // 
         resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
         // 
         // m_bottomHostPanel
         // 
         resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
         this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
         // 
         // m_splitContainer
         // 
         resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
         // 
         // m_labelMain
         // 
         resources.ApplyResources(this.m_labelMain, "m_labelMain");
         // 
         // m_topHostPanel
         // 
         resources.ApplyResources(this.m_topHostPanel, "m_topHostPanel");
         // 
         // m_labelExpression
         // 
         resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
         // 
         // Visible_label
         // 
         resources.ApplyResources(this.Visible_label, "Visible_label");
         this.tableLayoutPanel1.SetColumnSpan(this.Visible_label, 2);
         this.Visible_label.Name = "Visible_label";
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
         this.tableLayoutPanel1.Controls.Add(this.Visible_label, 0, 0);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // panel2
         // 
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.Controls.Add(this.VisibleFalse_radioButton);
         this.panel2.Controls.Add(this.VisibleTrue_radioButton);
         this.panel2.Name = "panel2";
         // 
         // VisibleFalse_radioButton
         // 
         resources.ApplyResources(this.VisibleFalse_radioButton, "VisibleFalse_radioButton");
         this.VisibleFalse_radioButton.Name = "VisibleFalse_radioButton";
         this.VisibleFalse_radioButton.TabStop = true;
         this.VisibleFalse_radioButton.UseVisualStyleBackColor = true;
         // 
         // VisibleTrue_radioButton
         // 
         resources.ApplyResources(this.VisibleTrue_radioButton, "VisibleTrue_radioButton");
         this.VisibleTrue_radioButton.Name = "VisibleTrue_radioButton";
         this.VisibleTrue_radioButton.TabStop = true;
         this.VisibleTrue_radioButton.UseVisualStyleBackColor = true;
         // 
         // aaVisibilityControl
         // 
         resources.ApplyResources(this, "$this");
         this.Name = "aaVisibilityControl";
         this.m_bottomHostPanel.ResumeLayout(false);
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.m_topHostPanel.ResumeLayout(false);
         this.m_topHostPanel.PerformLayout();
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         this.ResumeLayout(false);
      }

      private System.Windows.Forms.Label Visible_label;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.RadioButton VisibleTrue_radioButton;
      private System.Windows.Forms.RadioButton VisibleFalse_radioButton;
   }
}
