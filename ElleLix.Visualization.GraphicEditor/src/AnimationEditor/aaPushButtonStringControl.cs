/*
 * Edits a push-button animation whose two values are string expressions. Initialize wires up the
 * attribute editor, the two value editors and the shortcut control, and LoadData then copies an
 * aaPushButtonAnimation into radio buttons, checkboxes, a delay box and the shortcut; SaveData
 * writes them back. A page-preferences object kept in the graphic element's shared ambient data
 * holds the splitter distance: the Load handler fetches it or creates and registers one, LoadData
 * applies it, and SaveVariables records the current distance. A preview button simulates presses.
 * Its mouse, Space-key and Click handlers share two flags so that each physical press runs
 * HandleMouseDown and HandleMouseUp once, and the label shows the value the button would send.
 */
namespace ElleLix.Visualization.AnimationEditor
{
   using System;
   using System.Windows.Forms;

   using ElleLix.Visualization.GraphicLibrary;

   using ElleLix.Diagnostics;

   using ElleLix.Visualization.GraphicEditor;

   /// <summary>
   /// Summary description for aaPushButtonStringControl.
   /// </summary>
   public class aaPushButtonStringControl : aaStringControl
   {
      /// <summary>
      /// Builds the designer controls and defers the shared-preference lookup to the Load event,
      /// where m_animation is read.
      /// </summary>
      public aaPushButtonStringControl()
      {
         InitializeComponent();

         Load += new EventHandler(
            aaPushButtonStringControl_Load);
      }

      /// <summary>
      /// Looks up the preference object by its shared-data key, casting with as so an entry of
      /// another type is treated like no entry. When nothing usable is found, a new instance is
      /// created and stored under the same key. Nothing is set when there is no animation, graphic
      /// element or shared data, and SaveVariables then does nothing either.
      /// </summary>
      private void aaPushButtonStringControl_Load(object sender, EventArgs e)
      {
         if (m_animation != null)
         {
            m_GraphicElement = m_animation.GraphicElement;
            if (m_GraphicElement != null &&
               m_GraphicElement.SharedAmbientData != null)
            {
               m_PushButtonStringPagePreference =
                  m_GraphicElement.SharedAmbientData.GetData(
                     aaSharedAmbientData.aaSharedDataKey.
                     aaEditor_PushButtonString_PagePreferences)
                  as aaPushButtonStringPagePreferences;

               if (m_PushButtonStringPagePreference == null)
               {
                  m_PushButtonStringPagePreference =
                     new aaPushButtonStringPagePreferences();

                  if (m_PushButtonStringPagePreference != null)
                  {
                     m_GraphicElement.SharedAmbientData.SetData(
                        aaSharedAmbientData.aaSharedDataKey.
                        aaEditor_PushButtonString_PagePreferences,
                        m_PushButtonStringPagePreference);
                  }
               }
            }
         }
      }

      /// <summary>
      /// The base class is initialized first, then the target attribute editor is limited to
      /// writable attributes. Each value editor is paired with its own static-text button.
      /// UpdateEnabledState runs at the end so the controls already reflect a read-only editor
      /// before any data is loaded.
      /// </summary>
      public override void Initialize(
         IAnimationEditor animationEditor,
         aaAnimation animation)
      {
         base.Initialize(animationEditor, animation);

         // Initialize the expression.
         //
         m_expressionEdit.Initialize(animationEditor, animation);
         m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;

         m_editValue1Expression.Initialize(
            animationEditor, animation, m_staticbuttonValue1);
         m_editValue2Expression.Initialize(
            animationEditor, animation, m_staticbuttonValue2);

         // Shortcut
         //
         m_shortcutControl.Initialize();

         UpdateEnabledState();
      }

