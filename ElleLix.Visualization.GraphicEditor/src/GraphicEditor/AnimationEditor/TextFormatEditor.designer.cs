namespace ElleLix.Visualization.GraphicEditor.AnimationEditor {
    public partial class TextFormatEditor : System.Windows.Forms.UserControl {

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Designer generated code

        private System.Windows.Forms.TextBox textBoxFormatString;
        private System.Windows.Forms.ComboBox comboBoxFormatStyles;
        private System.Windows.Forms.ComboBox comboBoxFormatTypes;
        private System.Windows.Forms.CheckBox checkBoxFixedWidth;
        private System.Windows.Forms.Label labelFrom;
        private System.Windows.Forms.NumericUpDown numericUpDownFrom;
        private System.Windows.Forms.Label labelTo;
        private System.Windows.Forms.NumericUpDown numericUpDownTo;
        private System.Windows.Forms.NumericUpDown numericUpDownPrecision;
        private System.Windows.Forms.Label labelPrecision;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(TextFormatEditor));
            this.textBoxFormatString = new System.Windows.Forms.TextBox();
            this.comboBoxFormatStyles = new System.Windows.Forms.ComboBox();
            this.comboBoxFormatTypes = new System.Windows.Forms.ComboBox();
            this.checkBoxFixedWidth = new System.Windows.Forms.CheckBox();
            this.labelFrom = new System.Windows.Forms.Label();
            this.numericUpDownFrom = new System.Windows.Forms.NumericUpDown();
            this.labelTo = new System.Windows.Forms.Label();
            this.numericUpDownTo = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownPrecision = new System.Windows.Forms.NumericUpDown();
            this.labelPrecision = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrecision)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxFormatString
            // 
            this.textBoxFormatString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFormatString.Location = new System.Drawing.Point(188, 3);
            this.textBoxFormatString.Name = "textBoxFormatString";
            this.textBoxFormatString.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxFormatString.Size = new System.Drawing.Size(263, 20);
            this.textBoxFormatString.TabIndex = 1;
            // 
            // comboBoxFormatStyles
            // 
            resources.ApplyResources(this.comboBoxFormatStyles, "comboBoxFormatStyles");
            this.comboBoxFormatStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormatStyles.FormattingEnabled = true;
            this.comboBoxFormatStyles.Name = "comboBoxFormatStyles";
            this.comboBoxFormatStyles.TabIndex = 0;
            this.comboBoxFormatStyles.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormatStyles_SelectedIndexChanged);
            // 
            // comboBoxFormatTypes
            // 
            resources.ApplyResources(this.comboBoxFormatTypes, "comboBoxFormatTypes");
            this.comboBoxFormatTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFormatTypes.FormattingEnabled = true;
            this.comboBoxFormatTypes.Name = "comboBoxFormatTypes";
            this.comboBoxFormatTypes.TabIndex = 2;
            this.comboBoxFormatTypes.SelectedIndexChanged += new System.EventHandler(this.comboBoxFormatTypes_SelectedIndexChanged);
            // 
            // checkBoxFixedWidth
            // 
            resources.ApplyResources(this.checkBoxFixedWidth, "checkBoxFixedWidth");
            this.checkBoxFixedWidth.AutoSize = true;
            this.checkBoxFixedWidth.Name = "checkBoxFixedWidth";
            this.checkBoxFixedWidth.TabIndex = 7;
            this.checkBoxFixedWidth.UseVisualStyleBackColor = true;
            // 
            // labelFrom
            // 
            resources.ApplyResources(this.labelFrom, "labelFrom");
            this.labelFrom.AutoSize = true;
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.TabIndex = 5;
            this.labelFrom.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // numericUpDownFrom
            // 
            resources.ApplyResources(this.numericUpDownFrom, "numericUpDownFrom");
            this.numericUpDownFrom.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDownFrom.Name = "numericUpDownFrom";
            this.numericUpDownFrom.TabIndex = 6;
            // 
            // labelTo
            // 
            resources.ApplyResources(this.labelTo, "labelTo");
            this.labelTo.AutoSize = true;
            this.labelTo.Name = "labelTo";
            this.labelTo.TabIndex = 8;
            // 
            // numericUpDownTo
            // 
            resources.ApplyResources(this.numericUpDownTo, "numericUpDownTo");
            this.numericUpDownTo.Maximum = new decimal(new int[] {
            31,
            0,
            0,
            0});
            this.numericUpDownTo.Name = "numericUpDownTo";
            this.numericUpDownTo.TabIndex = 9;
            // 
            // numericUpDownPrecision
            // 
            resources.ApplyResources(this.numericUpDownPrecision, "numericUpDownPrecision");
            this.numericUpDownPrecision.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.numericUpDownPrecision.Name = "numericUpDownPrecision";
            this.numericUpDownPrecision.TabIndex = 4;
            // 
            // labelPrecision
            // 
            resources.ApplyResources(this.labelPrecision, "labelPrecision");
            this.labelPrecision.AutoSize = true;
            this.labelPrecision.Name = "labelPrecision";
            this.labelPrecision.TabIndex = 3;
            // 
            // TextFormatEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.labelPrecision);
            this.Controls.Add(this.numericUpDownPrecision);
            this.Controls.Add(this.numericUpDownTo);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.numericUpDownFrom);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.checkBoxFixedWidth);
            this.Controls.Add(this.comboBoxFormatTypes);
            this.Controls.Add(this.comboBoxFormatStyles);
            this.Controls.Add(this.textBoxFormatString);
            this.Name = "TextFormatEditor";
            this.Size = new System.Drawing.Size(452, 54);
            this.Load += new System.EventHandler(this.TextFormatEditor_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownPrecision)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
