namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
   public partial class aaFillStyleSelectionDialog : System.Windows.Forms.Form
   {
      void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaFillStyleSelectionDialog));
         this.m_tabControl1 = new System.Windows.Forms.TabControl();
         this.m_tabPageColors = new System.Windows.Forms.TabPage();
         this.m_btnColorPicker = new System.Windows.Forms.Button();
         this.m_btnSavePalette = new System.Windows.Forms.Button();
         this.m_btnLoadPalette = new System.Windows.Forms.Button();
         this.label3 = new System.Windows.Forms.Label();
         this.label5 = new System.Windows.Forms.Label();
         this.label6 = new System.Windows.Forms.Label();
         this.m_nudLum = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_nudSat = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_nudHue = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_groupBox2 = new System.Windows.Forms.GroupBox();
         this.m_emptyCustomColorLabel = new System.Windows.Forms.Label();
         this.m_customColorPanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.CustomColorPanel();
         this.m_groupBox1 = new System.Windows.Forms.GroupBox();
         this.m_standardColorPanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.StandardColorPanel();
         this.m_pnlBrightness = new ElleLix.Visualization.GraphicEditor.ColorPicker.BrightnessPanel();
         this.m_pnlColorWheel = new ElleLix.Visualization.GraphicEditor.ColorPicker.ColorWheelPanel();
         this.m_lblBlue = new System.Windows.Forms.Label();
         this.m_lblGreen = new System.Windows.Forms.Label();
         this.m_lblRed = new System.Windows.Forms.Label();
         this.m_nudBlue = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_nudGreen = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_nudRed = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_btnAddCustomColor = new aaFlatButton();
         this.m_removeCustomColor = new aaFlatButton();
         this.m_tabPageGradient = new System.Windows.Forms.TabPage();
         this.m_groupBoxVariants = new System.Windows.Forms.GroupBox();
         panelVariant = new ElleLix.Visualization.GraphicEditor.ColorPicker.VariantPanel();
         this.m_groupBoxFocus = new System.Windows.Forms.GroupBox();
         this.m_upDownFocusHeight = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_trackBarFocusHeight = new ElleLix.Visualization.GraphicEditor.CommonControls.aaTrackBar();
         this.m_upDownFocusWidth = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_trackBarFocusWidth = new ElleLix.Visualization.GraphicEditor.CommonControls.aaTrackBar();
         this.m_lockWidthHeight = new System.Windows.Forms.CheckBox();
         this.m_labelHeight = new System.Windows.Forms.Label();
         this.m_labelWidth = new System.Windows.Forms.Label();
         this.m_groupBoxShape = new System.Windows.Forms.GroupBox();
         this.m_labelFalloff = new System.Windows.Forms.Label();
         this.m_upDownFallOffRate = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_trackBarFallOffrate = new ElleLix.Visualization.GraphicEditor.CommonControls.aaTrackBar();
         this.m_labelPeak = new System.Windows.Forms.Label();
         this.m_rbBell = new System.Windows.Forms.RadioButton();
         this.m_rbTriangular = new System.Windows.Forms.RadioButton();
         this.m_upDownPeakPosition = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_trackBarPeakPosition = new ElleLix.Visualization.GraphicEditor.CommonControls.aaTrackBar();
         this.m_lblTriangular = new System.Windows.Forms.Label();
         this.m_groupBoxDirection = new System.Windows.Forms.GroupBox();
         this.m_lblCenter = new System.Windows.Forms.Label();
         this.m_lblDragText = new System.Windows.Forms.Label();
         this.m_lblVerticalLocation = new System.Windows.Forms.Label();
         this.m_lblHorizontalLocation = new System.Windows.Forms.Label();
         this.m_upDownCenterY = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_upDownCenterX = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_previewPanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.GradientPreviewPanel();
         this.m_labelAngle = new System.Windows.Forms.Label();
         this.m_upDownAngle = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_rbPointBased = new System.Windows.Forms.RadioButton();
         this.m_rbCustom = new System.Windows.Forms.RadioButton();
         this.m_rbVertical = new System.Windows.Forms.RadioButton();
         this.m_rbHorizontal = new System.Windows.Forms.RadioButton();
         this.m_rbRadial = new System.Windows.Forms.RadioButton();
         this.m_groupBoxColors = new System.Windows.Forms.GroupBox();
         this.m_nudOneColorBrightness = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_lblColor3 = new System.Windows.Forms.Label();
         this.m_lblColor2 = new System.Windows.Forms.Label();
         this.m_lblColor1 = new System.Windows.Forms.Label();
         this.m_rbThreeColors = new System.Windows.Forms.RadioButton();
         this.m_gradientColor3 = new aaColorButton();
         this.m_trackBarOneColorBrightness = new ElleLix.Visualization.GraphicEditor.CommonControls.aaTrackBar();
         this.m_labelLight = new System.Windows.Forms.Label();
         this.m_labelDark = new System.Windows.Forms.Label();
         this.m_rbTwoColors = new System.Windows.Forms.RadioButton();
         this.m_rbOneColor = new System.Windows.Forms.RadioButton();
         this.m_gradientColor2 = new aaColorButton();
         this.m_gradientColor1 = new aaColorButton();
         this.m_tabPagePattern = new System.Windows.Forms.TabPage();
         this.m_lblColor2Pattern = new System.Windows.Forms.Label();
         this.m_lblColor1Pattern = new System.Windows.Forms.Label();
         this.m_labelPatternName = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.m_patternForeColor = new aaColorButton();
         this.m_patternBackColor = new aaColorButton();
         this.label4 = new System.Windows.Forms.Label();
         this.m_groupBoxPattern = new System.Windows.Forms.GroupBox();
         this.m_patternPanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.PatternPanel();
         this.m_tabPageTexture = new System.Windows.Forms.TabPage();
         this.label2 = new System.Windows.Forms.Label();
         this.m_rbTile = new System.Windows.Forms.RadioButton();
         this.m_rbStretch = new System.Windows.Forms.RadioButton();
         this.m_btnSelectTexture = new System.Windows.Forms.Button();
         this.m_texturePanel = new ElleLix.Visualization.GraphicEditor.ColorPicker.TexturePanel();
         this.m_tabPageNoFill = new System.Windows.Forms.TabPage();
         this.m_lblNoFill = new System.Windows.Forms.Label();
         this.m_btnOK = new System.Windows.Forms.Button();
         this.m_btnCancel = new System.Windows.Forms.Button();
         this.m_lblTransparency = new System.Windows.Forms.Label();
         this.m_label3 = new System.Windows.Forms.Label();
         this.m_checkBoxPreview = new System.Windows.Forms.CheckBox();
         this.m_lblCurrentColor = new System.Windows.Forms.Label();
         this.m_lblNew = new System.Windows.Forms.Label();
         this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
         this.m_nudTransparency = new ElleLix.Visualization.GraphicEditor.CommonControls.aaNumericUpDown();
         this.m_pnlCurrentColor = new ElleLix.Visualization.GraphicEditor.ColorPicker.PreviewPanel();
         this.m_pnlNewColor = new ElleLix.Visualization.GraphicEditor.ColorPicker.PreviewPanel();
         this.m_trackBarTransparency = new ElleLix.Visualization.GraphicEditor.CommonControls.aaTrackBar();
         this.m_lblTriangular = new System.Windows.Forms.Label();
         this.m_tabControl1.SuspendLayout();
         this.m_tabPageColors.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudLum)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudSat)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudHue)).BeginInit();
         this.m_groupBox2.SuspendLayout();
         this.m_groupBox1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudBlue)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudGreen)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudRed)).BeginInit();
         this.m_tabPageGradient.SuspendLayout();
         this.m_groupBoxVariants.SuspendLayout();
         this.m_groupBoxFocus.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownFocusHeight)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarFocusHeight)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownFocusWidth)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarFocusWidth)).BeginInit();
         this.m_groupBoxShape.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownFallOffRate)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarFallOffrate)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownPeakPosition)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarPeakPosition)).BeginInit();
         this.m_groupBoxDirection.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownCenterY)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownCenterX)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownAngle)).BeginInit();
         this.m_groupBoxColors.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudOneColorBrightness)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarOneColorBrightness)).BeginInit();
         this.m_tabPagePattern.SuspendLayout();
         this.m_groupBoxPattern.SuspendLayout();
         this.m_tabPageTexture.SuspendLayout();
         this.m_tabPageNoFill.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudTransparency)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarTransparency)).BeginInit();
         this.SuspendLayout();
         // 
         // m_tabControl1
         // 
         resources.ApplyResources(this.m_tabControl1, "m_tabControl1");
         this.m_tabControl1.Controls.Add(this.m_tabPageColors);
         this.m_tabControl1.Controls.Add(this.m_tabPageGradient);
         this.m_tabControl1.Controls.Add(this.m_tabPagePattern);
         this.m_tabControl1.Controls.Add(this.m_tabPageTexture);
         this.m_tabControl1.Controls.Add(this.m_tabPageNoFill);
         this.m_tabControl1.Name = "m_tabControl1";
         this.m_tabControl1.SelectedIndex = 0;
         this.m_tabControl1.SelectedIndexChanged += new System.EventHandler(this.m_tabControl1_SelectedIndexChanged);
         this.m_tabControl1.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.m_tabControl1_Deselecting);
         // 
         // m_tabPageColors
         // 
         resources.ApplyResources(this.m_tabPageColors, "m_tabPageColors");
         this.m_tabPageColors.Controls.Add(this.m_btnColorPicker);
         this.m_tabPageColors.Controls.Add(this.m_btnSavePalette);
         this.m_tabPageColors.Controls.Add(this.m_btnLoadPalette);
         this.m_tabPageColors.Controls.Add(this.label3);
         this.m_tabPageColors.Controls.Add(this.label5);
         this.m_tabPageColors.Controls.Add(this.label6);
         this.m_tabPageColors.Controls.Add(this.m_nudLum);
         this.m_tabPageColors.Controls.Add(this.m_nudSat);
         this.m_tabPageColors.Controls.Add(this.m_nudHue);
         this.m_tabPageColors.Controls.Add(this.m_groupBox2);
         this.m_tabPageColors.Controls.Add(this.m_groupBox1);
         this.m_tabPageColors.Controls.Add(this.m_pnlBrightness);
         this.m_tabPageColors.Controls.Add(this.m_pnlColorWheel);
         this.m_tabPageColors.Controls.Add(this.m_lblBlue);
         this.m_tabPageColors.Controls.Add(this.m_lblGreen);
         this.m_tabPageColors.Controls.Add(this.m_lblRed);
         this.m_tabPageColors.Controls.Add(this.m_nudBlue);
         this.m_tabPageColors.Controls.Add(this.m_nudGreen);
         this.m_tabPageColors.Controls.Add(this.m_nudRed);
         this.m_tabPageColors.Controls.Add(this.m_btnAddCustomColor);
         this.m_tabPageColors.Controls.Add(this.m_removeCustomColor);
         this.m_tabPageColors.Name = "m_tabPageColors";
         // 
         // m_btnColorPicker
         // 
         resources.ApplyResources(this.m_btnColorPicker, "m_btnColorPicker");
         this.m_btnColorPicker.Name = "m_btnColorPicker";
         this.m_btnColorPicker.Click += new System.EventHandler(this.m_btnColorPicker_Click);
         // 
         // m_btnSavePalette
         // 
         resources.ApplyResources(this.m_btnSavePalette, "m_btnSavePalette");
         this.m_btnSavePalette.Name = "m_btnSavePalette";
         this.m_btnSavePalette.Click += new System.EventHandler(this.m_btnSavePalette_Click);
         // 
         // m_btnLoadPalette
         // 
         resources.ApplyResources(this.m_btnLoadPalette, "m_btnLoadPalette");
         this.m_btnLoadPalette.Name = "m_btnLoadPalette";
         this.m_btnLoadPalette.Click += new System.EventHandler(this.m_btnLoadPalette_Click);
         // 
         // label3
         // 
         resources.ApplyResources(this.label3, "label3");
         this.label3.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label3.Name = "label3";
         // 
         // label5
         // 
         resources.ApplyResources(this.label5, "label5");
         this.label5.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label5.Name = "label5";
         // 
         // label6
         // 
         resources.ApplyResources(this.label6, "label6");
         this.label6.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label6.Name = "label6";
         // 
         // m_nudLum
         // 
         resources.ApplyResources(this.m_nudLum, "m_nudLum");
         this.m_nudLum.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudLum.Name = "m_nudLum";
         this.m_nudLum.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudLum.TextChanged += new System.EventHandler(this.HSLTextChanged);
         // 
         // m_nudSat
         // 
         resources.ApplyResources(this.m_nudSat, "m_nudSat");
         this.m_nudSat.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudSat.Name = "m_nudSat";
         this.m_nudSat.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudSat.TextChanged += new System.EventHandler(this.HSLTextChanged);
         // 
         // m_nudHue
         // 
         resources.ApplyResources(this.m_nudHue, "m_nudHue");
         this.m_nudHue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudHue.Name = "m_nudHue";
         this.m_nudHue.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudHue.TextChanged += new System.EventHandler(this.HSLTextChanged);
         // 
         // m_groupBox2
         // 
         this.m_groupBox2.Controls.Add(this.m_emptyCustomColorLabel);
         this.m_groupBox2.Controls.Add(this.m_customColorPanel);
         this.m_groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.m_groupBox2, "m_groupBox2");
         this.m_groupBox2.Name = "m_groupBox2";
         this.m_groupBox2.TabStop = false;
         // 
         // m_emptyCustomColorLabel
         // 
         resources.ApplyResources(this.m_emptyCustomColorLabel, "m_emptyCustomColorLabel");
         this.m_emptyCustomColorLabel.Name = "m_emptyCustomColorLabel";
         // 
         // m_customColorPanel
         // 
         resources.ApplyResources(this.m_customColorPanel, "m_customColorPanel");
         this.m_customColorPanel.Name = "m_customColorPanel";
         this.m_customColorPanel.SelectedColorSquare = null;
         // 
         // m_groupBox1
         // 
         resources.ApplyResources(this.m_groupBox1, "m_groupBox1");
         this.m_groupBox1.Controls.Add(this.m_standardColorPanel);
         this.m_groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.m_groupBox1.Name = "m_groupBox1";
         this.m_groupBox1.TabStop = false;
         // 
         // m_standardColorPanel
         // 
         resources.ApplyResources(this.m_standardColorPanel, "m_standardColorPanel");
         this.m_standardColorPanel.Name = "m_standardColorPanel";
         this.m_standardColorPanel.SelectedColorSquare = null;
         // 
         // m_pnlBrightness
         // 
         resources.ApplyResources(this.m_pnlBrightness, "m_pnlBrightness");
         this.m_pnlBrightness.Name = "m_pnlBrightness";
         // 
         // m_pnlColorWheel
         // 
         this.m_pnlColorWheel.Brightness = 0;
         resources.ApplyResources(this.m_pnlColorWheel, "m_pnlColorWheel");
         this.m_pnlColorWheel.Name = "m_pnlColorWheel";
         // 
         // m_lblBlue
         // 
         resources.ApplyResources(this.m_lblBlue, "m_lblBlue");
         this.m_lblBlue.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.m_lblBlue.Name = "m_lblBlue";
         // 
         // m_lblGreen
         // 
         resources.ApplyResources(this.m_lblGreen, "m_lblGreen");
         this.m_lblGreen.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.m_lblGreen.Name = "m_lblGreen";
         // 
         // m_lblRed
         // 
         resources.ApplyResources(this.m_lblRed, "m_lblRed");
         this.m_lblRed.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.m_lblRed.Name = "m_lblRed";
         // 
         // m_nudBlue
         // 
         resources.ApplyResources(this.m_nudBlue, "m_nudBlue");
         this.m_nudBlue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudBlue.Name = "m_nudBlue";
         this.m_nudBlue.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudBlue.TextChanged += new System.EventHandler(this.RGBTextChanged);
         // 
         // m_nudGreen
         // 
         resources.ApplyResources(this.m_nudGreen, "m_nudGreen");
         this.m_nudGreen.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudGreen.Name = "m_nudGreen";
         this.m_nudGreen.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudGreen.TextChanged += new System.EventHandler(this.RGBTextChanged);
         // 
         // m_nudRed
         // 
         resources.ApplyResources(this.m_nudRed, "m_nudRed");
         this.m_nudRed.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudRed.Name = "m_nudRed";
         this.m_nudRed.Value = new decimal(new int[] {
            255,
            0,
            0,
            0});
         this.m_nudRed.TextChanged += new System.EventHandler(this.RGBTextChanged);
         // 
         // m_btnAddCustomColor
         // 
         this.m_btnAddCustomColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_btnAddCustomColor.DrawBorderAllways = false;
         this.m_btnAddCustomColor.Hover = false;
         this.m_btnAddCustomColor.Image = null;
         resources.ApplyResources(this.m_btnAddCustomColor, "m_btnAddCustomColor");
         this.m_btnAddCustomColor.Name = "m_btnAddCustomColor";
         this.m_btnAddCustomColor.Selected = false;
         this.m_toolTip.SetToolTip(this.m_btnAddCustomColor, resources.GetString("m_btnAddCustomColor.ToolTip"));
         this.m_btnAddCustomColor.Click += new System.EventHandler(this.btnAddCustomColor_Click);
         // 
         // m_removeCustomColor
         // 
         this.m_removeCustomColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_removeCustomColor.DrawBorderAllways = false;
         this.m_removeCustomColor.Hover = false;
         this.m_removeCustomColor.Image = null;
         resources.ApplyResources(this.m_removeCustomColor, "m_removeCustomColor");
         this.m_removeCustomColor.Name = "m_removeCustomColor";
         this.m_removeCustomColor.Selected = false;
         this.m_toolTip.SetToolTip(this.m_removeCustomColor, resources.GetString("m_removeCustomColor.ToolTip"));
         this.m_removeCustomColor.Click += new System.EventHandler(this.m_removeCustomColor_Click);
         // 
         // m_tabPageGradient
         // 
         resources.ApplyResources(this.m_tabPageGradient, "m_tabPageGradient");
         this.m_tabPageGradient.Controls.Add(this.m_groupBoxVariants);
         this.m_tabPageGradient.Controls.Add(this.m_groupBoxFocus);
         this.m_tabPageGradient.Controls.Add(this.m_groupBoxShape);
         this.m_tabPageGradient.Controls.Add(this.m_groupBoxDirection);
         this.m_tabPageGradient.Controls.Add(this.m_groupBoxColors);
         this.m_tabPageGradient.Name = "m_tabPageGradient";
         // 
         // m_groupBoxVariants
         // 
         this.m_groupBoxVariants.Controls.Add(panelVariant);
         resources.ApplyResources(this.m_groupBoxVariants, "m_groupBoxVariants");
         this.m_groupBoxVariants.Name = "m_groupBoxVariants";
         this.m_groupBoxVariants.TabStop = false;
         // 
         // panelVariant
         // 
         resources.ApplyResources(panelVariant, "panelVariant");
         panelVariant.BackColor = System.Drawing.SystemColors.Control;
         panelVariant.Name = "panelVariant";
         // 
         // m_groupBoxFocus
         // 
         this.m_groupBoxFocus.Controls.Add(this.m_upDownFocusHeight);
         this.m_groupBoxFocus.Controls.Add(this.m_trackBarFocusHeight);
         this.m_groupBoxFocus.Controls.Add(this.m_upDownFocusWidth);
         this.m_groupBoxFocus.Controls.Add(this.m_trackBarFocusWidth);
         this.m_groupBoxFocus.Controls.Add(this.m_lockWidthHeight);
         this.m_groupBoxFocus.Controls.Add(this.m_labelHeight);
         this.m_groupBoxFocus.Controls.Add(this.m_labelWidth);
         resources.ApplyResources(this.m_groupBoxFocus, "m_groupBoxFocus");
         this.m_groupBoxFocus.Name = "m_groupBoxFocus";
         this.m_groupBoxFocus.TabStop = false;
         // 
         // m_upDownFocusHeight
         // 
         resources.ApplyResources(this.m_upDownFocusHeight, "m_upDownFocusHeight");
         this.m_upDownFocusHeight.Name = "m_upDownFocusHeight";
         this.m_upDownFocusHeight.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
         this.m_upDownFocusHeight.ValueChanged += new System.EventHandler(this.m_upDownFocusHeight_ValueChanged);
         // 
         // m_trackBarFocusHeight
         // 
         resources.ApplyResources(this.m_trackBarFocusHeight, "m_trackBarFocusHeight");
         this.m_trackBarFocusHeight.LargeChange = 10;
         this.m_trackBarFocusHeight.Maximum = 100;
         this.m_trackBarFocusHeight.Name = "m_trackBarFocusHeight";
         this.m_trackBarFocusHeight.TickStyle = System.Windows.Forms.TickStyle.None;
         this.m_trackBarFocusHeight.ValueChanged += new System.EventHandler(this.m_trackBarFocusHeight_ValueChanged);
         // 
         // m_upDownFocusWidth
         // 
         resources.ApplyResources(this.m_upDownFocusWidth, "m_upDownFocusWidth");
         this.m_upDownFocusWidth.Name = "m_upDownFocusWidth";
         this.m_upDownFocusWidth.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
         this.m_upDownFocusWidth.ValueChanged += new System.EventHandler(this.m_upDownFocusWidth_ValueChanged);
         // 
         // m_trackBarFocusWidth
         // 
         resources.ApplyResources(this.m_trackBarFocusWidth, "m_trackBarFocusWidth");
         this.m_trackBarFocusWidth.LargeChange = 10;
         this.m_trackBarFocusWidth.Maximum = 100;
         this.m_trackBarFocusWidth.Name = "m_trackBarFocusWidth";
         this.m_trackBarFocusWidth.TickStyle = System.Windows.Forms.TickStyle.None;
         this.m_trackBarFocusWidth.ValueChanged += new System.EventHandler(this.m_trackBarFocusWidth_ValueChanged);
         // 
         // m_lockWidthHeight
         // 
         resources.ApplyResources(this.m_lockWidthHeight, "m_lockWidthHeight");
         this.m_lockWidthHeight.Name = "m_lockWidthHeight";
         this.m_lockWidthHeight.CheckedChanged += new System.EventHandler(this.m_lockWidthHeight_CheckedChanged);
         // 
         // m_labelHeight
         // 
         resources.ApplyResources(this.m_labelHeight, "m_labelHeight");
         this.m_labelHeight.Name = "m_labelHeight";
         // 
         // m_labelWidth
         // 
         resources.ApplyResources(this.m_labelWidth, "m_labelWidth");
         this.m_labelWidth.Name = "m_labelWidth";
         // 
         // compatabilityModeHeightAndWidth
         // 
         this.compatabilityModeHeightAndWidth = resources.GetString("CompatabilityModeHeightAndWidth");
         // 
         // m_groupBoxShape
         // 
         this.m_groupBoxShape.Controls.Add(this.m_labelFalloff);
         this.m_groupBoxShape.Controls.Add(this.m_upDownFallOffRate);
         this.m_groupBoxShape.Controls.Add(this.m_trackBarFallOffrate);
         this.m_groupBoxShape.Controls.Add(this.m_labelPeak);
         this.m_groupBoxShape.Controls.Add(this.m_rbBell);
         this.m_groupBoxShape.Controls.Add(this.m_rbTriangular);
         this.m_groupBoxShape.Controls.Add(this.m_upDownPeakPosition);
         this.m_groupBoxShape.Controls.Add(this.m_trackBarPeakPosition);
         this.m_groupBoxShape.Controls.Add(this.m_lblTriangular);
         resources.ApplyResources(this.m_groupBoxShape, "m_groupBoxShape");
         this.m_groupBoxShape.Name = "m_groupBoxShape";
         this.m_groupBoxShape.TabStop = false;
         // 
         // m_labelFalloff
         // 
         resources.ApplyResources(this.m_labelFalloff, "m_labelFalloff");
         this.m_labelFalloff.Name = "m_labelFalloff";
         // 
         // m_upDownFallOffRate
         // 
         resources.ApplyResources(this.m_upDownFallOffRate, "m_upDownFallOffRate");
         this.m_upDownFallOffRate.Name = "m_upDownFallOffRate";
         this.m_upDownFallOffRate.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
         this.m_upDownFallOffRate.ValueChanged += new System.EventHandler(this.m_upDownFallOffRate_ValueChanged);
         // 
         // m_trackBarFallOffrate
         // 
         resources.ApplyResources(this.m_trackBarFallOffrate, "m_trackBarFallOffrate");
         this.m_trackBarFallOffrate.LargeChange = 10;
         this.m_trackBarFallOffrate.Maximum = 100;
         this.m_trackBarFallOffrate.Name = "m_trackBarFallOffrate";
         this.m_trackBarFallOffrate.TickStyle = System.Windows.Forms.TickStyle.None;
         this.m_trackBarFallOffrate.ValueChanged += new System.EventHandler(this.m_trackBarFallOffrate_ValueChanged);
         // 
         // m_labelPeak
         // 
         resources.ApplyResources(this.m_labelPeak, "m_labelPeak");
         this.m_labelPeak.Name = "m_labelPeak";
         // 
         // m_rbBell
         // 
         resources.ApplyResources(this.m_rbBell, "m_rbBell");
         this.m_rbBell.Name = "m_rbBell";
         this.m_rbBell.CheckedChanged += new System.EventHandler(this.m_rbBell_CheckedChanged);
         // 
         // m_rbTriangular
         // 
         resources.ApplyResources(this.m_rbTriangular, "m_rbTriangular");
         this.m_rbTriangular.Name = "m_rbTriangular";
         this.m_rbTriangular.CheckedChanged += new System.EventHandler(this.m_rbTriangular_CheckedChanged);
         // 
         // m_upDownPeakPosition
         // 
         resources.ApplyResources(this.m_upDownPeakPosition, "m_upDownPeakPosition");
         this.m_upDownPeakPosition.Name = "m_upDownPeakPosition";
         this.m_upDownPeakPosition.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
         this.m_upDownPeakPosition.ValueChanged += new System.EventHandler(this.m_upDownPeakPosition_ValueChanged);
         // 
         // m_trackBarPeakPosition
         // 
         resources.ApplyResources(this.m_trackBarPeakPosition, "m_trackBarPeakPosition");
         this.m_trackBarPeakPosition.LargeChange = 10;
         this.m_trackBarPeakPosition.Maximum = 100;
         this.m_trackBarPeakPosition.Name = "m_trackBarPeakPosition";
         this.m_trackBarPeakPosition.TickStyle = System.Windows.Forms.TickStyle.None;
         this.m_trackBarPeakPosition.ValueChanged += new System.EventHandler(this.m_trackBarPeakPosition_ValueChanged);
         // 
         // m_lblTriangular
         // 
         resources.ApplyResources(this.m_lblTriangular, "m_lblTriangular");
         this.m_lblTriangular.Name = "m_lblTriangular";
         // 
         // m_groupBoxDirection
         // 
         this.m_groupBoxDirection.Controls.Add(this.m_lblCenter);
         this.m_groupBoxDirection.Controls.Add(this.m_lblDragText);
         this.m_groupBoxDirection.Controls.Add(this.m_lblVerticalLocation);
         this.m_groupBoxDirection.Controls.Add(this.m_lblHorizontalLocation);
         this.m_groupBoxDirection.Controls.Add(this.m_upDownCenterY);
         this.m_groupBoxDirection.Controls.Add(this.m_upDownCenterX);
         this.m_groupBoxDirection.Controls.Add(this.m_previewPanel);
         this.m_groupBoxDirection.Controls.Add(this.m_labelAngle);
         this.m_groupBoxDirection.Controls.Add(this.m_upDownAngle);
         this.m_groupBoxDirection.Controls.Add(this.m_rbPointBased);
         this.m_groupBoxDirection.Controls.Add(this.m_rbCustom);
         this.m_groupBoxDirection.Controls.Add(this.m_rbVertical);
         this.m_groupBoxDirection.Controls.Add(this.m_rbHorizontal);
         this.m_groupBoxDirection.Controls.Add(this.m_rbRadial);
         this.m_groupBoxDirection.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.m_groupBoxDirection, "m_groupBoxDirection");
         this.m_groupBoxDirection.Name = "m_groupBoxDirection";
         this.m_groupBoxDirection.TabStop = false;
         // 
         // m_lblCenter
         // 
         resources.ApplyResources(this.m_lblCenter, "m_lblCenter");
         this.m_lblCenter.Name = "m_lblCenter";
         // 
         // m_lblDragText
         // 
         resources.ApplyResources(this.m_lblDragText, "m_lblDragText");
         this.m_lblDragText.Name = "m_lblDragText";
         // 
         // m_lblVerticalLocation
         // 
         resources.ApplyResources(this.m_lblVerticalLocation, "m_lblVerticalLocation");
         this.m_lblVerticalLocation.Name = "m_lblVerticalLocation";
         // 
         // m_lblHorizontalLocation
         // 
         resources.ApplyResources(this.m_lblHorizontalLocation, "m_lblHorizontalLocation");
         this.m_lblHorizontalLocation.Name = "m_lblHorizontalLocation";
         // 
         // m_upDownCenterY
         // 
         resources.ApplyResources(this.m_upDownCenterY, "m_upDownCenterY");
         this.m_upDownCenterY.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
         this.m_upDownCenterY.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
         this.m_upDownCenterY.Name = "m_upDownCenterY";
         // 
         // m_upDownCenterX
         // 
         resources.ApplyResources(this.m_upDownCenterX, "m_upDownCenterX");
         this.m_upDownCenterX.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
         this.m_upDownCenterX.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
         this.m_upDownCenterX.Name = "m_upDownCenterX";
         // 
         // m_previewPanel
         // 
         this.m_previewPanel.Angle = 0F;
         this.m_previewPanel.BackColor = System.Drawing.SystemColors.Control;
         this.m_previewPanel.Center = new System.Drawing.Point(0, 0);
         resources.ApplyResources(this.m_previewPanel, "m_previewPanel");
         this.m_previewPanel.Name = "m_previewPanel";
         // 
         // m_labelAngle
         // 
         resources.ApplyResources(this.m_labelAngle, "m_labelAngle");
         this.m_labelAngle.Name = "m_labelAngle";
         // 
         // m_upDownAngle
         // 
         resources.ApplyResources(this.m_upDownAngle, "m_upDownAngle");
         this.m_upDownAngle.Maximum = new decimal(new int[] {
            360,
            0,
            0,
            0});
         this.m_upDownAngle.Name = "m_upDownAngle";
         this.m_upDownAngle.ValueChanged += new System.EventHandler(this.m_upDownAngle_ValueChanged);
         // 
         // m_rbPointBased
         // 
         resources.ApplyResources(this.m_rbPointBased, "m_rbPointBased");
         this.m_rbPointBased.Name = "m_rbPointBased";
         this.m_rbPointBased.CheckedChanged += new System.EventHandler(this.m_rbPointBased_CheckedChanged);
         // 
         // m_rbCustom
         // 
         resources.ApplyResources(this.m_rbCustom, "m_rbCustom");
         this.m_rbCustom.Name = "m_rbCustom";
         this.m_rbCustom.CheckedChanged += new System.EventHandler(this.m_rbCustom_CheckedChanged);
         // 
         // m_rbVertical
         // 
         resources.ApplyResources(this.m_rbVertical, "m_rbVertical");
         this.m_rbVertical.Name = "m_rbVertical";
         this.m_rbVertical.CheckedChanged += new System.EventHandler(this.m_rbVertical_CheckedChanged);
         // 
         // m_rbHorizontal
         // 
         resources.ApplyResources(this.m_rbHorizontal, "m_rbHorizontal");
         this.m_rbHorizontal.Checked = true;
         this.m_rbHorizontal.Name = "m_rbHorizontal";
         this.m_rbHorizontal.TabStop = true;
         this.m_rbHorizontal.CheckedChanged += new System.EventHandler(this.m_rbHorizontal_CheckedChanged);
         // 
         // m_rbRadial
         // 
         resources.ApplyResources(this.m_rbRadial, "m_rbRadial");
         this.m_rbRadial.Name = "m_rbRadial";
         this.m_rbRadial.CheckedChanged += new System.EventHandler(this.m_rbRadial_CheckedChanged);
         // 
         // m_groupBoxColors
         // 
         this.m_groupBoxColors.Controls.Add(this.m_nudOneColorBrightness);
         this.m_groupBoxColors.Controls.Add(this.m_lblColor3);
         this.m_groupBoxColors.Controls.Add(this.m_lblColor2);
         this.m_groupBoxColors.Controls.Add(this.m_lblColor1);
         this.m_groupBoxColors.Controls.Add(this.m_rbThreeColors);
         this.m_groupBoxColors.Controls.Add(this.m_gradientColor3);
         this.m_groupBoxColors.Controls.Add(this.m_trackBarOneColorBrightness);
         this.m_groupBoxColors.Controls.Add(this.m_labelLight);
         this.m_groupBoxColors.Controls.Add(this.m_labelDark);
         this.m_groupBoxColors.Controls.Add(this.m_rbTwoColors);
         this.m_groupBoxColors.Controls.Add(this.m_rbOneColor);
         this.m_groupBoxColors.Controls.Add(this.m_gradientColor2);
         this.m_groupBoxColors.Controls.Add(this.m_gradientColor1);
         resources.ApplyResources(this.m_groupBoxColors, "m_groupBoxColors");
         this.m_groupBoxColors.Name = "m_groupBoxColors";
         this.m_groupBoxColors.TabStop = false;
         // 
         // m_nudOneColorBrightness
         // 
         resources.ApplyResources(this.m_nudOneColorBrightness, "m_nudOneColorBrightness");
         this.m_nudOneColorBrightness.Name = "m_nudOneColorBrightness";
         this.m_nudOneColorBrightness.TextChanged += new System.EventHandler(this.OneColorBrightnessTextChanged);
         // 
         // m_lblColor3
         // 
         resources.ApplyResources(this.m_lblColor3, "m_lblColor3");
         this.m_lblColor3.Name = "m_lblColor3";
         // 
         // m_lblColor2
         // 
         resources.ApplyResources(this.m_lblColor2, "m_lblColor2");
         this.m_lblColor2.Name = "m_lblColor2";
         // 
         // m_lblColor1
         // 
         resources.ApplyResources(this.m_lblColor1, "m_lblColor1");
         this.m_lblColor1.Name = "m_lblColor1";
         // 
         // m_rbThreeColors
         // 
         resources.ApplyResources(this.m_rbThreeColors, "m_rbThreeColors");
         this.m_rbThreeColors.Name = "m_rbThreeColors";
         // 
         // m_gradientColor3
         // 
         resources.ApplyResources(this.m_gradientColor3, "m_gradientColor3");
         this.m_gradientColor3.BackColor = System.Drawing.Color.White;
         this.m_gradientColor3.CellPreview = false;
         this.m_gradientColor3.CheckerImageScale = 3;
         this.m_gradientColor3.Color = System.Drawing.Color.Empty;
         this.m_gradientColor3.ColorOnly = true;
         this.m_gradientColor3.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_gradientColor3.DrawBorderAllways = true;
         this.m_gradientColor3.EnablePreview = true;
         this.m_gradientColor3.FillStyle = null;
         this.m_gradientColor3.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_gradientColor3.Hover = false;
         this.m_gradientColor3.Image = null;
         this.m_gradientColor3.Name = "m_gradientColor3";
         this.m_gradientColor3.ReadOnly = false;
         this.m_gradientColor3.Selected = false;
         this.m_gradientColor3.ShowTransparency = false;
         this.m_gradientColor3.StyleDialogText = "";
         // 
         // m_trackBarOneColorBrightness
         // 
         resources.ApplyResources(this.m_trackBarOneColorBrightness, "m_trackBarOneColorBrightness");
         this.m_trackBarOneColorBrightness.Maximum = 100;
         this.m_trackBarOneColorBrightness.Name = "m_trackBarOneColorBrightness";
         this.m_trackBarOneColorBrightness.TickStyle = System.Windows.Forms.TickStyle.None;
         this.m_trackBarOneColorBrightness.ValueChanged += new System.EventHandler(this.m_trackBarOneColorBrightness_ValueChanged);
         // 
         // m_labelLight
         // 
         resources.ApplyResources(this.m_labelLight, "m_labelLight");
         this.m_labelLight.Name = "m_labelLight";
         // 
         // m_labelDark
         // 
         resources.ApplyResources(this.m_labelDark, "m_labelDark");
         this.m_labelDark.Name = "m_labelDark";
         // 
         // m_rbTwoColors
         // 
         resources.ApplyResources(this.m_rbTwoColors, "m_rbTwoColors");
         this.m_rbTwoColors.Name = "m_rbTwoColors";
         // 
         // m_rbOneColor
         // 
         resources.ApplyResources(this.m_rbOneColor, "m_rbOneColor");
         this.m_rbOneColor.Name = "m_rbOneColor";
         // 
         // m_gradientColor2
         // 
         resources.ApplyResources(this.m_gradientColor2, "m_gradientColor2");
         this.m_gradientColor2.BackColor = System.Drawing.Color.White;
         this.m_gradientColor2.CellPreview = false;
         this.m_gradientColor2.CheckerImageScale = 3;
         this.m_gradientColor2.Color = System.Drawing.Color.Empty;
         this.m_gradientColor2.ColorOnly = true;
         this.m_gradientColor2.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_gradientColor2.DrawBorderAllways = true;
         this.m_gradientColor2.EnablePreview = true;
         this.m_gradientColor2.FillStyle = null;
         this.m_gradientColor2.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_gradientColor2.Hover = false;
         this.m_gradientColor2.Image = null;
         this.m_gradientColor2.Name = "m_gradientColor2";
         this.m_gradientColor2.ReadOnly = false;
         this.m_gradientColor2.Selected = false;
         this.m_gradientColor2.ShowTransparency = false;
         this.m_gradientColor2.StyleDialogText = "";
         // 
         // m_gradientColor1
         // 
         resources.ApplyResources(this.m_gradientColor1, "m_gradientColor1");
         this.m_gradientColor1.BackColor = System.Drawing.Color.White;
         this.m_gradientColor1.CellPreview = false;
         this.m_gradientColor1.CheckerImageScale = 3;
         this.m_gradientColor1.Color = System.Drawing.Color.Empty;
         this.m_gradientColor1.ColorOnly = true;
         this.m_gradientColor1.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_gradientColor1.DrawBorderAllways = true;
         this.m_gradientColor1.EnablePreview = true;
         this.m_gradientColor1.FillStyle = null;
         this.m_gradientColor1.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_gradientColor1.Hover = false;
         this.m_gradientColor1.Image = null;
         this.m_gradientColor1.Name = "m_gradientColor1";
         this.m_gradientColor1.ReadOnly = false;
         this.m_gradientColor1.Selected = false;
         this.m_gradientColor1.ShowTransparency = false;
         this.m_gradientColor1.StyleDialogText = "";
         // 
         // m_tabPagePattern
         // 
         resources.ApplyResources(this.m_tabPagePattern, "m_tabPagePattern");
         this.m_tabPagePattern.Controls.Add(this.m_lblColor2Pattern);
         this.m_tabPagePattern.Controls.Add(this.m_lblColor1Pattern);
         this.m_tabPagePattern.Controls.Add(this.m_labelPatternName);
         this.m_tabPagePattern.Controls.Add(this.label1);
         this.m_tabPagePattern.Controls.Add(this.m_patternForeColor);
         this.m_tabPagePattern.Controls.Add(this.m_patternBackColor);
         this.m_tabPagePattern.Controls.Add(this.label4);
         this.m_tabPagePattern.Controls.Add(this.m_groupBoxPattern);
         this.m_tabPagePattern.Name = "m_tabPagePattern";
         // 
         // m_lblColor2Pattern
         // 
         resources.ApplyResources(this.m_lblColor2Pattern, "m_lblColor2Pattern");
         this.m_lblColor2Pattern.Name = "m_lblColor2Pattern";
         // 
         // m_lblColor1Pattern
         // 
         resources.ApplyResources(this.m_lblColor1Pattern, "m_lblColor1Pattern");
         this.m_lblColor1Pattern.Name = "m_lblColor1Pattern";
         // 
         // m_labelPatternName
         // 
         this.m_labelPatternName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         this.m_labelPatternName.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.m_labelPatternName, "m_labelPatternName");
         this.m_labelPatternName.Name = "m_labelPatternName";
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label1.Name = "label1";
         // 
         // m_patternForeColor
         // 
         this.m_patternForeColor.BackColor = System.Drawing.Color.White;
         this.m_patternForeColor.CellPreview = false;
         this.m_patternForeColor.CheckerImageScale = 3;
         this.m_patternForeColor.Color = System.Drawing.Color.Empty;
         this.m_patternForeColor.ColorOnly = true;
         this.m_patternForeColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_patternForeColor.DrawBorderAllways = true;
         this.m_patternForeColor.EnablePreview = true;
         this.m_patternForeColor.FillStyle = null;
         this.m_patternForeColor.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_patternForeColor.Hover = false;
         this.m_patternForeColor.Image = null;
         resources.ApplyResources(this.m_patternForeColor, "m_patternForeColor");
         this.m_patternForeColor.Name = "m_patternForeColor";
         this.m_patternForeColor.ReadOnly = false;
         this.m_patternForeColor.Selected = false;
         this.m_patternForeColor.ShowTransparency = false;
         this.m_patternForeColor.StyleDialogText = "";
         // 
         // m_patternBackColor
         // 
         this.m_patternBackColor.BackColor = System.Drawing.Color.White;
         this.m_patternBackColor.CellPreview = false;
         this.m_patternBackColor.CheckerImageScale = 3;
         this.m_patternBackColor.Color = System.Drawing.Color.Empty;
         this.m_patternBackColor.ColorOnly = true;
         this.m_patternBackColor.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_patternBackColor.DrawBorderAllways = true;
         this.m_patternBackColor.EnablePreview = true;
         this.m_patternBackColor.FillStyle = null;
         this.m_patternBackColor.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_patternBackColor.Hover = false;
         this.m_patternBackColor.Image = null;
         resources.ApplyResources(this.m_patternBackColor, "m_patternBackColor");
         this.m_patternBackColor.Name = "m_patternBackColor";
         this.m_patternBackColor.ReadOnly = false;
         this.m_patternBackColor.Selected = false;
         this.m_patternBackColor.ShowTransparency = false;
         this.m_patternBackColor.StyleDialogText = "";
         // 
         // label4
         // 
         resources.ApplyResources(this.label4, "label4");
         this.label4.FlatStyle = System.Windows.Forms.FlatStyle.System;
         this.label4.Name = "label4";
         // 
         // m_groupBoxPattern
         // 
         this.m_groupBoxPattern.Controls.Add(this.m_patternPanel);
         this.m_groupBoxPattern.FlatStyle = System.Windows.Forms.FlatStyle.System;
         resources.ApplyResources(this.m_groupBoxPattern, "m_groupBoxPattern");
         this.m_groupBoxPattern.Name = "m_groupBoxPattern";
         this.m_groupBoxPattern.TabStop = false;
         // 
         // m_patternPanel
         // 
         resources.ApplyResources(this.m_patternPanel, "m_patternPanel");
         this.m_patternPanel.Name = "m_patternPanel";
         this.m_patternPanel.SelectedColorSquare = null;
         // 
         // m_tabPageTexture
         // 
         resources.ApplyResources(this.m_tabPageTexture, "m_tabPageTexture");
         this.m_tabPageTexture.Controls.Add(this.label2);
         this.m_tabPageTexture.Controls.Add(this.m_rbTile);
         this.m_tabPageTexture.Controls.Add(this.m_rbStretch);
         this.m_tabPageTexture.Controls.Add(this.m_btnSelectTexture);
         this.m_tabPageTexture.Controls.Add(this.m_texturePanel);
         this.m_tabPageTexture.Name = "m_tabPageTexture";
         // 
         // label2
         // 
         resources.ApplyResources(this.label2, "label2");
         this.label2.Name = "label2";
         // 
         // m_rbTile
         // 
         resources.ApplyResources(this.m_rbTile, "m_rbTile");
         this.m_rbTile.Name = "m_rbTile";
         // 
         // m_rbStretch
         // 
         resources.ApplyResources(this.m_rbStretch, "m_rbStretch");
         this.m_rbStretch.Name = "m_rbStretch";
         // 
         // m_btnSelectTexture
         // 
         resources.ApplyResources(this.m_btnSelectTexture, "m_btnSelectTexture");
         this.m_btnSelectTexture.Name = "m_btnSelectTexture";
         this.m_btnSelectTexture.Click += new System.EventHandler(this.m_btnSelectTexture_Click);
         // 
         // m_texturePanel
         // 
         this.m_texturePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
         resources.ApplyResources(this.m_texturePanel, "m_texturePanel");
         this.m_texturePanel.Name = "m_texturePanel";
         // 
         // m_tabPageNoFill
         // 
         resources.ApplyResources(this.m_tabPageNoFill, "m_tabPageNoFill");
         this.m_tabPageNoFill.Controls.Add(this.m_lblNoFill);
         this.m_tabPageNoFill.Name = "m_tabPageNoFill";
         // 
         // m_lblNoFill
         // 
         resources.ApplyResources(this.m_lblNoFill, "m_lblNoFill");
         this.m_lblNoFill.Name = "m_lblNoFill";
         // 
         // m_btnOK
         // 
         resources.ApplyResources(this.m_btnOK, "m_btnOK");
         this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.m_btnOK.Name = "m_btnOK";
         this.m_btnOK.Click += new System.EventHandler(this.btnOK_Click);
         // 
         // m_btnCancel
         // 
         this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
         this.m_btnCancel.Name = "m_btnCancel";
         this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
         // 
         // m_lblTransparency
         // 
         resources.ApplyResources(this.m_lblTransparency, "m_lblTransparency");
         this.m_lblTransparency.Name = "m_lblTransparency";
         // 
         // m_label3
         // 
         resources.ApplyResources(this.m_label3, "m_label3");
         this.m_label3.Name = "m_label3";
         // 
         // m_checkBoxPreview
         // 
         resources.ApplyResources(this.m_checkBoxPreview, "m_checkBoxPreview");
         this.m_checkBoxPreview.Name = "m_checkBoxPreview";
         this.m_checkBoxPreview.CheckedChanged += new System.EventHandler(this.m_checkBoxPreview_CheckedChanged);
         // 
         // m_lblCurrentColor
         // 
         resources.ApplyResources(this.m_lblCurrentColor, "m_lblCurrentColor");
         this.m_lblCurrentColor.Name = "m_lblCurrentColor";
         // 
         // m_lblNew
         // 
         resources.ApplyResources(this.m_lblNew, "m_lblNew");
         this.m_lblNew.Name = "m_lblNew";
         // 
         // m_nudTransparency
         // 
         resources.ApplyResources(this.m_nudTransparency, "m_nudTransparency");
         this.m_nudTransparency.Name = "m_nudTransparency";
         this.m_nudTransparency.TextChanged += new System.EventHandler(this.TransparencyTextChanged);
         // 
         // m_pnlCurrentColor
         // 
         resources.ApplyResources(this.m_pnlCurrentColor, "m_pnlCurrentColor");
         this.m_pnlCurrentColor.Name = "m_pnlCurrentColor";
         // 
         // m_pnlNewColor
         // 
         resources.ApplyResources(this.m_pnlNewColor, "m_pnlNewColor");
         this.m_pnlNewColor.Name = "m_pnlNewColor";
         // 
         // m_trackBarTransparency
         // 
         resources.ApplyResources(this.m_trackBarTransparency, "m_trackBarTransparency");
         this.m_trackBarTransparency.BackColor = System.Drawing.SystemColors.Control;
         this.m_trackBarTransparency.Maximum = 100;
         this.m_trackBarTransparency.Name = "m_trackBarTransparency";
         this.m_trackBarTransparency.TickStyle = System.Windows.Forms.TickStyle.None;
         this.m_trackBarTransparency.ValueChanged += new System.EventHandler(this.trackBarTransparency_ValueChanged);
         // 
         // m_lblTriangular
         // 
         resources.ApplyResources(this.m_lblTriangular, "m_lblTriangular");
         this.m_lblTriangular.Name = "m_lblTriangular";
         this.m_lblTriangular.Visible = false;
         // 
         // aaFillStyleSelectionDialog
         // 
         this.AcceptButton = this.m_btnOK;
         resources.ApplyResources(this, "$this");
         this.CancelButton = this.m_btnCancel;
         this.ControlBox = false;
         this.Controls.Add(this.m_nudTransparency);
         this.Controls.Add(this.m_lblCurrentColor);
         this.Controls.Add(this.m_lblNew);
         this.Controls.Add(this.m_pnlCurrentColor);
         this.Controls.Add(this.m_pnlNewColor);
         this.Controls.Add(this.m_checkBoxPreview);
         this.Controls.Add(this.m_label3);
         this.Controls.Add(this.m_lblTransparency);
         this.Controls.Add(this.m_trackBarTransparency);
         this.Controls.Add(this.m_btnCancel);
         this.Controls.Add(this.m_btnOK);
         this.Controls.Add(this.m_tabControl1);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "aaFillStyleSelectionDialog";
         this.ShowInTaskbar = false;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.Load += new System.EventHandler(this.aaFillStyleSelectionDialog_Load);
         this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.aaFillStyleSelectionDialog_MouseUp);
         this.m_tabControl1.ResumeLayout(false);
         this.m_tabPageColors.ResumeLayout(false);
         this.m_tabPageColors.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudLum)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudSat)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudHue)).EndInit();
         this.m_groupBox2.ResumeLayout(false);
         this.m_groupBox1.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.m_nudBlue)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudGreen)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudRed)).EndInit();
         this.m_tabPageGradient.ResumeLayout(false);
         this.m_groupBoxVariants.ResumeLayout(false);
         this.m_groupBoxFocus.ResumeLayout(false);
         this.m_groupBoxFocus.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownFocusHeight)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarFocusHeight)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownFocusWidth)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarFocusWidth)).EndInit();
         this.m_groupBoxShape.ResumeLayout(false);
         this.m_groupBoxShape.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownFallOffRate)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarFallOffrate)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownPeakPosition)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarPeakPosition)).EndInit();
         this.m_groupBoxDirection.ResumeLayout(false);
         this.m_groupBoxDirection.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownCenterY)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownCenterX)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_upDownAngle)).EndInit();
         this.m_groupBoxColors.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.m_nudOneColorBrightness)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarOneColorBrightness)).EndInit();
         this.m_tabPagePattern.ResumeLayout(false);
         this.m_tabPagePattern.PerformLayout();
         this.m_groupBoxPattern.ResumeLayout(false);
         this.m_tabPageTexture.ResumeLayout(false);
         this.m_tabPageTexture.PerformLayout();
         this.m_tabPageNoFill.ResumeLayout(false);
         this.m_tabPageNoFill.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_nudTransparency)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_trackBarTransparency)).EndInit();
         this.ResumeLayout(false);
         this.PerformLayout();
      }
   }
}
