using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
   partial class aaShowSymbolControl
   {
      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private aaExpressionEdit m_titleExpressionControl;
      private System.Windows.Forms.Label m_titleTitle;
      private System.Windows.Forms.CheckBox m_checkAllowResize;
      private System.Windows.Forms.CheckBox m_checkShowCaption;
      private System.Windows.Forms.Label m_labelType;
      private System.Windows.Forms.RadioButton m_radioModeless;
      private System.Windows.Forms.RadioButton m_radioModal;
      private System.Windows.Forms.NumericUpDown m_editRelativeToY;
      private System.Windows.Forms.NumericUpDown m_editRelativeToX;
      private System.Windows.Forms.CheckBox m_checkUseSymbolNameForWindowTitle;
      private System.Windows.Forms.CheckBox m_checkHasCloseButton;
      private System.Windows.Forms.Label m_labelWindowStartY;
      private System.Windows.Forms.Label m_labelWindowStartX;
      private System.Windows.Forms.ComboBox m_comboWindowStart;
      private System.Windows.Forms.Label m_labelPosition;
      private System.Windows.Forms.CheckBox m_checkStretchHeight;
      private System.Windows.Forms.CheckBox m_checkStretchWidth;
      private System.Windows.Forms.CheckBox m_checkStretchSymbol;
      private System.Windows.Forms.NumericUpDown m_editWindowStartHeight;
      private System.Windows.Forms.NumericUpDown m_editWindowStartWidth;
      private System.Windows.Forms.Label m_labelWindowSizeHeight;
      private System.Windows.Forms.Label m_labelWindowSizeWidth;
      private System.Windows.Forms.ComboBox m_comboWindowSize;
      private System.Windows.Forms.Label m_widowSizeLabel;
      private aaShortcutControl m_shortcutControl;
      private aaStaticTextButton m_titleExpressionStaticButton;
      private System.Windows.Forms.ComboBox m_comboRelativeTo;
      private System.Windows.Forms.Label m_labelWindowScale;
      private System.Windows.Forms.Label m_labelWindowScalePercent;
      private System.Windows.Forms.NumericUpDown m_editStartSizePercentage;
      private System.Windows.Forms.Label label1;

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaShowSymbolControl));
         this.m_titleExpressionControl = new aaExpressionEdit();
         this.m_titleTitle = new System.Windows.Forms.Label();
         this.m_checkAllowResize = new System.Windows.Forms.CheckBox();
         this.m_checkShowCaption = new System.Windows.Forms.CheckBox();
         this.m_labelType = new System.Windows.Forms.Label();
         this.m_radioModeless = new System.Windows.Forms.RadioButton();
         this.m_radioModal = new System.Windows.Forms.RadioButton();
         this.m_editRelativeToY = new System.Windows.Forms.NumericUpDown();
         this.m_editRelativeToX = new System.Windows.Forms.NumericUpDown();
         this.m_checkUseSymbolNameForWindowTitle = new System.Windows.Forms.CheckBox();
         this.m_checkHasCloseButton = new System.Windows.Forms.CheckBox();
         this.m_labelWindowStartY = new System.Windows.Forms.Label();
         this.m_labelWindowStartX = new System.Windows.Forms.Label();
         this.m_comboWindowStart = new System.Windows.Forms.ComboBox();
         this.m_labelPosition = new System.Windows.Forms.Label();
         this.m_checkStretchHeight = new System.Windows.Forms.CheckBox();
         this.m_checkStretchWidth = new System.Windows.Forms.CheckBox();
         this.m_checkStretchSymbol = new System.Windows.Forms.CheckBox();
         this.m_editWindowStartHeight = new System.Windows.Forms.NumericUpDown();
         this.m_editWindowStartWidth = new System.Windows.Forms.NumericUpDown();
         this.m_labelWindowSizeHeight = new System.Windows.Forms.Label();
         this.m_labelWindowSizeWidth = new System.Windows.Forms.Label();
         this.m_comboWindowSize = new System.Windows.Forms.ComboBox();
         this.m_widowSizeLabel = new System.Windows.Forms.Label();
         this.m_shortcutControl = new aaShortcutControl();
         this.m_titleExpressionStaticButton = new aaStaticTextButton();
         this.m_comboRelativeTo = new System.Windows.Forms.ComboBox();
         this.m_editStartSizePercentage = new System.Windows.Forms.NumericUpDown();
         this.m_labelWindowScalePercent = new System.Windows.Forms.Label();
         this.m_labelWindowScale = new System.Windows.Forms.Label();
         this.label1 = new System.Windows.Forms.Label();
         this.m_bottomHostPanel.SuspendLayout();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.m_topHostPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_editRelativeToY)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editRelativeToX)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editWindowStartHeight)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editWindowStartWidth)).BeginInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editStartSizePercentage)).BeginInit();
         this.SuspendLayout();
         // 
         // m_expressionEdit
         // 
         this.m_expressionEdit.ExpressionEditType = aaExpressionEditType.VisualElementReference;
         resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
         // 
         // m_bottomHostPanel
         // 
         this.m_bottomHostPanel.Controls.Add(this.label1);
         this.m_bottomHostPanel.Controls.Add(this.m_labelWindowScale);
         this.m_bottomHostPanel.Controls.Add(this.m_labelWindowScalePercent);
         this.m_bottomHostPanel.Controls.Add(this.m_editStartSizePercentage);
         this.m_bottomHostPanel.Controls.Add(this.m_comboRelativeTo);
         this.m_bottomHostPanel.Controls.Add(this.m_titleExpressionStaticButton);
         this.m_bottomHostPanel.Controls.Add(this.m_shortcutControl);
         this.m_bottomHostPanel.Controls.Add(this.m_checkStretchHeight);
         this.m_bottomHostPanel.Controls.Add(this.m_checkStretchWidth);
         this.m_bottomHostPanel.Controls.Add(this.m_checkStretchSymbol);
         this.m_bottomHostPanel.Controls.Add(this.m_editWindowStartHeight);
         this.m_bottomHostPanel.Controls.Add(this.m_editWindowStartWidth);
         this.m_bottomHostPanel.Controls.Add(this.m_labelWindowSizeHeight);
         this.m_bottomHostPanel.Controls.Add(this.m_labelWindowSizeWidth);
         this.m_bottomHostPanel.Controls.Add(this.m_comboWindowSize);
         this.m_bottomHostPanel.Controls.Add(this.m_widowSizeLabel);
         this.m_bottomHostPanel.Controls.Add(this.m_titleExpressionControl);
         this.m_bottomHostPanel.Controls.Add(this.m_titleTitle);
         this.m_bottomHostPanel.Controls.Add(this.m_checkAllowResize);
         this.m_bottomHostPanel.Controls.Add(this.m_checkShowCaption);
         this.m_bottomHostPanel.Controls.Add(this.m_labelType);
         this.m_bottomHostPanel.Controls.Add(this.m_radioModeless);
         this.m_bottomHostPanel.Controls.Add(this.m_radioModal);
         this.m_bottomHostPanel.Controls.Add(this.m_editRelativeToY);
         this.m_bottomHostPanel.Controls.Add(this.m_editRelativeToX);
         this.m_bottomHostPanel.Controls.Add(this.m_checkUseSymbolNameForWindowTitle);
         this.m_bottomHostPanel.Controls.Add(this.m_checkHasCloseButton);
         this.m_bottomHostPanel.Controls.Add(this.m_labelWindowStartY);
         this.m_bottomHostPanel.Controls.Add(this.m_labelWindowStartX);
         this.m_bottomHostPanel.Controls.Add(this.m_comboWindowStart);
         this.m_bottomHostPanel.Controls.Add(this.m_labelPosition);
         this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 300);
         resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelPosition, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_comboWindowStart, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelWindowStartX, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelWindowStartY, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_checkHasCloseButton, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_checkUseSymbolNameForWindowTitle, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_editRelativeToX, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_editRelativeToY, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioModal, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioModeless, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelType, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_checkShowCaption, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_checkAllowResize, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_titleTitle, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_titleExpressionControl, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_widowSizeLabel, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_comboWindowSize, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelWindowSizeWidth, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelWindowSizeHeight, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_editWindowStartWidth, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_editWindowStartHeight, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_checkStretchSymbol, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_checkStretchWidth, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_checkStretchHeight, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_shortcutControl, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_titleExpressionStaticButton, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_comboRelativeTo, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_editStartSizePercentage, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelWindowScalePercent, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelWindowScale, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.label1, 0);
         // 
         // m_splitContainer
         // 
         resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
         // 
         // m_labelMain
         // 
         resources.ApplyResources(this.m_labelMain, "m_labelMain");
         // 
         // m_topHostPanel
         // 
         resources.ApplyResources(this.m_topHostPanel, "m_topHostPanel");
         // 
         // m_labelExpression
         // 
         resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
         // 
         // m_titleExpressionControl
         // 
         resources.ApplyResources(this.m_titleExpressionControl, "m_titleExpressionControl");
         this.m_titleExpressionControl.AttributeFilterType = aaAttributeFilterType.All;
         this.m_titleExpressionControl.Expression = "";
         this.m_titleExpressionControl.ExpressionEditType = aaExpressionEditType.Expression;
         this.m_titleExpressionControl.MinimumSize = new System.Drawing.Size(30, 24);
         this.m_titleExpressionControl.Name = "m_titleExpressionControl";
         // 
         // m_titleTitle
         // 
         resources.ApplyResources(this.m_titleTitle, "m_titleTitle");
         this.m_titleTitle.Name = "m_titleTitle";
         // 
         // m_checkAllowResize
         // 
         resources.ApplyResources(this.m_checkAllowResize, "m_checkAllowResize");
         this.m_checkAllowResize.Name = "m_checkAllowResize";
         // 
         // m_checkShowCaption
         // 
         resources.ApplyResources(this.m_checkShowCaption, "m_checkShowCaption");
         this.m_checkShowCaption.Name = "m_checkShowCaption";
         this.m_checkShowCaption.CheckedChanged += new System.EventHandler(this.m_showCaptionCheck_CheckedChanged);
         // 
         // m_labelType
         // 
         resources.ApplyResources(this.m_labelType, "m_labelType");
         this.m_labelType.Name = "m_labelType";
         // 
         // m_radioModeless
         // 
         resources.ApplyResources(this.m_radioModeless, "m_radioModeless");
         this.m_radioModeless.Name = "m_radioModeless";
         this.m_radioModeless.CheckedChanged += new System.EventHandler(this.m_modelessRadio_CheckedChanged);
         // 
         // m_radioModal
         // 
         resources.ApplyResources(this.m_radioModal, "m_radioModal");
         this.m_radioModal.Name = "m_radioModal";
         this.m_radioModal.TabStop = true;
         this.m_radioModal.CheckedChanged += new System.EventHandler(this.m_modalRadio_CheckedChanged);
         // 
         // m_editRelativeToY
         // 
         resources.ApplyResources(this.m_editRelativeToY, "m_editRelativeToY");
         this.m_editRelativeToY.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
         this.m_editRelativeToY.Name = "m_editRelativeToY";
         // 
         // m_editRelativeToX
         // 
         resources.ApplyResources(this.m_editRelativeToX, "m_editRelativeToX");
         this.m_editRelativeToX.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
         this.m_editRelativeToX.Name = "m_editRelativeToX";
         // 
         // m_checkUseSymbolNameForWindowTitle
         // 
         resources.ApplyResources(this.m_checkUseSymbolNameForWindowTitle, "m_checkUseSymbolNameForWindowTitle");
         this.m_checkUseSymbolNameForWindowTitle.Name = "m_checkUseSymbolNameForWindowTitle";
         this.m_checkUseSymbolNameForWindowTitle.CheckedChanged += new System.EventHandler(this.m_useSymbolNameForWindowTitleCheck_CheckedChanged);
         // 
         // m_checkHasCloseButton
         // 
         resources.ApplyResources(this.m_checkHasCloseButton, "m_checkHasCloseButton");
         this.m_checkHasCloseButton.Name = "m_checkHasCloseButton";
         // 
         // m_labelWindowStartY
         // 
         resources.ApplyResources(this.m_labelWindowStartY, "m_labelWindowStartY");
         this.m_labelWindowStartY.Name = "m_labelWindowStartY";
         // 
         // m_labelWindowStartX
         // 
         resources.ApplyResources(this.m_labelWindowStartX, "m_labelWindowStartX");
         this.m_labelWindowStartX.Name = "m_labelWindowStartX";
         // 
         // m_comboWindowStart
         // 
         resources.ApplyResources(this.m_comboWindowStart, "m_comboWindowStart");
         this.m_comboWindowStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboWindowStart.Name = "m_comboWindowStart";
         this.m_comboWindowStart.SelectedIndexChanged += new System.EventHandler(this.m_windowStartCombo_SelectedIndexChanged);
         // 
         // m_labelPosition
         // 
         resources.ApplyResources(this.m_labelPosition, "m_labelPosition");
         this.m_labelPosition.Name = "m_labelPosition";
         // 
         // m_checkStretchHeight
         // 
         resources.ApplyResources(this.m_checkStretchHeight, "m_checkStretchHeight");
         this.m_checkStretchHeight.Name = "m_checkStretchHeight";
         this.m_checkStretchHeight.CheckedChanged += new System.EventHandler(this.m_stretchHeightCheck_CheckedChanged);
         // 
         // m_checkStretchWidth
         // 
         resources.ApplyResources(this.m_checkStretchWidth, "m_checkStretchWidth");
         this.m_checkStretchWidth.Name = "m_checkStretchWidth";
         this.m_checkStretchWidth.CheckedChanged += new System.EventHandler(this.m_stretchWidthCheck_CheckedChanged);
         // 
         // m_checkStretchSymbol
         // 
         resources.ApplyResources(this.m_checkStretchSymbol, "m_checkStretchSymbol");
         this.m_checkStretchSymbol.Name = "m_checkStretchSymbol";
         // 
         // m_editWindowStartHeight
         // 
         resources.ApplyResources(this.m_editWindowStartHeight, "m_editWindowStartHeight");
         this.m_editWindowStartHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
         this.m_editWindowStartHeight.Name = "m_editWindowStartHeight";
         // 
         // m_editWindowStartWidth
         // 
         resources.ApplyResources(this.m_editWindowStartWidth, "m_editWindowStartWidth");
         this.m_editWindowStartWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
         this.m_editWindowStartWidth.Name = "m_editWindowStartWidth";
         // 
         // m_labelWindowSizeHeight
         // 
         resources.ApplyResources(this.m_labelWindowSizeHeight, "m_labelWindowSizeHeight");
         this.m_labelWindowSizeHeight.Name = "m_labelWindowSizeHeight";
         // 
         // m_labelWindowSizeWidth
         // 
         resources.ApplyResources(this.m_labelWindowSizeWidth, "m_labelWindowSizeWidth");
         this.m_labelWindowSizeWidth.Name = "m_labelWindowSizeWidth";
         // 
         // m_comboWindowSize
         // 
         resources.ApplyResources(this.m_comboWindowSize, "m_comboWindowSize");
         this.m_comboWindowSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboWindowSize.Name = "m_comboWindowSize";
         this.m_comboWindowSize.SelectedIndexChanged += new System.EventHandler(this.m_windowSizeCombo_SelectedIndexChanged);
         // 
         // m_widowSizeLabel
         // 
         resources.ApplyResources(this.m_widowSizeLabel, "m_widowSizeLabel");
         this.m_widowSizeLabel.Name = "m_widowSizeLabel";
         // 
         // m_shortcutControl
         // 
         resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
         this.m_shortcutControl.Name = "m_shortcutControl";
         this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
         // 
         // m_titleExpressionStaticButton
         // 
         resources.ApplyResources(this.m_titleExpressionStaticButton, "m_titleExpressionStaticButton");
         this.m_titleExpressionStaticButton.Name = "m_titleExpressionStaticButton";
         // 
         // m_comboRelativeTo
         // 
         resources.ApplyResources(this.m_comboRelativeTo, "m_comboRelativeTo");
         this.m_comboRelativeTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_comboRelativeTo.Name = "m_comboRelativeTo";
         this.m_comboRelativeTo.SelectedIndexChanged += new System.EventHandler(this.m_comboRelativeTo_SelectedIndexChanged);
         // 
         // m_editStartSizePercentage
         // 
         resources.ApplyResources(this.m_editStartSizePercentage, "m_editStartSizePercentage");
         this.m_editStartSizePercentage.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
         this.m_editStartSizePercentage.Name = "m_editStartSizePercentage";
         this.m_editStartSizePercentage.ValueChanged += new System.EventHandler(this.m_editStartSizePercentage_ValueChanged);
         // 
         // m_labelWindowScalePercent
         // 
         resources.ApplyResources(this.m_labelWindowScalePercent, "m_labelWindowScalePercent");
         this.m_labelWindowScalePercent.Name = "m_labelWindowScalePercent";
         // 
         // m_labelWindowScale
         // 
         resources.ApplyResources(this.m_labelWindowScale, "m_labelWindowScale");
         this.m_labelWindowScale.Name = "m_labelWindowScale";
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         // 
         // aaShowSymbolControl
         // 
         this.MinimumSize = new System.Drawing.Size(0, 370);
         this.Name = "aaShowSymbolControl";
         resources.ApplyResources(this, "$this");
         this.m_bottomHostPanel.ResumeLayout(false);
         this.m_bottomHostPanel.PerformLayout();
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.m_topHostPanel.ResumeLayout(false);
         this.m_topHostPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_editRelativeToY)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editRelativeToX)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editWindowStartHeight)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editWindowStartWidth)).EndInit();
         ((System.ComponentModel.ISupportInitialize)(this.m_editStartSizePercentage)).EndInit();
         this.ResumeLayout(false);
      }

      #endregion
   }
}
