using ElleLix.Scripting;

namespace ElleLix.Visualization.AnimationEditor
{
    partial class aaScriptControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaScriptControl));
            this.scriptsRichEditControl = new EllelixEditorFramework.QuickEditTextEditor();
            this.scriptsInfoPanel = new System.Windows.Forms.Panel();
            this.aaAutomationObjectBrowserButton = new EllelixEditorFramework.aaButton();
            this.aaDisplayGraphicBrowserButton = new EllelixEditorFramework.aaButton();
            this.scriptsFunctionBrowserButton = new EllelixEditorFramework.aaButton();
            this.attributeBrowserButton = new EllelixEditorFramework.aaButton();
            this.scriptsStatusLabel = new EllelixEditorFramework.aaLabel();
            this.scriptsTextEditorPanel = new System.Windows.Forms.Panel();
            this.EditorStatusStrip = new EllelixEditorFramework.QuickEditStatusStrip();
            this.periodLabel = new EllelixEditorFramework.aaLabel();
            this.scriptsInnerPanel = new System.Windows.Forms.Panel();
            this.scriptTypesImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_shortcutControl = new ElleLix.Visualization.AnimationEditor.aaShortcutControl();
            this.mslabel = new System.Windows.Forms.Label();
            this.scriptsHeaderPanel = new System.Windows.Forms.Panel();
            this.detailsPanelCollapseButton = new ElleLix.Visualization.GraphicEditor.aaFlatButton();
            this.scriptsOuterPanel = new System.Windows.Forms.Panel();
            this.scriptsPanel = new System.Windows.Forms.Panel();
            this.detailsPanel = new System.Windows.Forms.Panel();
            this.label_scriptusedvalue = new System.Windows.Forms.Label();
            this.typelabel = new EllelixEditorFramework.aaLabel();
            this.label_ScriptUsed = new System.Windows.Forms.Label();
            this.triggerPeriodTextBox = new System.Windows.Forms.TextBox();
            this.triggerTypeComboBox = new System.Windows.Forms.ComboBox();
            this.triggerTypeLabel = new EllelixEditorFramework.aaLabel();
            this.chevronUp = new System.Windows.Forms.PictureBox();
            this.chevronDown = new System.Windows.Forms.PictureBox();
            this.scriptsInfoPanel.SuspendLayout();
            this.scriptsTextEditorPanel.SuspendLayout();
            this.scriptsInnerPanel.SuspendLayout();
            this.scriptsHeaderPanel.SuspendLayout();
            this.scriptsOuterPanel.SuspendLayout();
            this.scriptsPanel.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chevronUp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chevronDown)).BeginInit();
            this.SuspendLayout();
            // 
            // scriptsRichEditControl
            // 
            resources.ApplyResources(this.scriptsRichEditControl, "scriptsRichEditControl");
            this.scriptsRichEditControl.AcceptsTab = true;
            this.scriptsRichEditControl.Attribute = null;
            this.scriptsRichEditControl.AttributeSyntaxColor = System.Drawing.Color.Maroon;
            this.scriptsRichEditControl.AttributeSyntaxFont = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptsRichEditControl.BackColor = System.Drawing.SystemColors.Window;
            this.scriptsRichEditControl.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.scriptsRichEditControl.CommentSyntaxColor = System.Drawing.Color.Green;
            this.scriptsRichEditControl.CommentSyntaxFont = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptsRichEditControl.DetectUrls = false;
            this.scriptsRichEditControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptsRichEditControl.Font = new System.Drawing.Font("Courier New", 9F);
            this.scriptsRichEditControl.KeywordSyntaxColor = System.Drawing.Color.DarkBlue;
            this.scriptsRichEditControl.KeywordSyntaxFont = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptsRichEditControl.Name = "scriptsRichEditControl";
            this.scriptsRichEditControl.NormalSyntaxColor = System.Drawing.Color.Black;
            this.scriptsRichEditControl.NormalSyntaxFont = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptsRichEditControl.QuoteSyntaxColor = System.Drawing.Color.Blue;
            this.scriptsRichEditControl.QuoteSyntaxFont = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptsRichEditControl.ReservedWordSyntaxColor = System.Drawing.Color.Red;
            this.scriptsRichEditControl.ReservedWordSyntaxFont = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.scriptsRichEditControl.TabIndex = 0;
            this.scriptsRichEditControl.WordWrap = false;
            this.scriptsRichEditControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.scriptsRichEditControl_KeyDown);
            this.scriptsRichEditControl.TextChanged += new System.EventHandler(this.scriptsRichEditControl_TextChanged);
            // 
            // scriptsInfoPanel
            // 
            resources.ApplyResources(this.scriptsInfoPanel, "scriptsInfoPanel");
            this.scriptsInfoPanel.BackColor = System.Drawing.SystemColors.Info;
            this.scriptsInfoPanel.Controls.Add(this.aaAutomationObjectBrowserButton);
            this.scriptsInfoPanel.Controls.Add(this.aaDisplayGraphicBrowserButton);
            this.scriptsInfoPanel.Controls.Add(this.scriptsFunctionBrowserButton);
            this.scriptsInfoPanel.Controls.Add(this.attributeBrowserButton);
            this.scriptsInfoPanel.Controls.Add(this.scriptsStatusLabel);
            this.scriptsInfoPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.scriptsInfoPanel.Name = "scriptsInfoPanel";
            this.scriptsInfoPanel.TabIndex = 1;
            // 
            // aaAutomationObjectBrowserButton
            // 
            resources.ApplyResources(this.aaAutomationObjectBrowserButton, "aaAutomationObjectBrowserButton");
            this.aaAutomationObjectBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.aaAutomationObjectBrowserButton.Attribute = null;
            this.aaAutomationObjectBrowserButton.Dictionary = null;
            this.aaAutomationObjectBrowserButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.aaAutomationObjectBrowserButton.Image = ((System.Drawing.Image)(resources.GetObject("aaAutomationObjectBrowserButton.Image")));
            this.aaAutomationObjectBrowserButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.aaAutomationObjectBrowserButton.Name = "aaAutomationObjectBrowserButton";
            this.aaAutomationObjectBrowserButton.PhraseID = null;
            this.aaAutomationObjectBrowserButton.TabIndex = 3;
            this.aaAutomationObjectBrowserButton.Click += new System.EventHandler(this.aaAutomationObjectBrowserButton_Click);
            // 
            // aaDisplayGraphicBrowserButton
            // 
            resources.ApplyResources(this.aaDisplayGraphicBrowserButton, "aaDisplayGraphicBrowserButton");
            this.aaDisplayGraphicBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.aaDisplayGraphicBrowserButton.Attribute = null;
            this.aaDisplayGraphicBrowserButton.Dictionary = null;
            this.aaDisplayGraphicBrowserButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.aaDisplayGraphicBrowserButton.Image = ((System.Drawing.Image)(resources.GetObject("aaDisplayGraphicBrowserButton.Image")));
            this.aaDisplayGraphicBrowserButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.aaDisplayGraphicBrowserButton.Name = "aaDisplayGraphicBrowserButton";
            this.aaDisplayGraphicBrowserButton.PhraseID = null;
            this.aaDisplayGraphicBrowserButton.TabIndex = 2;
            this.aaDisplayGraphicBrowserButton.Click += new System.EventHandler(this.aaDisplayGraphicBrowserButton_Click);
            // 
            // scriptsFunctionBrowserButton
            // 
            resources.ApplyResources(this.scriptsFunctionBrowserButton, "scriptsFunctionBrowserButton");
            this.scriptsFunctionBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.scriptsFunctionBrowserButton.Attribute = null;
            this.scriptsFunctionBrowserButton.Dictionary = null;
            this.scriptsFunctionBrowserButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.scriptsFunctionBrowserButton.Image = ((System.Drawing.Image)(resources.GetObject("scriptsFunctionBrowserButton.Image")));
            this.scriptsFunctionBrowserButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.scriptsFunctionBrowserButton.Name = "scriptsFunctionBrowserButton";
            this.scriptsFunctionBrowserButton.PhraseID = null;
            this.scriptsFunctionBrowserButton.TabIndex = 1;
            this.scriptsFunctionBrowserButton.Click += new System.EventHandler(this.scriptsFunctionBrowserButton_Click);
            // 
            // attributeBrowserButton
            // 
            resources.ApplyResources(this.attributeBrowserButton, "attributeBrowserButton");
            this.attributeBrowserButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.attributeBrowserButton.Attribute = null;
            this.attributeBrowserButton.Dictionary = null;
            this.attributeBrowserButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.attributeBrowserButton.Image = ((System.Drawing.Image)(resources.GetObject("attributeBrowserButton.Image")));
            this.attributeBrowserButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.attributeBrowserButton.Name = "attributeBrowserButton";
            this.attributeBrowserButton.PhraseID = null;
            this.attributeBrowserButton.TabIndex = 4;
            this.attributeBrowserButton.Click += new System.EventHandler(this.attributeBrowserButton_Click);
            // 
            // scriptsStatusLabel
            // 
            resources.ApplyResources(this.scriptsStatusLabel, "scriptsStatusLabel");
            this.scriptsStatusLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.scriptsStatusLabel.Attribute = null;
            this.scriptsStatusLabel.BackColor = System.Drawing.Color.Transparent;
            this.scriptsStatusLabel.Dictionary = null;
            this.scriptsStatusLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.scriptsStatusLabel.Name = "scriptsStatusLabel";
            this.scriptsStatusLabel.PhraseID = null;
            this.scriptsStatusLabel.TabIndex = 0;
            this.scriptsStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scriptsTextEditorPanel
            // 
            resources.ApplyResources(this.scriptsTextEditorPanel, "scriptsTextEditorPanel");
            this.scriptsTextEditorPanel.Controls.Add(this.scriptsRichEditControl);
            this.scriptsTextEditorPanel.Controls.Add(this.EditorStatusStrip);
            this.scriptsTextEditorPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptsTextEditorPanel.Name = "scriptsTextEditorPanel";
            this.scriptsTextEditorPanel.TabIndex = 3;
            // 
            // EditorStatusStrip
            // 
            this.EditorStatusStrip.ColumnLabel = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("Editor.ColumnLabel");
            this.EditorStatusStrip.LineLabel = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("Editor.LineLabel");
            this.EditorStatusStrip.Location = new System.Drawing.Point(0, 220);
            this.EditorStatusStrip.Name = "EditorStatusStrip";
            this.EditorStatusStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.EditorStatusStrip.ScriptEditor = this.scriptsRichEditControl;
            this.EditorStatusStrip.Size = new System.Drawing.Size(600, 22);
            this.EditorStatusStrip.SizingGrip = false;
            this.EditorStatusStrip.TabIndex = 1;
            // 
            // periodLabel
            // 
            resources.ApplyResources(this.periodLabel, "periodLabel");
            this.periodLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.periodLabel.Attribute = null;
            this.periodLabel.BackColor = System.Drawing.Color.Transparent;
            this.periodLabel.Dictionary = "Ellelix:BaseEditor.aadct";
            this.periodLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.periodLabel.Name = "periodLabel";
            this.periodLabel.PhraseID = "triggerperiod";
            this.periodLabel.TabIndex = 21;
            this.periodLabel.Text = "&period:";
            this.periodLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scriptsInnerPanel
            // 
            resources.ApplyResources(this.scriptsInnerPanel, "scriptsInnerPanel");
            this.scriptsInnerPanel.Controls.Add(this.scriptsTextEditorPanel);
            this.scriptsInnerPanel.Controls.Add(this.scriptsInfoPanel);
            this.scriptsInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptsInnerPanel.Name = "scriptsInnerPanel";
            this.scriptsInnerPanel.TabIndex = 1;
            // 
            // scriptTypesImageList
            // 
            this.scriptTypesImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("scriptTypesImageList.ImageStream")));
            this.scriptTypesImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.scriptTypesImageList.Images.SetKeyName(0, "");
            this.scriptTypesImageList.Images.SetKeyName(1, "");
            this.scriptTypesImageList.Images.SetKeyName(2, "");
            this.scriptTypesImageList.Images.SetKeyName(3, "");
            this.scriptTypesImageList.Images.SetKeyName(4, "");
            this.scriptTypesImageList.Images.SetKeyName(5, "");
            // 
            // m_shortcutControl
            // 
            resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
            this.m_shortcutControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.m_shortcutControl.Name = "m_shortcutControl";
            this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
            this.m_shortcutControl.ShortCutText = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ScriptAnimation.KeyEquivalent");
            this.m_shortcutControl.TabIndex = 24;
            // 
            // mslabel
            // 
            resources.ApplyResources(this.mslabel, "mslabel");
            this.mslabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mslabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.mslabel.Name = "mslabel";
            this.mslabel.TabIndex = 25;
            this.mslabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // scriptsHeaderPanel
            // 
            this.scriptsHeaderPanel.Controls.Add(this.detailsPanelCollapseButton);
            this.scriptsHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.scriptsHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.scriptsHeaderPanel.Name = "scriptsHeaderPanel";
            this.scriptsHeaderPanel.Size = new System.Drawing.Size(600, 24);
            this.scriptsHeaderPanel.TabIndex = 0;
            // 
            // detailsPanelCollapseButton
            // 
            this.detailsPanelCollapseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.detailsPanelCollapseButton.BackColor = System.Drawing.Color.Transparent;
            this.detailsPanelCollapseButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.detailsPanelCollapseButton.DrawBorderAllways = false;
            this.detailsPanelCollapseButton.Hover = false;
            this.detailsPanelCollapseButton.Image = null;
            this.detailsPanelCollapseButton.Location = new System.Drawing.Point(569, 1);
            this.detailsPanelCollapseButton.Name = "detailsPanelCollapseButton";
            this.detailsPanelCollapseButton.Selected = false;
            this.detailsPanelCollapseButton.Size = new System.Drawing.Size(22, 22);
            this.detailsPanelCollapseButton.TabIndex = 69;
            this.detailsPanelCollapseButton.Click += new System.EventHandler(this.detailsPanelCollapseButton_Click);
            // 
            // scriptsOuterPanel
            // 
            this.scriptsOuterPanel.Controls.Add(this.scriptsPanel);
            this.scriptsOuterPanel.Controls.Add(this.scriptsHeaderPanel);
            this.scriptsOuterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptsOuterPanel.Location = new System.Drawing.Point(0, 0);
            this.scriptsOuterPanel.Name = "scriptsOuterPanel";
            this.scriptsOuterPanel.Size = new System.Drawing.Size(600, 370);
            this.scriptsOuterPanel.TabIndex = 71;
            // 
            // scriptsPanel
            // 
            this.scriptsPanel.Controls.Add(this.scriptsInnerPanel);
            this.scriptsPanel.Controls.Add(this.detailsPanel);
            this.scriptsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scriptsPanel.Location = new System.Drawing.Point(0, 24);
            this.scriptsPanel.Name = "scriptsPanel";
            this.scriptsPanel.Size = new System.Drawing.Size(600, 346);
            this.scriptsPanel.TabIndex = 1;
            // 
            // detailsPanel
            // 
            this.detailsPanel.Controls.Add(this.label_scriptusedvalue);
            this.detailsPanel.Controls.Add(this.typelabel);
            this.detailsPanel.Controls.Add(this.label_ScriptUsed);
            this.detailsPanel.Controls.Add(this.mslabel);
            this.detailsPanel.Controls.Add(this.m_shortcutControl);
            this.detailsPanel.Controls.Add(this.triggerPeriodTextBox);
            this.detailsPanel.Controls.Add(this.triggerTypeComboBox);
            this.detailsPanel.Controls.Add(this.triggerTypeLabel);
            this.detailsPanel.Controls.Add(this.periodLabel);
            this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.detailsPanel.Location = new System.Drawing.Point(0, 0);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.Size = new System.Drawing.Size(600, 80);
            this.detailsPanel.TabIndex = 0;
            // 
            // label_scriptusedvalue
            // 
            resources.ApplyResources(this.label_scriptusedvalue, "label_scriptusedvalue");
            this.label_scriptusedvalue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_scriptusedvalue.AutoSize = true;
            this.label_scriptusedvalue.Name = "label_scriptusedvalue";
            this.label_scriptusedvalue.TabIndex = 29;
            this.label_scriptusedvalue.Text = "label1";
            // 
            // typelabel
            // 
            resources.ApplyResources(this.typelabel, "typelabel");
            this.typelabel.Attribute = null;
            this.typelabel.BackColor = System.Drawing.Color.Transparent;
            this.typelabel.Dictionary = "Ellelix:BaseEditor.aadct";
            this.typelabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.typelabel.Name = "typelabel";
            this.typelabel.PhraseID = "triggerperiod";
            this.typelabel.TabIndex = 28;
            this.typelabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ScriptAnimation.Type");
            this.typelabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label_ScriptUsed
            // 
            resources.ApplyResources(this.label_ScriptUsed, "label_ScriptUsed");
            this.label_ScriptUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_ScriptUsed.AutoSize = true;
            this.label_ScriptUsed.Name = "label_ScriptUsed";
            this.label_ScriptUsed.TabIndex = 26;
            this.label_ScriptUsed.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ScriptAnimation.ScriptsUsed");
            // 
            // triggerPeriodTextBox
            // 
            resources.ApplyResources(this.triggerPeriodTextBox, "triggerPeriodTextBox");
            this.triggerPeriodTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.triggerPeriodTextBox.MaxLength = 0;
            this.triggerPeriodTextBox.Name = "triggerPeriodTextBox";
            this.triggerPeriodTextBox.TabIndex = 22;
            this.triggerPeriodTextBox.TextChanged += new System.EventHandler(this.triggerPeriodTextBox_TextChanged);
            this.triggerPeriodTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.triggerPeriodTextBox_Validating);
            // 
            // triggerTypeComboBox
            // 
            resources.ApplyResources(this.triggerTypeComboBox, "triggerTypeComboBox");
            this.triggerTypeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.triggerTypeComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.triggerTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.triggerTypeComboBox.DropDownWidth = 200;
            this.triggerTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.triggerTypeComboBox.ItemHeight = 16;
            this.triggerTypeComboBox.Name = "triggerTypeComboBox";
            this.triggerTypeComboBox.TabIndex = 20;
            this.triggerTypeComboBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.triggerTypeComboBox_DrawItem);
            this.triggerTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.triggerTypeComboBox_SelectedIndexChanged);
            // 
            // triggerTypeLabel
            // 
            resources.ApplyResources(this.triggerTypeLabel, "triggerTypeLabel");
            this.triggerTypeLabel.Attribute = null;
            this.triggerTypeLabel.BackColor = System.Drawing.Color.Transparent;
            this.triggerTypeLabel.Dictionary = "Ellelix:BaseEditor.aadct";
            this.triggerTypeLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.triggerTypeLabel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.triggerTypeLabel.Name = "triggerTypeLabel";
            this.triggerTypeLabel.PhraseID = "triggertype";
            this.triggerTypeLabel.TabIndex = 19;
            this.triggerTypeLabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ScriptAnimation.Trigger");
            this.triggerTypeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chevronUp
            // 
            this.chevronUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chevronUp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chevronUp.Image = ((System.Drawing.Image)(resources.GetObject("chevronUp.Image")));
            this.chevronUp.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chevronUp.Location = new System.Drawing.Point(592, -40);
            this.chevronUp.Name = "chevronUp";
            this.chevronUp.Size = new System.Drawing.Size(16, 16);
            this.chevronUp.TabIndex = 73;
            this.chevronUp.TabStop = false;
            this.chevronUp.Visible = false;
            // 
            // chevronDown
            // 
            this.chevronDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chevronDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.chevronDown.Image = ((System.Drawing.Image)(resources.GetObject("chevronDown.Image")));
            this.chevronDown.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chevronDown.Location = new System.Drawing.Point(608, -40);
            this.chevronDown.Name = "chevronDown";
            this.chevronDown.Size = new System.Drawing.Size(16, 16);
            this.chevronDown.TabIndex = 72;
            this.chevronDown.TabStop = false;
            this.chevronDown.Visible = false;
            // 
            // aaScriptControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.scriptsOuterPanel);
            this.Controls.Add(this.chevronUp);
            this.Controls.Add(this.chevronDown);
            this.Name = "aaScriptControl";
            this.Size = new System.Drawing.Size(600, 370);
            this.scriptsInfoPanel.ResumeLayout(false);
            this.scriptsTextEditorPanel.ResumeLayout(false);
            this.scriptsTextEditorPanel.PerformLayout();
            this.scriptsInnerPanel.ResumeLayout(false);
            this.scriptsHeaderPanel.ResumeLayout(false);
            this.scriptsOuterPanel.ResumeLayout(false);
            this.scriptsPanel.ResumeLayout(false);
            this.detailsPanel.ResumeLayout(false);
            this.detailsPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chevronUp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chevronDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private EllelixEditorFramework.QuickEditTextEditor scriptsRichEditControl;
        private System.Windows.Forms.Panel scriptsInfoPanel;
        private EllelixEditorFramework.aaButton attributeBrowserButton;
        private EllelixEditorFramework.aaLabel scriptsStatusLabel;
        private System.Windows.Forms.Panel scriptsTextEditorPanel;
        private EllelixEditorFramework.aaLabel periodLabel;
        private System.Windows.Forms.Panel scriptsInnerPanel;
        private System.Windows.Forms.ImageList scriptTypesImageList;
        private aaShortcutControl m_shortcutControl;
        private System.Windows.Forms.Label mslabel;
        private System.Windows.Forms.Panel scriptsHeaderPanel;
        private System.Windows.Forms.Panel scriptsOuterPanel;
        private System.Windows.Forms.Panel scriptsPanel;
        private System.Windows.Forms.Panel detailsPanel;
        private System.Windows.Forms.TextBox triggerPeriodTextBox;
        private System.Windows.Forms.ComboBox triggerTypeComboBox;
        private EllelixEditorFramework.aaLabel triggerTypeLabel;
        private System.Windows.Forms.PictureBox chevronUp;
        private System.Windows.Forms.PictureBox chevronDown;
        private System.Windows.Forms.Label label_ScriptUsed;
        private EllelixEditorFramework.aaLabel typelabel;
        private System.Windows.Forms.Label label_scriptusedvalue;
        private EllelixEditorFramework.QuickEditStatusStrip EditorStatusStrip;
        private GraphicEditor.aaFlatButton detailsPanelCollapseButton;
        private EllelixEditorFramework.aaButton aaDisplayGraphicBrowserButton;
        private EllelixEditorFramework.aaButton scriptsFunctionBrowserButton;
        private EllelixEditorFramework.aaButton aaAutomationObjectBrowserButton;

    }
}
