namespace ElleLix.Visualization.AnimationEditor
{
    partial class aaLocationHorizontalLinearControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaLocationHorizontalLinearControl));
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_labelControl1
            // 
            resources.ApplyResources(this.m_labelControl1, "m_labelControl1");
            // 
            // m_labelControl2
            // 
            resources.ApplyResources(this.m_labelControl2, "m_labelControl2");
            // 
            // m_labelControl3
            // 
            resources.ApplyResources(this.m_labelControl3, "m_labelControl3");
            // 
            // m_labelControl4
            // 
            resources.ApplyResources(this.m_labelControl4, "m_labelControl4");
            // 
            // aaLocationHorizontalLinearControl
            // 
            this.Name = "aaLocationHorizontalLinearControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
