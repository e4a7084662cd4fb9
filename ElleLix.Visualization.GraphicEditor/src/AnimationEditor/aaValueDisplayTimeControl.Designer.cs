namespace ElleLix.Visualization.AnimationEditor
{
   partial class aaValueDisplayTimeControl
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
         this.m_trueMessageExpressionEdit = new aaExpressionEdit();
         this.m_noteLabel2 = new System.Windows.Forms.Label();
         this.m_noteLabel1 = new System.Windows.Forms.Label();
         this.m_textLabel = new System.Windows.Forms.Label();
         this.m_text = new System.Windows.Forms.TextBox();
         this.m_bottomHostPanel.SuspendLayout();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_expressionEdit
         // 
         this.m_expressionEdit.AccessibleDescription = "m_expressionEdit";
         this.m_expressionEdit.AccessibleName = "m_expressionEdit";
         // 
         // m_bottomHostPanel
         // 
         this.m_bottomHostPanel.AutoSize = true;
         this.m_bottomHostPanel.Controls.Add(this.m_text);
         this.m_bottomHostPanel.Controls.Add(this.m_noteLabel2);
         this.m_bottomHostPanel.Controls.Add(this.m_noteLabel1);
         this.m_bottomHostPanel.Controls.Add(this.m_textLabel);
         this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 278);
         this.m_bottomHostPanel.Size = new System.Drawing.Size(600, 278);
         this.m_bottomHostPanel.TabIndex = 0;
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_textLabel, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_noteLabel1, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_noteLabel2, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_text, 0);
         // 
         // m_labelTime
         // 
         this.m_labelTime.AutoSize = false;
         this.m_labelTime.Size = new System.Drawing.Size(124, 30);
         this.m_labelTime.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ValueAnimationEditor.TimeOrElapsedTime");
         // 
         // label1
         // 
         this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         // 
         // m_trueMessageExpressionEdit
         // 
         this.m_trueMessageExpressionEdit.AccessibleDescription = "aaExpressionEdit";
         this.m_trueMessageExpressionEdit.AccessibleName = "aaExpressionEdit";
         this.m_trueMessageExpressionEdit.AttributeFilterType = aaAttributeFilterType.All;
         this.m_trueMessageExpressionEdit.Dock = System.Windows.Forms.DockStyle.Fill;
         this.m_trueMessageExpressionEdit.Expression = "";
         this.m_trueMessageExpressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
         this.m_trueMessageExpressionEdit.Location = new System.Drawing.Point(117, 160);
         this.m_trueMessageExpressionEdit.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
         this.m_trueMessageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 24);
         this.m_trueMessageExpressionEdit.Name = "m_trueMessageExpressionEdit";
         this.m_trueMessageExpressionEdit.Size = new System.Drawing.Size(480, 25);
         this.m_trueMessageExpressionEdit.TabIndex = 9;
         // 
         // m_noteLabel2
         // 
         this.m_noteLabel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.m_noteLabel2.Location = new System.Drawing.Point(140, 83);
         this.m_noteLabel2.Name = "m_noteLabel2";
         this.m_noteLabel2.Size = new System.Drawing.Size(426, 39);
         this.m_noteLabel2.TabIndex = 4;
         this.m_noteLabel2.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ValueAnimationEditor.TimeFormatAppliedMsg");
         // 
         // m_noteLabel1
         // 
         this.m_noteLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.m_noteLabel1.Location = new System.Drawing.Point(140, 42);
         this.m_noteLabel1.Name = "m_noteLabel1";
         this.m_noteLabel1.Size = new System.Drawing.Size(426, 35);
         this.m_noteLabel1.TabIndex = 2;
         this.m_noteLabel1.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ValueAnimationEditor.TimeCurrentFormatMsg");
         // 
         // m_textLabel
         // 
         this.m_textLabel.AutoSize = true;
         this.m_textLabel.Location = new System.Drawing.Point(7, 7);
         this.m_textLabel.Name = "m_textLabel";
         this.m_textLabel.Size = new System.Drawing.Size(63, 13);
         this.m_textLabel.TabIndex = 0;
         this.m_textLabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("AnimationEditor.TextFormat");
         // 
         // m_text
         // 
         this.m_text.AccessibleDescription = "m_textFormat";
         this.m_text.AccessibleName = "m_textFormat";
         this.m_text.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
         this.m_text.Location = new System.Drawing.Point(140, 7);
         this.m_text.Name = "m_text";
         this.m_text.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
         this.m_text.Size = new System.Drawing.Size(426, 20);
         this.m_text.TabIndex = 1;
         this.m_text.Enter += new System.EventHandler(this.m_text_Enter);
         // 
         // aaValueDisplayTimeControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.Name = "aaValueDisplayTimeControl";
         this.m_bottomHostPanel.ResumeLayout(false);
         this.m_bottomHostPanel.PerformLayout();
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel1.PerformLayout();
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.Panel2.PerformLayout();
         this.m_splitContainer.ResumeLayout(false);
         this.ResumeLayout(false);
      }

      private aaExpressionEdit m_trueMessageExpressionEdit;
      private System.Windows.Forms.Label m_noteLabel2;
      private System.Windows.Forms.Label m_noteLabel1;
      private System.Windows.Forms.Label m_textLabel;
      private System.Windows.Forms.TextBox m_text;
   }
}