      /// <summary>
      /// Returns without touching any control when the animation is not a push-button animation.
      /// The loading flag makes the CheckedChanged handlers skip their work while radios and
      /// checkboxes are set. UpdateEnabledState and UpdatePreview then run once, after every
      /// control holds its loaded value.
      /// </summary>
      public override void LoadData()
      {
         aaPushButtonAnimation pushButtonAnimation = m_animation
            as aaPushButtonAnimation;
         if (pushButtonAnimation == null)
         {
            return;
         }
         //
         // Don't want to update preview values while loading animation.
         //
         m_loadingAnimation = true;
         m_expressionEdit.LoadData(pushButtonAnimation.Attribute);

         // Only Direct, Toggle and Set have radio buttons, so any other stored action is shown as
         // Direct. SaveData will then write Direct back.
         if (IsSupportedButtonAction(pushButtonAnimation.PushButtonAction))
         {
            PushButtonAction = pushButtonAnimation.PushButtonAction;
         }
         else
         {
            PushButtonAction = aaPushButtonAction.Direct;
         }

         // A null value leaves its editor with its current text, which is empty from the designer
         // on first load.
         if (pushButtonAnimation.Value1 != null)
         {
            m_editValue1Expression.LoadData(pushButtonAnimation.Value1);
         }

         if (pushButtonAnimation.Value2 != null)
         {
            m_editValue2Expression.LoadData(pushButtonAnimation.Value2);
         }

         m_checkOnButtonRelease.Checked =
            pushButtonAnimation.TransmitValueOnButtonRelease;
         m_checkSendDataContinuous.Checked =
            pushButtonAnimation.ContinuouslyTransmitOnButtonDown;
         // The NumericUpDown range is 100 to 60000 with a default of 1000. The NumericUpDown.Value
         // setter throws ArgumentOutOfRangeException for a value outside Minimum and Maximum.
         m_editTimeBetweenDataSend.Value =
            pushButtonAnimation.ContinuouslyTransmitOnButtonDownDelay;

         m_shortcutControl.ShortcutKey =
            pushButtonAnimation.ShortcutKey;

         m_loadingAnimation = false;

         UpdateEnabledState();
         UpdatePreview();

         // aaPushButtonStringPagePreference
         if (m_PushButtonStringPagePreference != null)
         {
            // A distance of 0 or less is treated as never saved and leaves the designer's splitter
            // position in place. The unbraced if governs the whole try/catch below. SplitContainer
            // can reject a distance that doesn't fit the current panel sizes, so a failure is
            // logged and loading continues.
            int splitDistance =
               m_PushButtonStringPagePreference.SplitDistance;
            if (splitDistance > 0)

               try
               {
                  m_splitContainer.SplitterDistance =
                     splitDistance;
               }
               catch (System.Exception ex)
               {
                  string sErrorMsg = string.Format(
                     "Error: Push Button String animation session variable " +
                     "settings failed for the following reason: '{0}'",
                     ex.ToString());
                  Logger.LogError(sErrorMsg);
               }
         }
      }

      /// <summary>
      /// A box that is checked but disabled for the current action is unchecked first, so a hidden
      /// option is not saved. For example, if release transmission is checked but disabled, Checked
      /// becomes false. That change raises CheckedChanged, which re-runs UpdateEnabledState. This
      /// step runs even when the animation turns out not to be a push-button animation.
      /// </summary>
      public override void SaveData()
      {
         if (m_checkOnButtonRelease.Checked)
         {
            m_checkOnButtonRelease.Checked =
               m_checkOnButtonRelease.Enabled;
         }

         if (m_checkSendDataContinuous.Checked)
         {
            m_checkSendDataContinuous.Checked =
               m_checkSendDataContinuous.Enabled;
         }

         aaPushButtonAnimation pushButtonAnimation = m_animation
          as aaPushButtonAnimation;
         if (pushButtonAnimation == null)
         {
            return;
         }
         m_expressionEdit.SaveData(pushButtonAnimation.Attribute);

         pushButtonAnimation.PushButtonAction = PushButtonAction;

         m_editValue1Expression.SaveData(pushButtonAnimation.Value1);
         m_editValue2Expression.SaveData(pushButtonAnimation.Value2);

         pushButtonAnimation.TransmitValueOnButtonRelease =
            m_checkOnButtonRelease.Checked;
         pushButtonAnimation.ContinuouslyTransmitOnButtonDown =
            m_checkSendDataContinuous.Checked;
         // The decimal value lies within 100 to 60000 and is cast to int for the animation.
         pushButtonAnimation.ContinuouslyTransmitOnButtonDownDelay =
            (int)m_editTimeBetweenDataSend.Value;

         pushButtonAnimation.ShortcutKey =
            m_shortcutControl.ShortcutKey;
      }

      /// <summary>
      /// Does nothing unless the Load handler found a graphic element with shared data. The
      /// preference object is re-registered, created first if missing, and given the current
      /// splitter distance, which the next LoadData reapplies.
      /// </summary>
      public override void SaveVariables()
      {
         // aaPushButtonStringPagePreference
         if (m_GraphicElement != null)
         {
            if (m_GraphicElement.SharedAmbientData == null)
            {
               return;
            }
            
            if (m_PushButtonStringPagePreference == null)
            {
               m_PushButtonStringPagePreference =
                  new aaPushButtonStringPagePreferences();
            }

            if (m_PushButtonStringPagePreference != null)
            {
               m_GraphicElement.SharedAmbientData.SetData(
                  aaSharedAmbientData.aaSharedDataKey.
                  aaEditor_PushButtonString_PagePreferences,
                  m_PushButtonStringPagePreference);

               m_PushButtonStringPagePreference.SplitDistance =
                  m_splitContainer.SplitterDistance;
            }
         }
      }

      /// <summary>
      /// Error display is handled by each of the three expression editors; this forwards the
      /// refresh to all of them.
      /// </summary>
      public override void UpdateErrorStatus()
      {
         m_expressionEdit.UpdateErrorStatus();
         m_editValue1Expression.UpdateErrorStatus();
         m_editValue2Expression.UpdateErrorStatus();
      }

