namespace ElleLix.Visualization.AnimationEditor
{
   partial class aaUserInputStringControl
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
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaUserInputStringControl));
         this.m_messageLabel = new System.Windows.Forms.Label();
         this.m_messageExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.m_shortcutControl = new ElleLix.Visualization.AnimationEditor.aaShortcutControl();
         this.m_interactionLabel = new System.Windows.Forms.Label();
         this.m_inputOnlyCheckBox = new System.Windows.Forms.CheckBox();
         this.m_encryptCheckBox = new System.Windows.Forms.CheckBox();
         this.m_replacementCharacterTextBox = new System.Windows.Forms.TextBox();
         this.m_keypadCheckBox = new System.Windows.Forms.CheckBox();
         this.m_echoCharactersCheckBox = new System.Windows.Forms.CheckBox();
         this.m_passwordCheckBox = new System.Windows.Forms.CheckBox();
         this.m_messageStaticTextButton = new aaStaticTextButton();
         m_bottomHostPanel.SuspendLayout();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_bottomHostPanel
         // 
         this.m_bottomHostPanel.Controls.Add(this.m_messageStaticTextButton);
         this.m_bottomHostPanel.Controls.Add(this.m_passwordCheckBox);
         this.m_bottomHostPanel.Controls.Add(this.m_keypadCheckBox);
         this.m_bottomHostPanel.Controls.Add(this.m_echoCharactersCheckBox);
         this.m_bottomHostPanel.Controls.Add(this.m_encryptCheckBox);
         this.m_bottomHostPanel.Controls.Add(this.m_replacementCharacterTextBox);
         this.m_bottomHostPanel.Controls.Add(this.m_inputOnlyCheckBox);
         this.m_bottomHostPanel.Controls.Add(this.m_interactionLabel);
         this.m_bottomHostPanel.Controls.Add(this.m_shortcutControl);
         this.m_bottomHostPanel.Controls.Add(this.m_messageExpressionEdit);
         this.m_bottomHostPanel.Controls.Add(this.m_messageLabel);
         this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 300);
         resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageLabel, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageExpressionEdit, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_shortcutControl, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_interactionLabel, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_inputOnlyCheckBox, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_replacementCharacterTextBox, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_encryptCheckBox, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_echoCharactersCheckBox, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_keypadCheckBox, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_passwordCheckBox, 0);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageStaticTextButton, 0);
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         // 
         // m_splitContainer
         // 
         resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
         // 
         // m_messageLabel
         // 
         resources.ApplyResources(this.m_messageLabel, "m_messageLabel");
         this.m_messageLabel.Name = "m_messageLabel";
         // 
         // m_messageExpressionEdit
         // 
         resources.ApplyResources(this.m_messageExpressionEdit, "m_messageExpressionEdit");
         this.m_messageExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         this.m_messageExpressionEdit.Expression = "";
         this.m_messageExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_messageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 22);
         this.m_messageExpressionEdit.Name = "m_messageExpressionEdit";
         // 
         // m_shortcutControl
         // 
         resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
         this.m_shortcutControl.Name = "m_shortcutControl";
         this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
         // 
         // m_interactionLabel
         // 
         resources.ApplyResources(this.m_interactionLabel, "m_interactionLabel");
         this.m_interactionLabel.Name = "m_interactionLabel";
         // 
         // m_inputOnlyCheckBox
         // 
         resources.ApplyResources(this.m_inputOnlyCheckBox, "m_inputOnlyCheckBox");
         this.m_inputOnlyCheckBox.Name = "m_inputOnlyCheckBox";
         this.m_inputOnlyCheckBox.CheckedChanged += new System.EventHandler(this.InputOnly_CheckedChanged);
         // 
         // m_encryptCheckBox
         // 
         resources.ApplyResources(this.m_encryptCheckBox, "m_encryptCheckBox");
         this.m_encryptCheckBox.Name = "m_encryptCheckBox";
         // 
         // m_replacementCharacterTextBox
         // 
         resources.ApplyResources(this.m_replacementCharacterTextBox, "m_replacementCharacterTextBox");
         this.m_replacementCharacterTextBox.Name = "m_replacementCharacterTextBox";
         this.m_replacementCharacterTextBox.Leave += new System.EventHandler(this.m_replacementCharacterTextBox_Leave);
         // 
         // m_keypadCheckBox
         // 
         resources.ApplyResources(this.m_keypadCheckBox, "m_keypadCheckBox");
         this.m_keypadCheckBox.Checked = true;
         this.m_keypadCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
         this.m_keypadCheckBox.Name = "m_keypadCheckBox";
         // 
         // m_echoCharactersCheckBox
         // 
         resources.ApplyResources(this.m_echoCharactersCheckBox, "m_echoCharactersCheckBox");
         this.m_echoCharactersCheckBox.Checked = true;
         this.m_echoCharactersCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
         this.m_echoCharactersCheckBox.Name = "m_echoCharactersCheckBox";
         // 
         // m_passwordCheckBox
         // 
         resources.ApplyResources(this.m_passwordCheckBox, "m_passwordCheckBox");
         this.m_passwordCheckBox.Checked = true;
         this.m_passwordCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
         this.m_passwordCheckBox.Name = "m_passwordCheckBox";
         this.m_passwordCheckBox.CheckedChanged += new System.EventHandler(this.OnPassword_CheckChanged);
         // 
         // m_messageStaticTextButton
         // 
         resources.ApplyResources(this.m_messageStaticTextButton, "m_messageStaticTextButton");
         this.m_messageStaticTextButton.Name = "m_messageStaticTextButton";
         // 
         // aaUserInputStringControl
         // 
         resources.ApplyResources(this, "$this");
         this.Name = "aaUserInputStringControl";
         m_bottomHostPanel.ResumeLayout(false);
         m_bottomHostPanel.PerformLayout();
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel1.PerformLayout();
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.ResumeLayout(false);

      }

      #endregion

      private System.Windows.Forms.Label m_messageLabel;
      private aaExpressionEdit m_messageExpressionEdit;
      private aaShortcutControl m_shortcutControl;
      private System.Windows.Forms.Label m_interactionLabel;
      internal System.Windows.Forms.CheckBox m_inputOnlyCheckBox;
      private System.Windows.Forms.CheckBox m_encryptCheckBox;
      private System.Windows.Forms.TextBox m_replacementCharacterTextBox;
      internal System.Windows.Forms.CheckBox m_echoCharactersCheckBox;
      private System.Windows.Forms.CheckBox m_keypadCheckBox;
      internal System.Windows.Forms.CheckBox m_passwordCheckBox;
      protected bool m_suppressRadioChecked;
      protected bool m_animationPageValidated;
      private aaStaticTextButton m_messageStaticTextButton;
   }
}
