namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    partial class CommonWinCCControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonWinCCControl));
            this.m_editExprValue = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_editExprTrigger = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_btnOnTrigger = new System.Windows.Forms.RadioButton();
            this.m_lblHeader = new System.Windows.Forms.Label();
            this.m_btnImmediate = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_lblSelCaption = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_editExprValue
            // 
            resources.ApplyResources(this.m_editExprValue, "m_editExprValue");
            this.m_editExprValue.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_editExprValue.Expression = "";
            this.m_editExprValue.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference;
            this.m_editExprValue.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_editExprValue.Name = "m_editExprValue";
            this.m_editExprValue.ExpressionValidate += new System.EventHandler(this.m_editExprValue_ExpressionValidate);
            // 
            // m_editExprTrigger
            // 
            resources.ApplyResources(this.m_editExprTrigger, "m_editExprTrigger");
            this.m_editExprTrigger.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_editExprTrigger.Expression = "";
            this.m_editExprTrigger.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_editExprTrigger.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_editExprTrigger.Name = "m_editExprTrigger";
            // 
            // m_btnOnTrigger
            // 
            resources.ApplyResources(this.m_btnOnTrigger, "m_btnOnTrigger");
            this.m_btnOnTrigger.Name = "m_btnOnTrigger";
            this.m_btnOnTrigger.CheckedChanged += new System.EventHandler(this.m_btnOnTrigger_CheckedChanged);
            // 
            // m_lblHeader
            // 
            resources.ApplyResources(this.m_lblHeader, "m_lblHeader");
            this.m_lblHeader.Name = "m_lblHeader";
            // 
            // m_btnImmediate
            // 
            this.m_btnImmediate.Checked = true;
            resources.ApplyResources(this.m_btnImmediate, "m_btnImmediate");
            this.m_btnImmediate.Name = "m_btnImmediate";
            this.m_btnImmediate.TabStop = true;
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
            // m_lblSelCaption
            // 
            resources.ApplyResources(this.m_lblSelCaption, "m_lblSelCaption");
            this.m_lblSelCaption.Name = "m_lblSelCaption";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_btnOnTrigger);
            this.panel4.Controls.Add(this.m_btnImmediate);
            this.panel4.Controls.Add(this.m_editExprTrigger);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.label3);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.m_lblHeader);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_editExprValue);
            this.panel2.Controls.Add(this.m_lblSelCaption);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // CommonWinCCControl
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this, "$this");
            this.Name = "CommonWinCCControl";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_editExprValue;
        private ElleLix.Visualization.AnimationEditor.aaExpressionEdit m_editExprTrigger;
        private System.Windows.Forms.RadioButton m_btnOnTrigger;
        private System.Windows.Forms.Label m_lblHeader;
        private System.Windows.Forms.RadioButton m_btnImmediate;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label m_lblSelCaption;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
    }
}
