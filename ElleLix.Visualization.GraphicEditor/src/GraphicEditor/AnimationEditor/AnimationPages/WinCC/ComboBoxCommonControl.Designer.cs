namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    partial class ComboBoxCommonControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComboBoxCommonControl));
            this.m_textMaxLen = new System.Windows.Forms.TextBox();
            this.m_comboType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_btnMaxLength = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_textMaxLen
            // 
            resources.ApplyResources(this.m_textMaxLen, "m_textMaxLen");
            this.m_textMaxLen.Name = "m_textMaxLen";
            // 
            // m_comboType
            // 
            resources.ApplyResources(this.m_comboType, "m_comboType");
            this.m_comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboType.FormattingEnabled = true;
            this.m_comboType.Name = "m_comboType";
            this.m_comboType.SelectedIndexChanged += new System.EventHandler(this.m_comboType_SelectedIndexChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // m_btnMaxLength
            // 
            resources.ApplyResources(this.m_btnMaxLength, "m_btnMaxLength");
            this.m_btnMaxLength.Name = "m_btnMaxLength";
            this.m_btnMaxLength.UseVisualStyleBackColor = true;
            this.m_btnMaxLength.CheckedChanged += new System.EventHandler(this.m_btnMaxLength_CheckedChanged);
            // 
            // ComboBoxCommonControl
            // 
            this.Controls.Add(this.m_textMaxLen);
            this.Controls.Add(this.m_comboType);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_btnMaxLength);
            resources.ApplyResources(this, "$this");
            this.Name = "ComboBoxCommonControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TextBox m_textMaxLen;
        private System.Windows.Forms.ComboBox m_comboType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox m_btnMaxLength;
    }
}
