using System;

namespace ProjectBrowser
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Studio.Libraries.Globalization;
    public partial class SelectProjectForm : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectProjectForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCANCEL = new System.Windows.Forms.Button();
            this.listBoxProjects = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCANCEL
            // 
            resources.ApplyResources(this.buttonCANCEL, "buttonCANCEL");
            this.buttonCANCEL.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCANCEL.Name = "buttonCANCEL";
            this.buttonCANCEL.UseVisualStyleBackColor = true;
            // 
            // listBoxProjects
            // 
            resources.ApplyResources(this.listBoxProjects, "listBoxProjects");
            this.listBoxProjects.FormattingEnabled = true;
            this.listBoxProjects.Name = "listBoxProjects";
            // 
            // SelectProjectForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBoxProjects);
            this.Controls.Add(this.buttonCANCEL);
            this.Controls.Add(this.buttonOK);
            this.Name = "SelectProjectForm";
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SelectProjectForm_KeyUp);
            this.ResumeLayout(false);

        }

        #endregion

        #region Protected methods 
        protected override void Dispose(bool disposing)
        {
            // Components are released only on explicit disposal, not from the finalizer path.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Variables declaration
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Its DialogResult is OK, so a click closes the dialog after buttonOK_Click records the
        /// selection.
        /// </summary>
        private Button buttonOK;
        private Button buttonCANCEL;
        private ListBox listBoxProjects;
    }
}