      //-----------------------------------------------------------------------
      // Properties
      //-----------------------------------------------------------------------
      #region Properties

      private aaPushButtonAction PushButtonAction
      {
         // Checks Direct, Toggle and Set in that order, so the last checked radio wins. When none
         // is checked, the result is Direct.
         get
         {
            aaPushButtonAction action = aaPushButtonAction.Direct;

            if (m_radioDirect.Checked)
            {
               action = aaPushButtonAction.Direct;
            }
            if (m_radioToggle.Checked)
            {
               action = aaPushButtonAction.Toggle;
            }
            if (m_radioSet.Checked)
            {
               action = aaPushButtonAction.Set;
            }

            return action;
         }

         // Each radio is assigned separately, and every change raises m_radioAction_CheckChanged.
         // Outside loading, that handler may run UpdateEnabledState and UpdatePreview several
         // times during one assignment.
         set
         {
            m_radioDirect.Checked =
               (value == aaPushButtonAction.Direct);

            m_radioToggle.Checked =
               (value == aaPushButtonAction.Toggle);

            m_radioSet.Checked =
               (value == aaPushButtonAction.Set);
         }
      }

      private string Expression1String
      {
         // An empty expression makes the preview show the label caption with a resource string
         // removed, not a blank value.
         get
         {
            // The exact expression text will be surprised by ampersand, using parent label text instead.
            if (m_editValue1Expression.Expression != string.Empty)
            {
               return m_editValue1Expression.Expression;
            }
            else
            {
               return m_labelValue1Expression.Text.Replace(aaGraphicEditorResource.GetString("ExpressionString.Ampersand1"), "");
            }
         }
      }

      private string Expression2String
      {
         get
         {
            // The exact expression text will be surprised by ampersand, using parent label text instead.
            if (m_editValue2Expression.Expression != string.Empty)
            {
               return m_editValue2Expression.Expression;
            }
            else
            {
               return m_labelValue2Expression.Text.Replace(aaGraphicEditorResource.GetString("ExpressionString.Ampersand2"), "");
            }
            
         }
      }

      #endregion

      //-----------------------------------------------------------------------
      // Implementation
      //-----------------------------------------------------------------------
      #region Implementation

      private bool IsSupportedButtonAction(aaPushButtonAction action)
      {
         // Lists the three actions that have radio buttons; LoadData uses this to choose its
         // fallback.
         switch (action)
         {
            case aaPushButtonAction.Direct:
            case aaPushButtonAction.Toggle:
            case aaPushButtonAction.Set:
            {
               return true;
            }
            default:
            {
               return false;
            }
         }
      }

      /// <summary>
      /// In a read-only editor the action, transmit, delay and shortcut controls are disabled and
      /// the method returns. The value expression controls are not changed in that branch.
      /// Otherwise, enabling follows what aaPushButtonAnimation reports the current action
      /// supports.
      /// </summary>
      private void UpdateEnabledState()
      {
         if (m_animationEditor != null && m_animationEditor.IsReadOnly)
         {
            // disable all UI elements.
            m_radioDirect.Enabled = false;
            m_radioToggle.Enabled = false;
            m_radioSet.Enabled = false;
            m_checkOnButtonRelease.Enabled = false;
            m_checkSendDataContinuous.Enabled = false;
            m_labelTimeBetweenDataSendNumeric.Enabled = false;
            m_editTimeBetweenDataSend.Enabled = false;
            m_shortcutControl.Enabled = false;
            return;
         }

         aaPushButtonAction actionType = PushButtonAction;

         // Control transmit on button release
         //
         bool bTransmitOnRelease = aaPushButtonAnimation.
            SupportsTransmitOnButtonRelease(actionType);
         m_checkOnButtonRelease.Enabled = bTransmitOnRelease;

         // Control continuous transmit
         //
         bool bContinuousTransmit =
            aaPushButtonAnimation.SupportsContinuousTransmit(actionType)
            && (!bTransmitOnRelease
               || !m_checkOnButtonRelease.Checked);
         m_checkSendDataContinuous.Enabled = bContinuousTransmit;

         // The delay label, edit box and millisecond label are enabled only when continuous
         // sending is both checked and allowed.
         m_labelTimeBetweenDataSendNumeric.Enabled =
            m_checkSendDataContinuous.Checked && bContinuousTransmit;
         m_editTimeBetweenDataSend.Enabled =
            m_checkSendDataContinuous.Checked && bContinuousTransmit;
         m_labelTimeBetweenDataSendNumericMillisecond.Enabled =
            m_checkSendDataContinuous.Checked && bContinuousTransmit;

         // This is the reverse rule: active continuous sending disables the release checkbox. The
         // two options therefore cannot both be changed at the same time.
         if (m_checkSendDataContinuous.Enabled && m_checkSendDataContinuous.Checked)
         {
            m_checkOnButtonRelease.Enabled = false;
         }

         // Control Value 1
         //
         bool bValue1Enabled =
            aaPushButtonAnimation.SupportsValue1Expression(actionType);
         m_labelValue1Expression.Enabled = bValue1Enabled;
         m_staticbuttonValue1.Enabled = bValue1Enabled;
         m_editValue1Expression.Enabled = bValue1Enabled;
         // IntelliSense is turned off when the text box is read-only or its button marks the value
         // as static text.
         if (!m_editValue1Expression.InlineTextBox.ReadOnly && !m_staticbuttonValue1.IsStaticText)
            m_editValue1Expression.InlineTextBox.SuppressIntellisense = false;
         else
            m_editValue1Expression.InlineTextBox.SuppressIntellisense = true;

         // Control Value 2
         //
         bool bValue2Enabled =
            aaPushButtonAnimation.SupportsValue2Expression(actionType);
         m_labelValue2Expression.Enabled = bValue2Enabled;
         m_staticbuttonValue2.Enabled = bValue2Enabled;
         m_editValue2Expression.Enabled = bValue2Enabled;
         // Value 2's text box is also made read-only when the action does not use Value 2.
         m_editValue2Expression.InlineTextBox.ReadOnly = !bValue2Enabled;
         if (!m_editValue2Expression.InlineTextBox.ReadOnly && !m_staticbuttonValue2.IsStaticText)
            m_editValue2Expression.InlineTextBox.SuppressIntellisense = false;
         else
            m_editValue2Expression.InlineTextBox.SuppressIntellisense = true;
      }

