using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    partial class aaValidationInfoView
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
			this.components = new System.ComponentModel.Container();
			this.m_validationInfoGrid = new System.Windows.Forms.DataGridView();
			this.m_element = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_errors = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.m_validationInfoPanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_validateButton = new ElleLix.Visualization.GraphicEditor.aaFlatButton();
			this.m_pictureBox = new System.Windows.Forms.PictureBox();
			this.m_validationLabel = new System.Windows.Forms.Label();
			this.m_validationShadePanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
			this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.m_validationInfoGrid)).BeginInit();
			this.m_validationInfoPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// m_validationInfoGrid
			// 
			this.m_validationInfoGrid.AccessibleDescription = "m_validationInfoGrid";
			this.m_validationInfoGrid.AccessibleName = "m_validationInfoGrid";
			this.m_validationInfoGrid.AllowUserToAddRows = false;
			this.m_validationInfoGrid.AllowUserToResizeRows = false;
			this.m_validationInfoGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.m_validationInfoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_validationInfoGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.m_element,
            this.m_type,
            this.m_errors});
			this.m_validationInfoGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_validationInfoGrid.GridColor = System.Drawing.SystemColors.ControlLight;
			this.m_validationInfoGrid.Location = new System.Drawing.Point(0, 29);
			this.m_validationInfoGrid.MultiSelect = false;
			this.m_validationInfoGrid.Name = "m_validationInfoGrid";
			this.m_validationInfoGrid.RowHeadersVisible = false;
			this.m_validationInfoGrid.Size = new System.Drawing.Size(280, 174);
			this.m_validationInfoGrid.TabIndex = 1;
			this.m_validationInfoGrid.VirtualMode = true;
			this.m_validationInfoGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_validationInfoGrid_CellDoubleClick);
			this.m_validationInfoGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.m_validationInfoGrid_CellFormatting);
			this.m_validationInfoGrid.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.m_validationInfoGrid_CellValueNeeded);
			this.m_validationInfoGrid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.m_validationInfoGrid_EditingControlShowing);
			// 
			// m_element
			// 
			this.m_element.HeaderText = aaGraphicEditorResource.GetString("ValidationInfoView.Name");
			this.m_element.Name = "m_element";
			this.m_element.Width = 80;
			// 
			// m_type
			// 
			this.m_type.HeaderText = aaGraphicEditorResource.GetString("ValidationInfoView.Type");
			this.m_type.Name = "m_type";
			this.m_type.Width = 80;
			// 
			// m_errors
			// 
			this.m_errors.HeaderText = aaGraphicEditorResource.GetString("ValidationInfoView.ErrorOrRefernce");
			this.m_errors.Name = "Errors";
			this.m_errors.Width = 300;
			// 
			// m_validationInfoPanel
			// 
			this.m_validationInfoPanel.AccessibleDescription = "m_validationInfoPanel";
			this.m_validationInfoPanel.AccessibleName = "m_validationInfoPanel";
			this.m_validationInfoPanel.Controls.Add(this.m_validateButton);
			this.m_validationInfoPanel.Controls.Add(this.m_pictureBox);
			this.m_validationInfoPanel.Controls.Add(this.m_validationLabel);
			this.m_validationInfoPanel.Controls.Add(this.m_validationShadePanel);
			this.m_validationInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.m_validationInfoPanel.GradientStopPosition = 0;
			this.m_validationInfoPanel.Location = new System.Drawing.Point(0, 0);
			this.m_validationInfoPanel.Name = "m_validationInfoPanel";
			this.m_validationInfoPanel.Size = new System.Drawing.Size(280, 29);
			this.m_validationInfoPanel.TabIndex = 0;
			// 
			// m_validateButton
			// 
			this.m_validateButton.AccessibleDescription = "m_validateButton";
			this.m_validateButton.AccessibleName = "m_validateButton";
			this.m_validateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_validateButton.BackColor = System.Drawing.Color.Transparent;
			this.m_validateButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this.m_validateButton.DrawBorderAllways = false;
			this.m_validateButton.Hover = false;
			this.m_validateButton.Image = null;
			this.m_validateButton.Location = new System.Drawing.Point(247, 3);
			this.m_validateButton.Name = "m_validateButton";
			this.m_validateButton.Selected = false;
			this.m_validateButton.Size = new System.Drawing.Size(22, 22);
			this.m_validateButton.TabIndex = 46;
			this.m_toolTip.SetToolTip(this.m_validateButton, aaGraphicEditorResource.GetString("ValidateButton.Tooltip"));
			this.m_validateButton.Click += new System.EventHandler(this.m_validateButton_Click);
			// 
			// m_pictureBox
			// 
			this.m_pictureBox.AccessibleDescription = "m_pictureBox";
			this.m_pictureBox.AccessibleName = "m_pictureBox";
			this.m_pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.m_pictureBox.BackColor = System.Drawing.Color.Transparent;
			this.m_pictureBox.Location = new System.Drawing.Point(217, 3);
			this.m_pictureBox.Name = "m_pictureBox";
			this.m_pictureBox.Size = new System.Drawing.Size(23, 23);
			this.m_pictureBox.TabIndex = 1;
			this.m_pictureBox.TabStop = false;
			// 
			// m_validationLabel
			// 
			this.m_validationLabel.AccessibleDescription = "m_validationLabel";
			this.m_validationLabel.AccessibleName = "m_validationLabel";
			this.m_validationLabel.AutoSize = true;
			this.m_validationLabel.BackColor = System.Drawing.Color.Transparent;
			this.m_validationLabel.Location = new System.Drawing.Point(8, 5);
			this.m_validationLabel.Name = "m_validationLabel";
			this.m_validationLabel.Size = new System.Drawing.Size(53, 13);
			this.m_validationLabel.TabIndex = 0;
			this.m_validationLabel.Text = aaGraphicEditorResource.GetString("ValidationInfoView.Validation");
			this.m_validationLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_validationShadePanel
			// 
			this.m_validationShadePanel.AccessibleDescription = "m_validationShadePanel";
			this.m_validationShadePanel.AccessibleName = "m_validationShadePanel";
			this.m_validationShadePanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_validationShadePanel.GradientStopPosition = 0;
			this.m_validationShadePanel.Location = new System.Drawing.Point(0, 26);
			this.m_validationShadePanel.Name = "m_validationShadePanel";
			this.m_validationShadePanel.Size = new System.Drawing.Size(280, 3);
			this.m_validationShadePanel.TabIndex = 0;
			// 
			// aaValidationInfoView
			// 
			this.AccessibleDescription = "aaValidationInfoView";
			this.AccessibleName = "aaValidationInfoView";
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_validationInfoGrid);
			this.Controls.Add(this.m_validationInfoPanel);
			this.Name = "aaValidationInfoView";
			this.Size = new System.Drawing.Size(280, 203);
			((System.ComponentModel.ISupportInitialize)(this.m_validationInfoGrid)).EndInit();
			this.m_validationInfoPanel.ResumeLayout(false);
			this.m_validationInfoPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_pictureBox)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

		private ElleLix.Visualization.GraphicLibraryInternal.IaaGalaxyConfiguration m_galaxyConfiguration;
		private string m_context;
		private aaExpressionClientScriptCompiler m_compiler;
		private aaSymbolDisplayContainerBase m_rootContainer;
		private string m_graphicExtensionName;
		private ElleLix.Visualization.GraphicLibrary.aaCompiledData m_compiledData;
		private aaGraphicEditorForm m_graphicEditorForm;
		private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_validationInfoPanel;
		private ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel m_validationShadePanel;
		private System.Windows.Forms.Label m_validationLabel;
		private System.Windows.Forms.DataGridView m_validationInfoGrid;
		private System.Windows.Forms.PictureBox m_pictureBox;
		private ElleLix.Visualization.GraphicEditor.aaFlatButton m_validateButton;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_element;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_type;
		private System.Windows.Forms.DataGridViewTextBoxColumn m_errors;
		private System.Windows.Forms.ToolTip m_toolTip;
	}
}
