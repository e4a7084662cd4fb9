namespace ADPROTagProvider
{
    partial class FormConfig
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
            this.PLCAddressLabel = new System.Windows.Forms.Label();
            this.PLCAddressTextBox = new System.Windows.Forms.TextBox();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.ButtonOk = new System.Windows.Forms.Button();
            this.ButtonBrowseFile = new System.Windows.Forms.Button();
            this.CSVFilePathTextBox = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.grpTagIntegration = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtPortNumber = new System.Windows.Forms.TextBox();
            this.grpTagIntegration.SuspendLayout();
            this.SuspendLayout();
            // 
            // PLCAddressLabel
            // 
            this.PLCAddressLabel.AutoSize = true;
            this.PLCAddressLabel.Location = new System.Drawing.Point(6, 26);
            this.PLCAddressLabel.Name = "PLCAddressLabel";
            this.PLCAddressLabel.Size = new System.Drawing.Size(66, 13);
            this.PLCAddressLabel.TabIndex = 1;
            this.PLCAddressLabel.Text = "PLC Station:";
            // 
            // PLCAddressTextBox
            // 
            this.PLCAddressTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.PLCAddressTextBox.Location = new System.Drawing.Point(85, 23);
            this.PLCAddressTextBox.Name = "PLCAddressTextBox";
            this.PLCAddressTextBox.Size = new System.Drawing.Size(276, 20);
            this.PLCAddressTextBox.TabIndex = 4;
            this.PLCAddressTextBox.Leave += new System.EventHandler(this.PLCAddressTextBox_Leave);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.ButtonCancel.Location = new System.Drawing.Point(314, 178);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(78, 23);
            this.ButtonCancel.TabIndex = 35;
            this.ButtonCancel.Text = "Cancel";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // ButtonOk
            // 
            this.ButtonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonOk.Location = new System.Drawing.Point(230, 178);
            this.ButtonOk.Name = "ButtonOk";
            this.ButtonOk.Size = new System.Drawing.Size(78, 23);
            this.ButtonOk.TabIndex = 34;
            this.ButtonOk.Text = "Ok";
            this.ButtonOk.UseVisualStyleBackColor = true;
            this.ButtonOk.Click += new System.EventHandler(this.ButtonOk_Click);
            // 
            // ButtonBrowseFile
            // 
            this.ButtonBrowseFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonBrowseFile.Location = new System.Drawing.Point(314, 129);
            this.ButtonBrowseFile.Name = "ButtonBrowseFile";
            this.ButtonBrowseFile.Size = new System.Drawing.Size(78, 23);
            this.ButtonBrowseFile.TabIndex = 33;
            this.ButtonBrowseFile.Text = "Browse...";
            this.ButtonBrowseFile.UseVisualStyleBackColor = true;
            this.ButtonBrowseFile.Click += new System.EventHandler(this.ButtonBrowseFile_Click);
            // 
            // CSVFilePathTextBox
            // 
            this.CSVFilePathTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.CSVFilePathTextBox.Location = new System.Drawing.Point(15, 131);
            this.CSVFilePathTextBox.Multiline = true;
            this.CSVFilePathTextBox.Name = "CSVFilePathTextBox";
            this.CSVFilePathTextBox.ReadOnly = true;
            this.CSVFilePathTextBox.Size = new System.Drawing.Size(293, 20);
            this.CSVFilePathTextBox.TabIndex = 32;
            this.CSVFilePathTextBox.Tag = "symbolFile";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(12, 108);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(50, 13);
            this.label11.TabIndex = 36;
            this.label11.Text = "CSV File:";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "CSV Files|*.csv";
            this.openFileDialog1.Title = "Select CSV File";
            // 
            // grpTagIntegration
            // 
            this.grpTagIntegration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grpTagIntegration.Controls.Add(this.PLCAddressTextBox);
            this.grpTagIntegration.Controls.Add(this.PLCAddressLabel);
            this.grpTagIntegration.Location = new System.Drawing.Point(12, 9);
            this.grpTagIntegration.Name = "grpTagIntegration";
            this.grpTagIntegration.Size = new System.Drawing.Size(377, 90);
            this.grpTagIntegration.TabIndex = 37;
            this.grpTagIntegration.TabStop = false;
            this.grpTagIntegration.Text = "Tag Integration Configuration";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 39;
            this.label2.Text = "Port Number";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtPortNumber
            // 
            this.txtPortNumber.AcceptsTab = true;
            this.txtPortNumber.Location = new System.Drawing.Point(97, 65);
            this.txtPortNumber.MaxLength = 5;
            this.txtPortNumber.Name = "txtPortNumber";
            this.txtPortNumber.Size = new System.Drawing.Size(276, 20);
            this.txtPortNumber.TabIndex = 38;
            // 
            // FormConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(404, 213);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPortNumber);
            this.Controls.Add(this.grpTagIntegration);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOk);
            this.Controls.Add(this.ButtonBrowseFile);
            this.Controls.Add(this.CSVFilePathTextBox);
            this.Controls.Add(this.label11);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfig";
            this.ShowIcon = false;
            this.Text = "P Series Tag Integration";
            this.grpTagIntegration.ResumeLayout(false);
            this.grpTagIntegration.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label PLCAddressLabel;
        private System.Windows.Forms.TextBox PLCAddressTextBox;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Button ButtonOk;
        private System.Windows.Forms.Button ButtonBrowseFile;
        private System.Windows.Forms.TextBox CSVFilePathTextBox;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.GroupBox grpTagIntegration;
        public System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtPortNumber;
    }
}