      /// <summary>
      /// Update the preview label.
      /// </summary>
      private void UpdatePreview()
      {
         // Resets the preview to the idle state for the action: Direct shows Value 2, the released
         // value; Toggle shows Value 1; Set shows an empty string. The description text comes from
         // resource strings keyed by the action.
         string resource = string.Empty;

         // Clear the value shown.
         m_labelValueSent.Text = string.Empty;

         switch (PushButtonAction)
         {
            case aaPushButtonAction.Direct:
               resource = aaGraphicEditorResource.GetString(
                  "PushButtonAnalogControl.aaPushButtonAction.Direct");
               m_previewValue = Expression2String;
               break;
            case aaPushButtonAction.Toggle:
               resource = aaGraphicEditorResource.GetString(
                  "PushButtonAnalogControl.aaPushButtonAction.Toggle");
               m_previewValue = Expression1String;
               break;
            case aaPushButtonAction.Set:
               resource = aaGraphicEditorResource.GetString(
                  "PushButtonAnalogControl.aaPushButtonAction.Set");
               m_previewValue = String.Empty;
               break;
         }

         // Show the label text.
         m_labelPreviewDescription.Text = resource;

         // m_previewValue is a string, so ToString returns the same text.
         m_labelValueSent.Text = m_previewValue.ToString();
      }
      #endregion

      //-----------------------------------------------------------------------
      // Event Handlers
      //-----------------------------------------------------------------------
      #region Event Handlers
      private void m_radioAction_CheckChanged(object sender, System.EventArgs e)
      {
         // Skipped while LoadData is filling controls, because LoadData refreshes state and
         // preview itself at the end.
         if (m_loadingAnimation)
            return;

         UpdateEnabledState();
         UpdatePreview();
      }

      /// <summary>
      /// Update the enabled state.
      /// </summary>
      private void m_checkOnButtonRelease_CheckedChanged(
         object sender, System.EventArgs e)
      {
         // Changing the release option can enable or disable continuous sending, so enabled state
         // is recomputed.
         if (m_loadingAnimation)
            return;

         UpdateEnabledState();
      }

      /// <summary>
      /// Update the enabled state.
      /// </summary>
      private void m_checkSendDataContinuous_CheckedChanged(
         object sender, System.EventArgs e)
      {
         // Changing continuous sending toggles the delay controls and the release checkbox, so
         // enabled state is recomputed.
         if (m_loadingAnimation)
            return;

         UpdateEnabledState();
      }

      /// <summary>
      /// Runs the press logic and marks it done, so the Click that follows this press does not run
      /// it again.
      /// </summary>
      private void m_buttonPreview_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         HandleMouseDown();
         m_isMouseDownProcessed = true;
      }

      /// <summary>
      /// When Click already ran the release logic, only the flag is cleared. Otherwise, such as a
      /// release off the button with no Click, the release logic runs here.
      /// </summary>
      private void m_buttonPreview_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
      {
         if (!m_isMouseUpProcessed)
         {
            HandleMouseUp();
         }
         else
         {
            m_isMouseUpProcessed = false;
         }
      }

