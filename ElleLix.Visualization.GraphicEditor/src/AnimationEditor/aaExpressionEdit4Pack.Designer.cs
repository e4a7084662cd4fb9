namespace ElleLix.Visualization.AnimationEditor {
    partial class aaExpressionEdit4Pack {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected aaExpressionEdit m_expressionControl1;
        protected aaExpressionEdit m_expressionControl2;
        protected aaExpressionEdit m_expressionControl3;
        protected aaExpressionEdit m_expressionControl4;
        public System.Windows.Forms.Panel m_panelControl1;
        public System.Windows.Forms.Label m_labelControl1;
        public System.Windows.Forms.Panel m_panelControl2;
        public System.Windows.Forms.Label m_labelControl2;
        public System.Windows.Forms.Panel m_panelControl3;
        public System.Windows.Forms.Label m_labelControl3;
        public System.Windows.Forms.Panel m_panelControl4;
        public System.Windows.Forms.Label m_labelControl4;
        public System.Windows.Forms.Panel m_panelHeader1;
        private System.Windows.Forms.Label m_labelHeader1;
        public System.Windows.Forms.Panel m_panelHeader2;
        private System.Windows.Forms.Label m_labelHeader2;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_expressionControl1 = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_expressionControl2 = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_expressionControl3 = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_expressionControl4 = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_panelControl1 = new System.Windows.Forms.Panel();
            this.m_labelControl1 = new System.Windows.Forms.Label();
            this.m_panelControl2 = new System.Windows.Forms.Panel();
            this.m_labelControl2 = new System.Windows.Forms.Label();
            this.m_panelControl3 = new System.Windows.Forms.Panel();
            this.m_labelControl3 = new System.Windows.Forms.Label();
            this.m_panelControl4 = new System.Windows.Forms.Panel();
            this.m_labelControl4 = new System.Windows.Forms.Label();
            this.m_panelHeader1 = new System.Windows.Forms.Panel();
            this.m_labelHeader1 = new System.Windows.Forms.Label();
            this.m_panelHeader2 = new System.Windows.Forms.Panel();
            this.m_labelHeader2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.m_panelControl1.SuspendLayout();
            this.m_panelControl2.SuspendLayout();
            this.m_panelControl3.SuspendLayout();
            this.m_panelControl4.SuspendLayout();
            this.m_panelHeader1.SuspendLayout();
            this.m_panelHeader2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 16F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.m_expressionControl1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_expressionControl2, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_expressionControl3, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_expressionControl4, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_panelControl1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_panelControl2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.m_panelControl3, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.m_panelControl4, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_panelHeader1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.m_panelHeader2, 0, 3);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 163);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(232, 166);
            this.tableLayoutPanel1.TabIndex = 1;
            this.tableLayoutPanel1.Paint += new System.Windows.Forms.PaintEventHandler(this.tableLayoutPanel1_Paint);
            // 
            // m_expressionControl1
            // 
            this.m_expressionControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_expressionControl1.Expression = "";
            this.m_expressionControl1.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionControl1.Location = new System.Drawing.Point(112, 22);
            this.m_expressionControl1.Margin = new System.Windows.Forms.Padding(0);
            this.m_expressionControl1.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_expressionControl1.Name = "m_expressionControl1";
            this.m_expressionControl1.Size = new System.Drawing.Size(120, 30);
            this.m_expressionControl1.TabIndex = 2;
            this.m_expressionControl1.Load += new System.EventHandler(this.m_expressionControl1_Load);
            // 
            // m_expressionControl2
            // 
            this.m_expressionControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_expressionControl2.Expression = "";
            this.m_expressionControl2.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionControl2.Location = new System.Drawing.Point(112, 52);
            this.m_expressionControl2.Margin = new System.Windows.Forms.Padding(0);
            this.m_expressionControl2.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_expressionControl2.Name = "m_expressionControl2";
            this.m_expressionControl2.Size = new System.Drawing.Size(120, 30);
            this.m_expressionControl2.TabIndex = 4;
            this.m_expressionControl2.Load += new System.EventHandler(this.m_expressionControl2_Load);
            // 
            // m_expressionControl3
            // 
            this.m_expressionControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_expressionControl3.Expression = "";
            this.m_expressionControl3.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionControl3.Location = new System.Drawing.Point(112, 104);
            this.m_expressionControl3.Margin = new System.Windows.Forms.Padding(0);
            this.m_expressionControl3.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_expressionControl3.Name = "m_expressionControl3";
            this.m_expressionControl3.Size = new System.Drawing.Size(120, 30);
            this.m_expressionControl3.TabIndex = 9;
            this.m_expressionControl3.Load += new System.EventHandler(this.m_expressionControl3_Load);
            // 
            // m_expressionControl4
            // 
            this.m_expressionControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_expressionControl4.Expression = "";
            this.m_expressionControl4.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_expressionControl4.Location = new System.Drawing.Point(112, 134);
            this.m_expressionControl4.Margin = new System.Windows.Forms.Padding(0);
            this.m_expressionControl4.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_expressionControl4.Name = "m_expressionControl4";
            this.m_expressionControl4.Size = new System.Drawing.Size(120, 32);
            this.m_expressionControl4.TabIndex = 10;
            this.m_expressionControl4.Load += new System.EventHandler(this.m_expressionControl4_Load);
            // 
            // m_panelControl1
            // 
            this.m_panelControl1.Controls.Add(this.m_labelControl1);
            this.m_panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelControl1.Location = new System.Drawing.Point(19, 25);
            this.m_panelControl1.Name = "m_panelControl1";
            this.m_panelControl1.Size = new System.Drawing.Size(90, 24);
            this.m_panelControl1.TabIndex = 11;
            this.m_panelControl1.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelControl1_Paint);
            // 
            // m_labelControl1
            // 
            this.m_labelControl1.AutoSize = true;
            this.m_labelControl1.Location = new System.Drawing.Point(3, 0);
            this.m_labelControl1.Name = "m_labelControl1";
            this.m_labelControl1.Size = new System.Drawing.Size(35, 13);
            this.m_labelControl1.TabIndex = 0;
            this.m_labelControl1.Text = "label1";
            this.m_labelControl1.Click += new System.EventHandler(this.m_labelControl1_Click);
            // 
            // m_panelControl2
            // 
            this.m_panelControl2.Controls.Add(this.m_labelControl2);
            this.m_panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelControl2.Location = new System.Drawing.Point(19, 55);
            this.m_panelControl2.Name = "m_panelControl2";
            this.m_panelControl2.Size = new System.Drawing.Size(90, 24);
            this.m_panelControl2.TabIndex = 12;
            this.m_panelControl2.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelControl2_Paint);
            // 
            // m_labelControl2
            // 
            this.m_labelControl2.AutoSize = true;
            this.m_labelControl2.Location = new System.Drawing.Point(3, 0);
            this.m_labelControl2.Name = "m_labelControl2";
            this.m_labelControl2.Size = new System.Drawing.Size(35, 13);
            this.m_labelControl2.TabIndex = 0;
            this.m_labelControl2.Text = "label2";
            this.m_labelControl2.Click += new System.EventHandler(this.m_labelControl2_Click);
            // 
            // m_panelControl3
            // 
            this.m_panelControl3.Controls.Add(this.m_labelControl3);
            this.m_panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelControl3.Location = new System.Drawing.Point(19, 107);
            this.m_panelControl3.Name = "m_panelControl3";
            this.m_panelControl3.Size = new System.Drawing.Size(90, 24);
            this.m_panelControl3.TabIndex = 13;
            this.m_panelControl3.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelControl3_Paint);
            // 
            // m_labelControl3
            // 
            this.m_labelControl3.AutoSize = true;
            this.m_labelControl3.Location = new System.Drawing.Point(3, 0);
            this.m_labelControl3.Name = "m_labelControl3";
            this.m_labelControl3.Size = new System.Drawing.Size(35, 13);
            this.m_labelControl3.TabIndex = 0;
            this.m_labelControl3.Text = "label3";
            this.m_labelControl3.Click += new System.EventHandler(this.m_labelControl3_Click);
            // 
            // m_panelControl4
            // 
            this.m_panelControl4.Controls.Add(this.m_labelControl4);
            this.m_panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelControl4.Location = new System.Drawing.Point(19, 137);
            this.m_panelControl4.Name = "m_panelControl4";
            this.m_panelControl4.Size = new System.Drawing.Size(90, 26);
            this.m_panelControl4.TabIndex = 14;
            this.m_panelControl4.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelControl4_Paint);
            // 
            // m_labelControl4
            // 
            this.m_labelControl4.AutoSize = true;
            this.m_labelControl4.Location = new System.Drawing.Point(3, 0);
            this.m_labelControl4.Name = "m_labelControl4";
            this.m_labelControl4.Size = new System.Drawing.Size(35, 13);
            this.m_labelControl4.TabIndex = 0;
            this.m_labelControl4.Text = "label4";
            this.m_labelControl4.Click += new System.EventHandler(this.m_labelControl4_Click);
            // 
            // m_panelHeader1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_panelHeader1, 2);
            this.m_panelHeader1.Controls.Add(this.m_labelHeader1);
            this.m_panelHeader1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelHeader1.Location = new System.Drawing.Point(3, 3);
            this.m_panelHeader1.Name = "m_panelHeader1";
            this.m_panelHeader1.Size = new System.Drawing.Size(106, 16);
            this.m_panelHeader1.TabIndex = 15;
            this.m_panelHeader1.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelHeader1_Paint);
            // 
            // m_labelHeader1
            // 
            this.m_labelHeader1.AutoSize = true;
            this.m_labelHeader1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelHeader1.Location = new System.Drawing.Point(0, 1);
            this.m_labelHeader1.Name = "m_labelHeader1";
            this.m_labelHeader1.Size = new System.Drawing.Size(55, 13);
            this.m_labelHeader1.TabIndex = 0;
            this.m_labelHeader1.Text = "Header1";
            this.m_labelHeader1.Click += new System.EventHandler(this.m_labelHeader1_Click);
            // 
            // m_panelHeader2
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.m_panelHeader2, 2);
            this.m_panelHeader2.Controls.Add(this.m_labelHeader2);
            this.m_panelHeader2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelHeader2.Location = new System.Drawing.Point(3, 85);
            this.m_panelHeader2.Name = "m_panelHeader2";
            this.m_panelHeader2.Size = new System.Drawing.Size(106, 16);
            this.m_panelHeader2.TabIndex = 16;
            this.m_panelHeader2.Paint += new System.Windows.Forms.PaintEventHandler(this.m_panelHeader2_Paint);
            // 
            // m_labelHeader2
            // 
            this.m_labelHeader2.AutoSize = true;
            this.m_labelHeader2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_labelHeader2.Location = new System.Drawing.Point(0, 1);
            this.m_labelHeader2.Name = "m_labelHeader2";
            this.m_labelHeader2.Size = new System.Drawing.Size(55, 13);
            this.m_labelHeader2.TabIndex = 0;
            this.m_labelHeader2.Text = "Header2";
            this.m_labelHeader2.Click += new System.EventHandler(this.m_labelHeader2_Click);
            // 
            // aaExpressionEdit4Pack
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "aaExpressionEdit4Pack";
            this.Size = new System.Drawing.Size(235, 169);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.m_panelControl1.ResumeLayout(false);
            this.m_panelControl1.PerformLayout();
            this.m_panelControl2.ResumeLayout(false);
            this.m_panelControl2.PerformLayout();
            this.m_panelControl3.ResumeLayout(false);
            this.m_panelControl3.PerformLayout();
            this.m_panelControl4.ResumeLayout(false);
            this.m_panelControl4.PerformLayout();
            this.m_panelHeader1.ResumeLayout(false);
            this.m_panelHeader1.PerformLayout();
            this.m_panelHeader2.ResumeLayout(false);
            this.m_panelHeader2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
