/*
 * Edits a user-input string animation: LoadData copies the animation's expression, message,
 * shortcut and option flags into the page's controls, and SaveData writes them back. The Load
 * event finds or creates a page-preference object in the graphic element's shared ambient data,
 * which LoadData reads to restore the splitter position and SaveVariables updates. The checkbox
 * handlers keep dependent controls consistent: echo and password are enabled only with input-only,
 * and the replacement character and encrypt only with input-only plus password. Change events
 * funnel into ValidateAnimationPage, which m_suppressRadioChecked mutes during LoadData.
 */
using System;
using System.Windows.Forms;
using System.Text;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
   public partial class aaUserInputStringControl : aaStringControl
   {
      #region Private Members
      /// <summary>
      /// Set only in the Load handler; while it is null, SaveVariables stores nothing.
      /// </summary>
      private aaGraphicElement m_GraphicElement;
      /// <summary>
      /// Stored under the UserInputStringPagePreference key of the element's shared ambient data,
      /// so a later load gets back the same instance and its SplitDistance.
      /// </summary>
      aaUserInputStringPagePreferences m_UserInputStringPagePreference = null;
      #endregion

      public aaUserInputStringControl()
      {
         // InitializeComponent wires the input-only and password handlers, which call
         // ValidateAnimationPage themselves; the remaining option controls are routed straight to
         // it below.
         InitializeComponent();
         m_shortcutControl.Initialize();
         m_shortcutControl.ShortcutChanged += new ShortcutChangedEventHandler(ValidateAnimationPage);
         m_keypadCheckBox.CheckedChanged += new EventHandler(ValidateAnimationPage);
         m_echoCharactersCheckBox.CheckedChanged += new EventHandler(ValidateAnimationPage);
         m_encryptCheckBox.CheckedChanged += new EventHandler(ValidateAnimationPage);
         m_replacementCharacterTextBox.TextChanged += new EventHandler(ValidateAnimationPage);
         Load += new EventHandler(aaUserInputStringControl_Load);
      }

      void aaUserInputStringControl_Load(object sender, EventArgs e)
      {
         // Without an animation nothing is cached, so LoadData skips the splitter restore and
         // SaveVariables does nothing.
         if (null != m_animation)
         {
            m_GraphicElement = m_animation.GraphicElement;
            if (null != m_GraphicElement &&
                null != m_GraphicElement.SharedAmbientData)
            {
               // The 'as' cast gives null when the key holds nothing or another type; a new
               // preference object is then created and stored in its place.
               m_UserInputStringPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.UserInputStringPagePreference) as aaUserInputStringPagePreferences;

               if (null == m_UserInputStringPagePreference)
               {
                  m_UserInputStringPagePreference = new aaUserInputStringPagePreferences();
                  if (null != m_UserInputStringPagePreference)
                  {
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.UserInputStringPagePreference, m_UserInputStringPagePreference);
                  }
               }
            }
         }
      }

      #region Public Methods

      public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
      {
         // The target expression is limited to writable attributes, while the message editor keeps
         // the designer's All filter and is tied to m_messageStaticTextButton.
         base.Initialize(animationEditor, animation);
         m_expressionEdit.Initialize(animationEditor, animation);
         m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;
         m_messageExpressionEdit.Initialize(animationEditor, animation, m_messageStaticTextButton);
      }

      public override void LoadData()
      {
         aaUserInputAnimation uia = m_animation as aaUserInputAnimation;
         if (uia != null)
         {
            m_expressionEdit.LoadData(uia.Expression);
            m_messageExpressionEdit.LoadData(uia.Message);

            // Setting Checked below still runs the input-only and password handlers, but with this
            // flag set their ValidateAnimationPage calls do nothing.
            m_suppressRadioChecked = true;
            m_shortcutControl.ShortcutKey = uia.ShortcutKey;
            // Input-only goes first because its handler unchecks password and encrypt when it
            // turns off; those boxes are assigned afterwards. Unchecking password at the later
            // step still clears encrypt through OnPassword_CheckChanged.
            m_inputOnlyCheckBox.Checked = uia.InputOnly;
            m_keypadCheckBox.Checked = uia.UseKeypad;
            m_encryptCheckBox.Checked = uia.Encrypt;
            // A stored '\0' means no character was chosen, so the box shows "*"; any other value,
            // say '#', is shown as "#".
            if (uia.ReplacementCharacter == '\0')
            {
               m_replacementCharacterTextBox.Text = "*";
            }
            else
            {
               m_replacementCharacterTextBox.Text = uia.ReplacementCharacter.ToString();
            }
            // For the Password type the echo box keeps its current state and only the password box
            // is checked.
            if (uia.EchoCharacterType == eEchoCharacterType.No)
            {
               m_echoCharactersCheckBox.Checked = false;
            }
            else if (uia.EchoCharacterType == eEchoCharacterType.Yes)
            {
               m_echoCharactersCheckBox.Checked = true;
            }
            m_passwordCheckBox.Checked = (uia.EchoCharacterType == eEchoCharacterType.Password);

            // Enabled states are set again here because the handlers run only when Checked
            // actually changes; for example the designer already checks password, so loading a
            // Password animation raises no event.
            bool bInputOnly = m_inputOnlyCheckBox.Checked;
            m_echoCharactersCheckBox.Enabled = bInputOnly;
            m_passwordCheckBox.Enabled       = bInputOnly;

            if (bInputOnly && m_passwordCheckBox.Checked)
            {
               m_replacementCharacterTextBox.Enabled = true;
               m_encryptCheckBox.Enabled             = true;
            }
            else
            {
               m_replacementCharacterTextBox.Enabled = false;
               m_encryptCheckBox.Enabled             = false;
            }

            m_suppressRadioChecked = false;

           
            //now update the split distance
            if (null != m_UserInputStringPagePreference)
            {
               int iVal = m_UserInputStringPagePreference.SplitDistance;
               // Zero or a negative value means nothing was saved yet, so the designer layout is
               // kept.
               if (iVal > 0)
               {
                  try
                  {
                     // The SplitterDistance setter throws when the value does not fit the current
                     // container size; the error is logged and loading goes on.
                     m_splitContainer.SplitterDistance = iVal;
                  }
                  catch (Exception ex)
                  {
                     string errorMessage = String.Format("Error: User Input String animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                     Logger.LogError(errorMessage);
                  }
               }
            }
         }

         //If the editor is read-only, the inputs stay disabled
         if (m_animationEditor != null && m_animationEditor.IsReadOnly == true)
         {
            // This block runs last so it overrides the enabled states set above, and it applies
            // even when the animation is not a user-input animation.
            m_messageStaticTextButton.Enabled = false;
            m_inputOnlyCheckBox.Enabled = false;
            m_shortcutControl.Enabled = false;
            m_keypadCheckBox.Enabled = false;
            m_echoCharactersCheckBox.Enabled = false;
            m_passwordCheckBox.Enabled = false;
            m_replacementCharacterTextBox.Enabled = false;
            m_encryptCheckBox.Enabled = false;
         }
      }

      public override void SaveData()
      {
         aaUserInputAnimation uia = m_animation as aaUserInputAnimation;
         if (uia != null)
         {
            m_expressionEdit.SaveData(uia.Expression);
            m_messageExpressionEdit.SaveData(uia.Message);
            
            uia.InputOnly = m_inputOnlyCheckBox.Checked;
            uia.ShortcutKey = m_shortcutControl.ShortcutKey;
            uia.UseKeypad = m_keypadCheckBox.Checked;
            uia.Encrypt = m_encryptCheckBox.Checked;
            // Empty text or a single space leaves the stored character unchanged; otherwise only
            // the first character is kept, so "#$" saves '#'.
            if (m_replacementCharacterTextBox.Text.Length > 0 &&
                m_replacementCharacterTextBox.Text != " ")
            {
               uia.ReplacementCharacter = m_replacementCharacterTextBox.Text[0];
            }

            // Password outranks echo: with both boxes checked the type saved is Password, and No
            // is saved only when both are clear.
            if (m_passwordCheckBox.Checked)
            {
               uia.EchoCharacterType = eEchoCharacterType.Password;
            }
            else if (m_echoCharactersCheckBox.Checked)
            {
               uia.EchoCharacterType = eEchoCharacterType.Yes;
            }
            else
            {
               uia.EchoCharacterType = eEchoCharacterType.No;
            }

            // The data type is always String for this page, whatever it was before.
            uia.AnimationDataType = aaAnimationDataType.String;
         }
      }

      public override void SaveVariables()
      {
        
         //Save the splitter distance to the shared ambient data.
         if (null != m_GraphicElement &&
            null != m_GraphicElement.SharedAmbientData)
         {
            // A new object is created here only if the Load handler left none; it is registered
            // before SplitDistance is set, and since the same instance is stored, this order does
            // not change the saved value.
            if (null == m_UserInputStringPagePreference)
            {
               m_UserInputStringPagePreference = new aaUserInputStringPagePreferences();
            }
            if (null != m_UserInputStringPagePreference)
            {
               m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.UserInputStringPagePreference, m_UserInputStringPagePreference);
               //now update the split distance
               m_UserInputStringPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
            }
         }
         
      }

      public override void UpdateErrorStatus()
      {
         // Both expression editors refresh their own error display.
         m_expressionEdit.UpdateErrorStatus();
         m_messageExpressionEdit.UpdateErrorStatus();
      }

      #endregion Public Methods

      #region Private Methods

      /// <summary>
      /// Whenever something on the page is changed validate the animation. This method
      /// is the buck-stop for change events.
      /// </summary>
      private void ValidateAnimationPage(
         object sender, 
         EventArgs e)
      {
         // After the first call sets m_animationPageValidated, later changes skip validation until
         // the flag is cleared again.
         if (false == m_suppressRadioChecked &&
             false == m_animationPageValidated &&
             null != m_animationEditor)
         {
            m_animationEditor.ValidateCurrentAnimation();
            m_animationPageValidated = true;
         }
      }

      #endregion
      #region "Event handlers"

      private void OnPassword_CheckChanged(
         object sender,
         EventArgs e)
      {
         bool isPasswordCheck = m_passwordCheckBox.Checked;
         
         // Unchecking password also unchecks encrypt; checking it leaves encrypt as it was.
         if (false == isPasswordCheck)
         {
            m_encryptCheckBox.Checked = isPasswordCheck;
         }

         m_replacementCharacterTextBox.Enabled = isPasswordCheck;
         m_encryptCheckBox.Enabled             = isPasswordCheck;
         
         ValidateAnimationPage(sender, e);
      }

      private void InputOnly_CheckedChanged(
         object sender, 
         EventArgs e)
      {
         bool isInputOnlyCheck = m_inputOnlyCheckBox.Checked;
         
         // Turning input-only off clears password, which runs OnPassword_CheckChanged and clears
         // encrypt as well; the explicit encrypt reset repeats this.
         if (false == isInputOnlyCheck)
         {
            m_passwordCheckBox.Checked = isInputOnlyCheck;
            m_encryptCheckBox.Checked  = isInputOnlyCheck;
         }

         m_echoCharactersCheckBox.Enabled = isInputOnlyCheck;
         m_passwordCheckBox.Enabled       = isInputOnlyCheck;

         // The replacement box and encrypt are enabled only when input-only and password are both
         // checked, the same rule LoadData applies.
         if (isInputOnlyCheck && m_passwordCheckBox.Checked)
         {
            m_replacementCharacterTextBox.Enabled = true;
            m_encryptCheckBox.Enabled             = true;
         }
         else
         {
            m_replacementCharacterTextBox.Enabled = false;
            m_encryptCheckBox.Enabled             = false;
         }

         ValidateAnimationPage(sender, e);
      }

      private void m_replacementCharacterTextBox_Leave(
         object sender, 
         EventArgs e)
      {
         // Empty text or a lone space is refused: a message box is shown, the animation's stored
         // character, or "*" if there is no user-input animation, is put back, and focus returns
         // to the box.
         if (m_replacementCharacterTextBox.Text.Length == 0 ||
             m_replacementCharacterTextBox.Text == " ")
         {
            string message = aaGraphicEditorResource.GetString("AnimationEditor.EnterPasswordChar");
            string caption = aaGraphicEditorResource.GetString("AnimationEditor.Caption");
            MessageBox.Show(
               message,
               caption,
               MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk);
            aaUserInputAnimation uia = m_animation as aaUserInputAnimation;
            if (null != uia)
            {
               m_replacementCharacterTextBox.Text = uia.ReplacementCharacter.ToString();
            }
            else
            {
               m_replacementCharacterTextBox.Text = "*";
            }
            m_replacementCharacterTextBox.Focus();
         }
      }

      #endregion "Event handlers"
   }
}
