namespace ElleLix.Toolkit.FENNOVEX
{
    partial class ProgressStatus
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressStatus));
            this.progressBarStatus = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.labelStepDescription = new System.Windows.Forms.Label();
            this.progressBarStep = new System.Windows.Forms.ProgressBar();
            this.labelStatusDescription = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBarStatus
            // 
            this.progressBarStatus.Location = new System.Drawing.Point(19, 67);
            this.progressBarStatus.Name = "progressBarStatus";
            this.progressBarStatus.Size = new System.Drawing.Size(523, 16);
            this.progressBarStatus.TabIndex = 5;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(205, 136);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(150, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // labelStepDescription
            // 
            this.labelStepDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStepDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStepDescription.Location = new System.Drawing.Point(19, 36);
            this.labelStepDescription.Name = "labelStepDescription";
            this.labelStepDescription.Size = new System.Drawing.Size(523, 22);
            this.labelStepDescription.TabIndex = 3;
            this.labelStepDescription.Text = "Step Description";
            this.labelStepDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBarStep
            // 
            this.progressBarStep.Location = new System.Drawing.Point(19, 11);
            this.progressBarStep.Name = "progressBarStep";
            this.progressBarStep.Size = new System.Drawing.Size(523, 16);
            this.progressBarStep.TabIndex = 6;
            // 
            // labelStatusDescription
            // 
            this.labelStatusDescription.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelStatusDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatusDescription.Location = new System.Drawing.Point(19, 92);
            this.labelStatusDescription.Name = "labelStatusDescription";
            this.labelStatusDescription.Size = new System.Drawing.Size(523, 22);
            this.labelStatusDescription.TabIndex = 3;
            this.labelStatusDescription.Text = "Status Descripton";
            this.labelStatusDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ProgressStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(558, 169);
            this.Controls.Add(this.progressBarStep);
            this.Controls.Add(this.progressBarStatus);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelStatusDescription);
            this.Controls.Add(this.labelStepDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ProgressStatus";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ProgressStatus_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ProgressStatus_FormClosing);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBarStatus;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelStepDescription;
        private System.Windows.Forms.ProgressBar progressBarStep;
        private System.Windows.Forms.Label labelStatusDescription;
    }
}