      /// <summary>
      /// Only Space is handled here. Other keys that raise Click, such as Enter, reach only
      /// m_buttonPreview_Click, which then runs both the press and the release.
      /// </summary>
      private void m_buttonPreview_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Space)
         {
            HandleMouseDown();
            // The Click raised for this Space press must not repeat it.
            m_isMouseDownProcessed = true;
         }
      }

      /// <summary>
      /// The press flag is also cleared, so a Space press whose Click never came cannot suppress
      /// the next press.
      /// </summary>
      private void m_buttonPreview_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Space)
         {
            // Click comes before KeyUp for Space and may already have handled the release.
            if (!m_isMouseUpProcessed)
            {
               HandleMouseUp();
            }
            else
            {
               m_isMouseUpProcessed = false;
            }
            m_isMouseDownProcessed = false;
         }
      }

      /// <summary>
      /// Runs the press logic only if MouseDown or Space KeyDown has not done so, then always runs
      /// the release. For a mouse click the sequence is: MouseDown sets the press flag; Click
      /// clears it, runs the release and sets the release flag; MouseUp clears the release flag.
      /// Each half therefore runs once.
      /// </summary>
      private void m_buttonPreview_Click(object sender, System.EventArgs e)
      {
         if (!m_isMouseDownProcessed)
         {
            HandleMouseDown();
         }
         else
         {
            m_isMouseDownProcessed = false;
         }

         HandleMouseUp();
         m_isMouseUpProcessed = true;
      }

      /// <summary>
      /// Direct shows Value 1 while pressed. Toggle, when not set to act on release, flips between
      /// the two values: a preview of "A" equal to Value 1 becomes Value 2, and a preview matching
      /// neither starts at Value 1. If both values are equal, the first comparison always matches
      /// and the preview stays the same. Set shows Value 1 on press unless release is checked.
      /// </summary>
      private void HandleMouseDown()
      {

         // Process button down actions.
         switch (PushButtonAction)
         {
            case aaPushButtonAction.Direct:
               m_previewValue = Expression1String;
               break;

            case aaPushButtonAction.Toggle:
               if (m_checkOnButtonRelease.Checked == false)
               {
                  if (m_previewValue == Expression1String)
                     m_previewValue = Expression2String;
                  else if (m_previewValue == Expression2String)
                     m_previewValue = Expression1String;
                  else
                     m_previewValue = Expression1String;
               }
               break;

            case aaPushButtonAction.Set:
               if (m_checkOnButtonRelease.Checked == false)
                  m_previewValue = Expression1String;
               break;
         }
         m_labelValueSent.Text = m_previewValue.ToString();
      }

      /// <summary>
      /// Mirrors HandleMouseDown. Direct returns to Value 2 on release. Toggle and Set act here
      /// only when the release checkbox is checked, using the same flip rule and the same Value 1
      /// assignment.
      /// </summary>
      private void HandleMouseUp()
      {
         // Process button up actions.
         switch (PushButtonAction)
         {
            case aaPushButtonAction.Direct:
               m_previewValue = Expression2String;
               break;

            case aaPushButtonAction.Toggle:
               if (m_checkOnButtonRelease.Checked)
               {
                  if (m_previewValue == Expression1String)
                     m_previewValue = Expression2String;
                  else if (m_previewValue == Expression2String)
                     m_previewValue = Expression1String;
                  else
                     m_previewValue = Expression1String;
               }
               break;

            case aaPushButtonAction.Set:
               if (m_checkOnButtonRelease.Checked)
                  m_previewValue = Expression1String;
               break;
         }
         m_labelValueSent.Text = m_previewValue.ToString();
      }

      #endregion
      #region Member Variables

      /// <summary>
      /// Simulated value.
      /// </summary>
      protected string m_previewValue = "";

      /// <summary>
      /// True only while LoadData is assigning control values; the event handlers test it.
      /// </summary>
      private bool m_loadingAnimation = false;
      /// <summary>
      /// Set by MouseDown or a Space KeyDown and cleared by the Click of the same press.
      /// </summary>
      private bool m_isMouseDownProcessed = false;
      /// <summary>
      /// Set by Click and cleared by the MouseUp or Space KeyUp of the same press.
      /// </summary>
      private bool m_isMouseUpProcessed = false;

      #endregion
      #region Interface IDisposable

      /// <summary>
      /// Disposes the designer container when it exists, then lets the base class dispose the rest.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }
      #endregion
      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaPushButtonStringControl));
         this.m_labelValues = new System.Windows.Forms.Label();
         this.m_radioSet = new System.Windows.Forms.RadioButton();
         this.m_radioToggle = new System.Windows.Forms.RadioButton();
         this.m_radioDirect = new System.Windows.Forms.RadioButton();
         this.m_labelAction = new System.Windows.Forms.Label();
         this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
         this.m_linePreviewSeparator = new System.Windows.Forms.PictureBox();
         this.panel1 = new System.Windows.Forms.Panel();
         this.m_labelTimeBetweenDataSendNumericMillisecond = new System.Windows.Forms.Label();
         this.m_labelSendValue = new System.Windows.Forms.Label();
         this.m_checkOnButtonRelease = new System.Windows.Forms.CheckBox();
         this.m_labelTimeBetweenDataSendNumeric = new System.Windows.Forms.Label();
         this.m_editTimeBetweenDataSend = new System.Windows.Forms.NumericUpDown();
         this.m_checkSendDataContinuous = new System.Windows.Forms.CheckBox();
         this.m_shortcutControl = new ElleLix.Visualization.AnimationEditor.aaShortcutControl();
         this.panel2 = new System.Windows.Forms.Panel();
         this.m_labelPreviewDescription = new System.Windows.Forms.Label();
         this.m_labelValueSent = new System.Windows.Forms.Label();
         this.m_labelValue = new System.Windows.Forms.Label();
         this.m_buttonPreview = new System.Windows.Forms.Button();
         this.m_labelPreview = new System.Windows.Forms.Label();
         this.panel3 = new System.Windows.Forms.Panel();
         this.panel4 = new System.Windows.Forms.Panel();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.m_labelValue1Expression = new System.Windows.Forms.Label();
         this.m_labelValue2Expression = new System.Windows.Forms.Label();
         this.m_staticbuttonValue1 = new ElleLix.Visualization.AnimationEditor.aaStaticTextButton();
         this.m_editValue2Expression = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.m_staticbuttonValue2 = new ElleLix.Visualization.AnimationEditor.aaStaticTextButton();
         this.m_editValue1Expression = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
         this.m_bottomHostPanel.SuspendLayout();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.tableLayoutPanel2.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).BeginInit();
         this.panel1.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_editTimeBetweenDataSend)).BeginInit();
         this.panel2.SuspendLayout();
         this.panel3.SuspendLayout();
         this.panel4.SuspendLayout();
         this.tableLayoutPanel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_expressionEdit
         // 
         this.m_expressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.Writable;
         this.m_expressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.AttributeReference;
         resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
         // 
         // m_bottomHostPanel
         // 
         this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel2);
         this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 272);
         resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
         this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel2, 0);
         // 
         // m_labelExpression
         // 
         resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         // 
         // m_labelValues
         // 
         resources.ApplyResources(this.m_labelValues, "m_labelValues");
         this.m_labelValues.Name = "m_labelValues";
         // 
         // m_radioSet
         // 
         resources.ApplyResources(this.m_radioSet, "m_radioSet");
         this.m_radioSet.Name = "m_radioSet";
         this.m_radioSet.TabStop = true;
         this.m_radioSet.UseVisualStyleBackColor = true;
         this.m_radioSet.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckChanged);
         // 
         // m_radioToggle
         // 
         resources.ApplyResources(this.m_radioToggle, "m_radioToggle");
         this.m_radioToggle.Name = "m_radioToggle";
         this.m_radioToggle.TabStop = true;
         this.m_radioToggle.UseVisualStyleBackColor = true;
         this.m_radioToggle.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckChanged);
         // 
         // m_radioDirect
         // 
         resources.ApplyResources(this.m_radioDirect, "m_radioDirect");
         this.m_radioDirect.Name = "m_radioDirect";
         this.m_radioDirect.TabStop = true;
         this.m_radioDirect.UseVisualStyleBackColor = true;
         this.m_radioDirect.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckChanged);
         // 
         // m_labelAction
         // 
         resources.ApplyResources(this.m_labelAction, "m_labelAction");
         this.m_labelAction.Name = "m_labelAction";
         // 
         // tableLayoutPanel2
         // 
         resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
         this.tableLayoutPanel2.Controls.Add(this.m_linePreviewSeparator, 1, 2);
         this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 2);
         this.tableLayoutPanel2.Controls.Add(this.panel2, 2, 2);
         this.tableLayoutPanel2.Controls.Add(this.panel3, 0, 0);
         this.tableLayoutPanel2.Controls.Add(this.panel4, 0, 1);
         this.tableLayoutPanel2.Name = "tableLayoutPanel2";
         // 
         // m_linePreviewSeparator
         // 
         this.m_linePreviewSeparator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
         resources.ApplyResources(this.m_linePreviewSeparator, "m_linePreviewSeparator");
         this.m_linePreviewSeparator.Name = "m_linePreviewSeparator";
         this.m_linePreviewSeparator.TabStop = false;
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.m_labelTimeBetweenDataSendNumericMillisecond);
         this.panel1.Controls.Add(this.m_labelSendValue);
         this.panel1.Controls.Add(this.m_checkOnButtonRelease);
         this.panel1.Controls.Add(this.m_labelTimeBetweenDataSendNumeric);
         this.panel1.Controls.Add(this.m_editTimeBetweenDataSend);
         this.panel1.Controls.Add(this.m_checkSendDataContinuous);
         this.panel1.Controls.Add(this.m_shortcutControl);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // m_labelTimeBetweenDataSendNumericMillisecond
         // 
         resources.ApplyResources(this.m_labelTimeBetweenDataSendNumericMillisecond, "m_labelTimeBetweenDataSendNumericMillisecond");
         this.m_labelTimeBetweenDataSendNumericMillisecond.Name = "m_labelTimeBetweenDataSendNumericMillisecond";
         // 
         // m_labelSendValue
         // 
         resources.ApplyResources(this.m_labelSendValue, "m_labelSendValue");
         this.m_labelSendValue.Name = "m_labelSendValue";
         // 
         // m_checkOnButtonRelease
         // 
         resources.ApplyResources(this.m_checkOnButtonRelease, "m_checkOnButtonRelease");
         this.m_checkOnButtonRelease.Name = "m_checkOnButtonRelease";
         this.m_checkOnButtonRelease.CheckedChanged += new System.EventHandler(this.m_checkOnButtonRelease_CheckedChanged);
         // 
         // m_labelTimeBetweenDataSendNumeric
         // 
         resources.ApplyResources(this.m_labelTimeBetweenDataSendNumeric, "m_labelTimeBetweenDataSendNumeric");
         this.m_labelTimeBetweenDataSendNumeric.Name = "m_labelTimeBetweenDataSendNumeric";
         // 
         // m_editTimeBetweenDataSend
         // 
         resources.ApplyResources(this.m_editTimeBetweenDataSend, "m_editTimeBetweenDataSend");
         this.m_editTimeBetweenDataSend.Maximum = new decimal(new int[] {
            60000,
            0,
            0,
            0});
         this.m_editTimeBetweenDataSend.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
         this.m_editTimeBetweenDataSend.Name = "m_editTimeBetweenDataSend";
         this.m_editTimeBetweenDataSend.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
         // 
         // m_checkSendDataContinuous
         // 
         resources.ApplyResources(this.m_checkSendDataContinuous, "m_checkSendDataContinuous");
         this.m_checkSendDataContinuous.Name = "m_checkSendDataContinuous";
         this.m_checkSendDataContinuous.CheckedChanged += new System.EventHandler(this.m_checkSendDataContinuous_CheckedChanged);
         // 
         // m_shortcutControl
         // 
         resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
         this.m_shortcutControl.Name = "m_shortcutControl";
         this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.m_labelPreviewDescription);
         this.panel2.Controls.Add(this.m_labelValueSent);
         this.panel2.Controls.Add(this.m_labelValue);
         this.panel2.Controls.Add(this.m_buttonPreview);
         this.panel2.Controls.Add(this.m_labelPreview);
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.Name = "panel2";
         // 
         // m_labelPreviewDescription
         // 
         resources.ApplyResources(this.m_labelPreviewDescription, "m_labelPreviewDescription");
         this.m_labelPreviewDescription.Name = "m_labelPreviewDescription";
         // 
         // m_labelValueSent
         // 
         this.m_labelValueSent.AutoEllipsis = true;
         resources.ApplyResources(this.m_labelValueSent, "m_labelValueSent");
         this.m_labelValueSent.Name = "m_labelValueSent";
         // 
         // m_labelValue
         // 
         resources.ApplyResources(this.m_labelValue, "m_labelValue");
         this.m_labelValue.Name = "m_labelValue";
         // 
         // m_buttonPreview
         // 
         this.m_buttonPreview.BackColor = System.Drawing.SystemColors.ButtonFace;
         resources.ApplyResources(this.m_buttonPreview, "m_buttonPreview");
         this.m_buttonPreview.Name = "m_buttonPreview";
         this.m_buttonPreview.UseVisualStyleBackColor = false;
         this.m_buttonPreview.Click += new System.EventHandler(this.m_buttonPreview_Click);
         this.m_buttonPreview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_buttonPreview_MouseDown);
         this.m_buttonPreview.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_buttonPreview_KeyUp);
         this.m_buttonPreview.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_buttonPreview_MouseUp);
         this.m_buttonPreview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_buttonPreview_KeyDown);
         // 
         // m_labelPreview
         // 
         resources.ApplyResources(this.m_labelPreview, "m_labelPreview");
         this.m_labelPreview.Name = "m_labelPreview";
         // 
         // panel3
         // 
         this.tableLayoutPanel2.SetColumnSpan(this.panel3, 3);
         this.panel3.Controls.Add(this.m_labelAction);
         this.panel3.Controls.Add(this.m_labelValues);
         this.panel3.Controls.Add(this.m_radioDirect);
         this.panel3.Controls.Add(this.m_radioSet);
         this.panel3.Controls.Add(this.m_radioToggle);
         resources.ApplyResources(this.panel3, "panel3");
         this.panel3.Name = "panel3";
         // 
         // panel4
         // 
         this.tableLayoutPanel2.SetColumnSpan(this.panel4, 3);
         this.panel4.Controls.Add(this.tableLayoutPanel1);
         resources.ApplyResources(this.panel4, "panel4");
         this.panel4.Name = "panel4";
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.m_labelValue1Expression, 1, 0);
         this.tableLayoutPanel1.Controls.Add(this.m_labelValue2Expression, 1, 1);
         this.tableLayoutPanel1.Controls.Add(this.m_staticbuttonValue1, 2, 0);
         this.tableLayoutPanel1.Controls.Add(this.m_editValue2Expression, 3, 1);
         this.tableLayoutPanel1.Controls.Add(this.m_staticbuttonValue2, 2, 1);
         this.tableLayoutPanel1.Controls.Add(this.m_editValue1Expression, 3, 0);
         this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 58);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // m_labelValue1Expression
         // 
         resources.ApplyResources(this.m_labelValue1Expression, "m_labelValue1Expression");
         this.m_labelValue1Expression.Name = "m_labelValue1Expression";
         // 
         // m_labelValue2Expression
         // 
         resources.ApplyResources(this.m_labelValue2Expression, "m_labelValue2Expression");
         this.m_labelValue2Expression.Name = "m_labelValue2Expression";
         // 
         // m_staticbuttonValue1
         // 
         resources.ApplyResources(this.m_staticbuttonValue1, "m_staticbuttonValue1");
         this.m_staticbuttonValue1.Name = "m_staticbuttonValue1";
         // 
         // m_editValue2Expression
         // 
         this.m_editValue2Expression.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         resources.ApplyResources(this.m_editValue2Expression, "m_editValue2Expression");
         this.m_editValue2Expression.Expression = "";
         this.m_editValue2Expression.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_editValue2Expression.MinimumSize = new System.Drawing.Size(30, 22);
         this.m_editValue2Expression.Name = "m_editValue2Expression";
         // 
         // m_staticbuttonValue2
         // 
         resources.ApplyResources(this.m_staticbuttonValue2, "m_staticbuttonValue2");
         this.m_staticbuttonValue2.Name = "m_staticbuttonValue2";
         // 
         // m_editValue1Expression
         // 
         this.m_editValue1Expression.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
         resources.ApplyResources(this.m_editValue1Expression, "m_editValue1Expression");
         this.m_editValue1Expression.Expression = "";
         this.m_editValue1Expression.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
         this.m_editValue1Expression.MinimumSize = new System.Drawing.Size(30, 22);
         this.m_editValue1Expression.Name = "m_editValue1Expression";
         // 
         // aaPushButtonStringControl
         // 
         resources.ApplyResources(this, "$this");
         this.Name = "aaPushButtonStringControl";
         this.m_bottomHostPanel.ResumeLayout(false);
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel1.PerformLayout();
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.tableLayoutPanel2.ResumeLayout(false);
         ((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).EndInit();
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.m_editTimeBetweenDataSend)).EndInit();
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         this.panel3.ResumeLayout(false);
         this.panel3.PerformLayout();
         this.panel4.ResumeLayout(false);
         this.tableLayoutPanel1.ResumeLayout(false);
         this.tableLayoutPanel1.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion
      #region Member variables
      /// <summary>
      /// Stays null in this class; Dispose checks for that before disposing it.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Label m_labelValues;
      private System.Windows.Forms.RadioButton m_radioSet;
      private System.Windows.Forms.RadioButton m_radioToggle;
      private System.Windows.Forms.RadioButton m_radioDirect;
      private System.Windows.Forms.Label m_labelAction;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.PictureBox m_linePreviewSeparator;
      private System.Windows.Forms.Label m_labelPreviewDescription;
      private System.Windows.Forms.Label m_labelValueSent;
      private System.Windows.Forms.Label m_labelValue;
      private System.Windows.Forms.Button m_buttonPreview;
      private System.Windows.Forms.Label m_labelPreview;
      private System.Windows.Forms.Label m_labelTimeBetweenDataSendNumericMillisecond;
      private System.Windows.Forms.Label m_labelSendValue;
      private System.Windows.Forms.CheckBox m_checkOnButtonRelease;
      private System.Windows.Forms.Label m_labelTimeBetweenDataSendNumeric;
      private System.Windows.Forms.NumericUpDown m_editTimeBetweenDataSend;
      private System.Windows.Forms.CheckBox m_checkSendDataContinuous;
      private aaShortcutControl m_shortcutControl;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.Panel panel4;
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private aaExpressionEdit m_editValue1Expression;
      private System.Windows.Forms.Label m_labelValue1Expression;
      private System.Windows.Forms.Label m_labelValue2Expression;
      private aaExpressionEdit m_editValue2Expression;
      private aaStaticTextButton m_staticbuttonValue1;
      private aaStaticTextButton m_staticbuttonValue2;

      // aaPushButton_StringPagePreferences
      private aaPushButtonStringPagePreferences m_PushButtonStringPagePreference = null;
      /// <summary>
      /// Set by the Load handler from the animation. While it is null, SaveVariables does nothing.
      /// </summary>
      private aaGraphicElement m_GraphicElement = null;

      #endregion
   }
}
