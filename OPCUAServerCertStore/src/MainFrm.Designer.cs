namespace OPCUAServerCertStore
{
    partial class MainFrm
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
            this.labelAppDir = new System.Windows.Forms.Label();
            this.labelTrusted = new System.Windows.Forms.Label();
            this.listRejected = new System.Windows.Forms.ListBox();
            this.labelRejected = new System.Windows.Forms.Label();
            this.buttonReject = new System.Windows.Forms.Button();
            this.buttonTrust = new System.Windows.Forms.Button();
            this.labelIssuedTo = new System.Windows.Forms.Label();
            this.textIssuedTo = new System.Windows.Forms.TextBox();
            this.textClientUri = new System.Windows.Forms.TextBox();
            this.labelClientUri = new System.Windows.Forms.Label();
            this.buttonAddCertificate = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.listTrusted = new System.Windows.Forms.ListBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelAppDir
            // 
            this.labelAppDir.AutoSize = true;
            this.labelAppDir.Location = new System.Drawing.Point(12, 9);
            this.labelAppDir.Name = "labelAppDir";
            this.labelAppDir.Size = new System.Drawing.Size(35, 13);
            this.labelAppDir.TabIndex = 0;
            this.labelAppDir.Text = "label1";
            // 
            // labelTrusted
            // 
            this.labelTrusted.AutoSize = true;
            this.labelTrusted.Location = new System.Drawing.Point(12, 36);
            this.labelTrusted.Name = "labelTrusted";
            this.labelTrusted.Size = new System.Drawing.Size(43, 13);
            this.labelTrusted.TabIndex = 1;
            this.labelTrusted.Text = "Trusted";
            // 
            // listRejected
            // 
            this.listRejected.FormattingEnabled = true;
            this.listRejected.Location = new System.Drawing.Point(352, 52);
            this.listRejected.Name = "listRejected";
            this.listRejected.Size = new System.Drawing.Size(250, 186);
            this.listRejected.TabIndex = 4;
            this.listRejected.SelectedIndexChanged += new System.EventHandler(this.listRejected_SelectedIndexChanged);
            this.listRejected.DoubleClick += new System.EventHandler(this.list_DoubleClick);
            // 
            // labelRejected
            // 
            this.labelRejected.AutoSize = true;
            this.labelRejected.Location = new System.Drawing.Point(349, 36);
            this.labelRejected.Name = "labelRejected";
            this.labelRejected.Size = new System.Drawing.Size(50, 13);
            this.labelRejected.TabIndex = 3;
            this.labelRejected.Text = "Rejected";
            // 
            // buttonReject
            // 
            this.buttonReject.Location = new System.Drawing.Point(271, 105);
            this.buttonReject.Name = "buttonReject";
            this.buttonReject.Size = new System.Drawing.Size(75, 23);
            this.buttonReject.TabIndex = 5;
            this.buttonReject.Text = ">";
            this.buttonReject.UseVisualStyleBackColor = true;
            this.buttonReject.Click += new System.EventHandler(this.buttonReject_Click);
            // 
            // buttonTrust
            // 
            this.buttonTrust.Location = new System.Drawing.Point(271, 134);
            this.buttonTrust.Name = "buttonTrust";
            this.buttonTrust.Size = new System.Drawing.Size(75, 23);
            this.buttonTrust.TabIndex = 5;
            this.buttonTrust.Text = "<";
            this.buttonTrust.UseVisualStyleBackColor = true;
            this.buttonTrust.Click += new System.EventHandler(this.buttonTrust_Click);
            // 
            // labelIssuedTo
            // 
            this.labelIssuedTo.AutoSize = true;
            this.labelIssuedTo.Location = new System.Drawing.Point(12, 256);
            this.labelIssuedTo.Name = "labelIssuedTo";
            this.labelIssuedTo.Size = new System.Drawing.Size(57, 13);
            this.labelIssuedTo.TabIndex = 6;
            this.labelIssuedTo.Text = "Issued To:";
            // 
            // textIssuedTo
            // 
            this.textIssuedTo.Location = new System.Drawing.Point(75, 253);
            this.textIssuedTo.Name = "textIssuedTo";
            this.textIssuedTo.ReadOnly = true;
            this.textIssuedTo.Size = new System.Drawing.Size(527, 20);
            this.textIssuedTo.TabIndex = 7;
            // 
            // textClientUri
            // 
            this.textClientUri.Location = new System.Drawing.Point(75, 279);
            this.textClientUri.Name = "textClientUri";
            this.textClientUri.ReadOnly = true;
            this.textClientUri.Size = new System.Drawing.Size(527, 20);
            this.textClientUri.TabIndex = 9;
            // 
            // labelClientUri
            // 
            this.labelClientUri.AutoSize = true;
            this.labelClientUri.Location = new System.Drawing.Point(12, 282);
            this.labelClientUri.Name = "labelClientUri";
            this.labelClientUri.Size = new System.Drawing.Size(58, 13);
            this.labelClientUri.TabIndex = 8;
            this.labelClientUri.Text = "Client URI:";
            // 
            // buttonAddCertificate
            // 
            this.buttonAddCertificate.Location = new System.Drawing.Point(12, 318);
            this.buttonAddCertificate.Name = "buttonAddCertificate";
            this.buttonAddCertificate.Size = new System.Drawing.Size(131, 23);
            this.buttonAddCertificate.TabIndex = 10;
            this.buttonAddCertificate.Text = "Add New Certificate";
            this.buttonAddCertificate.UseVisualStyleBackColor = true;
            this.buttonAddCertificate.Click += new System.EventHandler(this.buttonAddCertificate_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonOk.Location = new System.Drawing.Point(524, 318);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(78, 23);
            this.buttonOk.TabIndex = 11;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // listTrusted
            // 
            this.listTrusted.FormattingEnabled = true;
            this.listTrusted.Location = new System.Drawing.Point(12, 52);
            this.listTrusted.Name = "listTrusted";
            this.listTrusted.Size = new System.Drawing.Size(250, 186);
            this.listTrusted.TabIndex = 2;
            this.listTrusted.SelectedIndexChanged += new System.EventHandler(this.listTrusted_SelectedIndexChanged);
            this.listTrusted.DoubleClick += new System.EventHandler(this.list_DoubleClick);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Location = new System.Drawing.Point(149, 318);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(75, 23);
            this.buttonRemove.TabIndex = 12;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // MainFrm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonOk;
            this.ClientSize = new System.Drawing.Size(615, 353);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonAddCertificate);
            this.Controls.Add(this.textClientUri);
            this.Controls.Add(this.labelClientUri);
            this.Controls.Add(this.textIssuedTo);
            this.Controls.Add(this.labelIssuedTo);
            this.Controls.Add(this.buttonTrust);
            this.Controls.Add(this.buttonReject);
            this.Controls.Add(this.listRejected);
            this.Controls.Add(this.labelRejected);
            this.Controls.Add(this.listTrusted);
            this.Controls.Add(this.labelTrusted);
            this.Controls.Add(this.labelAppDir);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OPC UA Server Certificate Store Management";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelAppDir;
        private System.Windows.Forms.Label labelTrusted;
        private System.Windows.Forms.ListBox listRejected;
        private System.Windows.Forms.Label labelRejected;
        private System.Windows.Forms.Button buttonReject;
        private System.Windows.Forms.Button buttonTrust;
        private System.Windows.Forms.Label labelIssuedTo;
        private System.Windows.Forms.TextBox textIssuedTo;
        private System.Windows.Forms.TextBox textClientUri;
        private System.Windows.Forms.Label labelClientUri;
        private System.Windows.Forms.Button buttonAddCertificate;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.ListBox listTrusted;
        private System.Windows.Forms.Button buttonRemove;
    }
}
