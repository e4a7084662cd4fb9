namespace ElleLix.Visualization.GraphicEditor.AnimationEditor.AnimationPages.WinCC
{
    partial class BaseEnumListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.Panel m_panelControl;
        private EnumListControl m_ctrlList;

        #region Component Designer generated code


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
            if (disposing)
            {
                this.Load -= new System.EventHandler(BaseEnumListControl_Load);
                this.SizeChanged -= new System.EventHandler(BaseEnumListControl_SizeChanged);    
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BaseEnumListControl));
            this.m_panelControl = new System.Windows.Forms.Panel();
            this.m_ctrlList = new EnumListControl();
            this.m_panelHost.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_panelHost
            // 
            this.m_panelHost.Controls.Add(this.m_ctrlList);
            this.m_panelHost.Controls.Add(this.m_panelControl);
            // 
            // m_panelControl
            // 
            resources.ApplyResources(this.m_panelControl, "m_panelControl");
            this.m_panelControl.Name = "m_panelControl";
            // 
            // m_ctrlList
            // 
            resources.ApplyResources(this.m_ctrlList, "m_ctrlList");
            this.m_ctrlList.Name = "m_ctrlList";
            // 
            // Caption_SelectedItem
            // 
            this.HeaderCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ComboBox.SelectedItem");
            this.Name = "BaseEnumListControl";
            // 
            // Caption_EnumReference
            // 
            this.ValueCaption = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("CommonWinCC.EnumReference");
            this.m_panelHost.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
