/*
 * A small fixed-size dialog that asks whether to create a new FENNOVEX application or import an
 * existing one, using two radio buttons and an OK button. The constructor builds the controls and
 * defaults NewProject to true. Pressing OK copies the radio choice into NewProject, sets
 * DialogResult to OK and closes the form. The caller then reads NewProject; closing the window any
 * other way leaves NewProject unchanged.
 */
using System;
using System.Windows.Forms;

namespace ElleLix.Toolkit.FENNOVEX
{

    /// <summary>
    /// This provides an interface to input various instructions about adding an
    /// existing FENNOVEX solution to the solution.
    /// </summary>
    public class AddProjectOptions : Form
    {
        public AddProjectOptions()
        {
            InitializeComponent();
            // Defaults to true to match radioNewProject, which InitializeComponent checks
            // initially.
            NewProject = true;
        }

        /// <summary>Set if a new project is to be created.</summary>
        public bool NewProject { get; set; }

        /// <summary>OK button pressed.</summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only radioNewProject is read; both buttons sit directly on the form, so WinForms
            // keeps them mutually exclusive and false here means the import option was chosen.
            NewProject = radioNewProject.Checked;
            // Close the form here
            this.DialogResult = DialogResult.OK;
            // DialogResult is set before Close so a ShowDialog caller can tell an OK press from
            // the window simply being closed.
            this.Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddProjectOptions));
            this.radioNewProject = new System.Windows.Forms.RadioButton();
            this.radioSelectProject = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // radioNewProject
            // 
            this.radioNewProject.AutoSize = true;
            this.radioNewProject.Checked = true;
            this.radioNewProject.Location = new System.Drawing.Point(19, 14);
            this.radioNewProject.Name = "radioNewProject";
            this.radioNewProject.Size = new System.Drawing.Size(162, 17);
            this.radioNewProject.TabIndex = 0;
            this.radioNewProject.TabStop = true;
            this.radioNewProject.Text = "Create new FENNOVEX application";
            this.radioNewProject.UseVisualStyleBackColor = true;
            // 
            // radioSelectProject
            // 
            this.radioSelectProject.AutoSize = true;
            this.radioSelectProject.Location = new System.Drawing.Point(19, 46);
            this.radioSelectProject.Name = "radioSelectProject";
            this.radioSelectProject.Size = new System.Drawing.Size(175, 17);
            this.radioSelectProject.TabIndex = 0;
            this.radioSelectProject.Text = "Import existing FENNOVEX application";
            this.radioSelectProject.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(263, 20);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(82, 36);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // AddProjectOptions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(366, 80);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.radioSelectProject);
            this.Controls.Add(this.radioNewProject);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AddProjectOptions";
            this.Text = "Add FENNOVEX Project";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private RadioButton radioNewProject;
        private RadioButton radioSelectProject;
        private Button btnOk;

    } // AddProjectOptions.
}
