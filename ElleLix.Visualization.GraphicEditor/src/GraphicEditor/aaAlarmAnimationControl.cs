/*
 * Edits an alarm animation in one of two modes: standard, where one writable attribute reference
 * is entered and the five alarm expressions (in alarm, acked, mode, severity, shelved) are built
 * from it, or custom, where those five are typed directly; an indicator expression is edited in
 * both. Initialize binds every editor to the animation, LoadData copies the animation's values
 * into the editors and SaveData writes them back. The two radio buttons choose the mode through
 * EnableControls, and each expression change asks the animation editor to revalidate. On Load,
 * alarm page preferences are fetched from the graphic's shared ambient data or created there, and
 * SaveVariables stores them again.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ElleLix.Visualization.AnimationEditor;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
   public partial class aaAlarmAnimationControl : aaAnimationControl
   {
      /// <summary>
      /// Taken from the animation in the Load handler; while it is null, SaveVariables does
      /// nothing.
      /// </summary>
      private aaGraphicElement m_GraphicElement;
      /// <summary>
      /// The instance kept in the graphic's shared ambient data under the AlarmPagePreferences key,
      /// so other readers of that key see the same object.
      /// </summary>
      private aaAlarmPagePreferences m_AlarmPagePreference;
      /// <summary>
      /// The base m_animation cast in Initialize; null when the animation is not an
      /// aaAlarmAnimation, and then LoadData and SaveData do nothing.
      /// </summary>
      private aaAlarmAnimation alarmAnimation;
      /// <summary>
      /// Set after the first call to ValidateAnimationPage so later calls skip validation.
      /// </summary>
      protected bool m_animationPageValidated;

      /// <summary>
      /// Returns the attribute editor when RestrictInputValues is true (standard mode) and the
      /// in-alarm editor otherwise; it reads alarmAnimation directly, so Initialize must have run
      /// first.
      /// </summary>
      public override Control DefaultControl
      {
         get
         {
            // If we are using custom references, we want to default to the Alarm MessageExpr field.
            if (alarmAnimation.RestrictInputValues == true)
               return m_expressionEdit;
            else
               return m_AlarmExpressionEdit;
         }
      }

      public aaAlarmAnimationControl()
      {
         InitializeComponent();

         // Each handler acts only when its own button becomes checked, so a switch runs
         // EnableControls once.
         rbCustomReferences.CheckedChanged += new EventHandler(rbCustomReferences_CheckedChanged);
         rbStdReferences.CheckedChanged += new EventHandler(rbStdReferences_CheckedChanged);

         // Every editor revalidates on change; the attribute editor also rebuilds the five custom
         // expressions first.
         m_expressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_StdExpressionEdit_ExpressionChanged);
         m_AlarmExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_AlarmExpressionEdit_ExpressionChanged);
         m_AckedExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_AckedExpressionEdit_ExpressionChanged);
         m_ModeExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_ModeExpressionEdit_ExpressionChanged);
         m_SeverityExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_SeverityExpressionEdit_ExpressionChanged);
         m_ShelvedExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_ShelvedExpressionEdit_ExpressionChanged);
         m_IndicatorExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_IndicatorExpressionEdit_ExpressionChanged);
         // Preferences are looked up on Load rather than here because they depend on m_animation;
         // if it is still null at Load they are never read.
         this.Load += new EventHandler(aaAlarmAnimationControl_Load);

      }

      private void aaAlarmAnimationControl_Load(Object sender, EventArgs e)
      {
         // Getting the graphic element from the animation, that in turn 
         // would give you the graphic's ambient data.
         if (m_animation != null)
         {
            // The graphic element is what gives access to the shared ambient data.
            m_GraphicElement = m_animation.GraphicElement;
            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
               // retrieving the data previously stored on the graphic in shared amient data
               // else it creates one with default values
               m_AlarmPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.AlarmPagePreferences) as aaAlarmPagePreferences;
               // Nothing stored yet, so a default instance is created and stored for later
               // readers.
               if (m_AlarmPagePreference == null)
               {
                  m_AlarmPagePreference = new aaAlarmPagePreferences();
                  if (m_AlarmPagePreference != null)
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.AlarmPagePreferences, m_AlarmPagePreference);
               }
            }
         }
      }

      public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
      {
         // Must run first: the cast below reads m_animation, which this method does not assign
         // itself.
         base.Initialize(animationEditor, animation);

         alarmAnimation = m_animation as aaAlarmAnimation;

         // Initialize all of the individual expression edit boxes.
         m_expressionEdit.Initialize(animationEditor, animation);
         // Only the attribute editor is limited to writable attributes; the other editors keep the
         // All filter from the designer.
         m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;
         m_AlarmExpressionEdit.Initialize(animationEditor, animation);
         m_AckedExpressionEdit.Initialize(animationEditor, animation);
         m_ModeExpressionEdit.Initialize(animationEditor, animation);
         m_SeverityExpressionEdit.Initialize(animationEditor, animation);
         m_ShelvedExpressionEdit.Initialize(animationEditor, animation);
         m_IndicatorExpressionEdit.Initialize(animationEditor, animation);
      }

      public override void LoadData()
      {
         if (alarmAnimation != null)
         {
            m_expressionEdit.LoadData(alarmAnimation.Attribute);
            
            m_AlarmExpressionEdit.LoadData(alarmAnimation.AlarmMessage);
            m_AckedExpressionEdit.LoadData(alarmAnimation.AckedMessage);
            m_ModeExpressionEdit.LoadData(alarmAnimation.ModeMessage);
            m_SeverityExpressionEdit.LoadData(alarmAnimation.SeverityMessage);
            m_ShelvedExpressionEdit.LoadData(alarmAnimation.ShelvedMessage);
            m_IndicatorExpressionEdit.LoadData(alarmAnimation.IndicatorMessage);
            // Setting Checked raises the CheckedChanged handlers, which uncheck the other button
            // and enable the matching fields.
            rbStdReferences.Checked = (bool)alarmAnimation.RestrictInputValues;

            // In custom mode the stored expressions are shown as they are; in standard mode they
            // are rebuilt from the attribute, e.g. attribute Tank1 gives
            // Tank1.AlarmMostUrgentInAlarm, replacing whatever was stored.
            if (!rbStdReferences.Checked)
               rbCustomReferences.Checked = true;
            else
            {
               AutoFillCustomReferences();
               rbCustomReferences.Checked = false;
            }
            // Called explicitly because CheckedChanged is not raised when Checked already had the
            // value being set, so the handlers may not run.
            EnableControls();
         }
      }

      public override void SaveData()
      {
         if (alarmAnimation != null)
         {
            // Rebuilding before saving keeps the saved custom expressions in step with the
            // attribute whenever standard mode is chosen.
            if (rbStdReferences.Checked)
               AutoFillCustomReferences();

            m_expressionEdit.SaveData(alarmAnimation.Attribute);

            m_AlarmExpressionEdit.SaveData(alarmAnimation.AlarmMessage);
            m_AckedExpressionEdit.SaveData(alarmAnimation.AckedMessage);
            m_ModeExpressionEdit.SaveData(alarmAnimation.ModeMessage);
            m_SeverityExpressionEdit.SaveData(alarmAnimation.SeverityMessage);
            m_ShelvedExpressionEdit.SaveData(alarmAnimation.ShelvedMessage);
            m_IndicatorExpressionEdit.SaveData(alarmAnimation.IndicatorMessage);
            // The mode flag comes from the radio button, matching how LoadData reads it back.
            alarmAnimation.RestrictInputValues = rbStdReferences.Checked;
         }
      }

      /// <summary>
      /// Writes the preferences object back into the shared ambient data so the graphic keeps it.
      /// </summary>
      public override void SaveVariables()
      {
         if (m_GraphicElement != null)
         {
            // Without ambient data there is nowhere to store preferences.
            if (m_GraphicElement.SharedAmbientData == null)
               return;

            // Covers the case where Load found no ambient data and so never set the preferences.
            if (m_AlarmPagePreference == null)
               m_AlarmPagePreference = new aaAlarmPagePreferences();

            if (m_AlarmPagePreference != null)
               m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.AlarmPagePreferences, m_AlarmPagePreference);
         }

      }
      /// <summary>
      /// Refreshes the error display of all seven editors, including the indicator editor.
      /// </summary>
      public override void UpdateErrorStatus()
      {
         m_expressionEdit.UpdateErrorStatus();
         m_AlarmExpressionEdit.UpdateErrorStatus();
         m_AckedExpressionEdit.UpdateErrorStatus();
         m_ModeExpressionEdit.UpdateErrorStatus();
         m_SeverityExpressionEdit.UpdateErrorStatus();
         m_ShelvedExpressionEdit.UpdateErrorStatus();
         m_IndicatorExpressionEdit.UpdateErrorStatus();
      }

      private void ValidateAnimationPage(Object sender, EventArgs e)
      {
         // Runs validation at most once, and only after an animation editor has been supplied.
         if ((m_animationPageValidated == false) && (m_animationEditor != null))
         {
            // Validate the animation only once when the dialog window is activated.
            m_animationEditor.ValidateCurrentAnimation();
            m_animationPageValidated = true;
         }
      }


      #region Event Handlers

      /// <summary>
      /// Unchecking is ignored here; the newly checked button's handler does the work.
      /// </summary>
      protected void rbCustomReferences_CheckedChanged(Object sender, EventArgs e)
      {
         // If custom references are selected, then check for which custom variable to show.
         if (rbCustomReferences.Checked == true)
         {
            // Unchecking the standard button raises its handler, which returns at once because it
            // is no longer checked.
            rbStdReferences.Checked = false;
            rbStdReferences.TabStop = true;
            EnableControls();
         }
      }

      protected void rbStdReferences_CheckedChanged(Object sender, EventArgs e)
      {

         // If the standard references are chosen, then clear the custom references and disable.
         if (rbStdReferences.Checked == true)
         {
            rbCustomReferences.Checked = false;
            rbCustomReferences.TabStop = true;
            EnableControls();
         }

      }

      /// <summary>
      /// Standard mode enables only the attribute editor; custom mode enables only the five alarm
      /// expression editors. The indicator editor is left untouched and stays enabled in both
      /// modes. Each editor's text box is also made read-only whenever the editor is disabled.
      /// </summary>
      private void EnableControls()
      {
         bool enableStdFields = rbStdReferences.Checked;
         m_expressionEdit.Enabled = enableStdFields;
         m_expressionEdit.InlineTextBox.ReadOnly = !enableStdFields;

         bool enableReferenceFields = !rbStdReferences.Checked;
         m_AlarmExpressionEdit.Enabled = enableReferenceFields;
         m_AckedExpressionEdit.Enabled = enableReferenceFields;
         m_ModeExpressionEdit.Enabled = enableReferenceFields;
         m_SeverityExpressionEdit.Enabled = enableReferenceFields;
         m_ShelvedExpressionEdit.Enabled = enableReferenceFields;
         m_AlarmExpressionEdit.InlineTextBox.ReadOnly = !enableReferenceFields;
         m_AckedExpressionEdit.InlineTextBox.ReadOnly = !enableReferenceFields;
         m_ModeExpressionEdit.InlineTextBox.ReadOnly = !enableReferenceFields;
         m_SeverityExpressionEdit.InlineTextBox.ReadOnly = !enableReferenceFields;
         m_ShelvedExpressionEdit.InlineTextBox.ReadOnly = !enableReferenceFields;
      }

      /// <summary>
      /// Handle the expression changed event of the input expression editbox.
      /// </summary>
      private void m_StdExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
      {
         // Autofill the custom references.
         AutoFillCustomReferences();

         // Validate the animation.
         if (m_animationEditor != null)
            m_animationEditor.ValidateCurrentAnimation();
      }

      /// <summary>
      /// Appends a fixed suffix to the attribute reference for each of the five alarm fields,
      /// overwriting them; the indicator expression is not filled.
      /// </summary>
      private void AutoFillCustomReferences()
      {
         m_AlarmExpressionEdit.Expression = m_expressionEdit.Expression + ".AlarmMostUrgentInAlarm";
         m_AckedExpressionEdit.Expression = m_expressionEdit.Expression + ".AlarmMostUrgentAcked";
         m_ModeExpressionEdit.Expression = m_expressionEdit.Expression + ".AlarmMostUrgentMode";
         m_SeverityExpressionEdit.Expression = m_expressionEdit.Expression + ".AlarmMostUrgentSeverity";
         m_ShelvedExpressionEdit.Expression = m_expressionEdit.Expression + ".AlarmMostUrgentShelved";
      }

      /// <summary>
      /// Validate the animation anytime a higher level expression changed event is triggered.
      /// </summary>
      private void m_AlarmExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
      {
         // m_animationEditor is null until Initialize supplies it, so changes made before then
         // trigger no validation.
         if (m_animationEditor != null)
            m_animationEditor.ValidateCurrentAnimation();
      }

      /// <summary>
      /// Validate the animation anytime a higher level expression changed event is triggered.
      /// </summary>
      private void m_AckedExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
      {
         // Same null guard as the in-alarm editor's handler.
         if (m_animationEditor != null)
            m_animationEditor.ValidateCurrentAnimation();
      }

      /// <summary>
      /// Validate the animation anytime a higher level expression changed event is triggered.
      /// </summary>
      private void m_ModeExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
      {
         // Same null guard as the in-alarm editor's handler.
         if (m_animationEditor != null)
            m_animationEditor.ValidateCurrentAnimation();
      }
      
      /// <summary>
      /// Validate the animation anytime a higher level expression changed event is triggered.
      /// </summary>
      private void m_SeverityExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
      {
         // Same null guard as the in-alarm editor's handler.
         if (m_animationEditor != null)
            m_animationEditor.ValidateCurrentAnimation();
      }

      /// <summary>
      /// Validate the animation anytime a higher level expression changed event is triggered.
      /// </summary>
      private void m_ShelvedExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
      {
         // Same null guard as the in-alarm editor's handler.
         if (m_animationEditor != null)
            m_animationEditor.ValidateCurrentAnimation();
      }

      /// <summary>
      /// Validate the animation anytime a higher level expression changed event is triggered.
      /// This method is applicable only for the animation with Indicator
      /// </summary>
      private void m_IndicatorExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
      {
         // Same null guard as the in-alarm editor's handler.
         if (m_animationEditor != null)
            m_animationEditor.ValidateCurrentAnimation();
      }
      #endregion
   }
}
