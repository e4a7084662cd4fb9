/*
 * Edits a two-state line animation. For the true state and the false state the user picks a line
 * color or fill style, a line weight and a line pattern. Each of these values has a checkbox: when
 * it is checked the state keeps its own value, and when it is unchecked the state follows the
 * matching control in the default column. Initialize must run before the control's Load event and
 * before LoadData, because the Load handler, LoadData and SaveData all do nothing while
 * m_lineAnimation is null. LoadData copies the animation into the controls, and
 * LoadGraphicElementData fills the default column from the element and pushes it into unchecked
 * states. SaveData and SaveGraphicElementData write the controls back to the animation and to the
 * element. The event handlers keep the default column, the state controls and the animation in
 * step, and the splitter position is kept in preferences stored in the element's shared ambient
 * data.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using System.Diagnostics.CodeAnalysis;
using ElleLix.Visualization.GraphicEditor.UIComponents;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
   /// <summary>
   /// This control provides all the functionality of the Animations page for the
   /// Line Style Boolean animation.
   ///</summary>
   public class aaLineStyleBinaryControl: aaBinaryControl
   {
      #region Data Members

      //Represents the aaColorChangeLineAnimation  Selected by the user.
      private aaColorChangeLineAnimation m_lineAnimation = null;
      /// <summary>
      /// Taken from the designer panel's host in LoadData and handed to all three color buttons; it
      /// stays null if the animation's element has no parent container.
      /// </summary>
      private aaGraphicEditorForm m_editorForm = null;

      /// <summary>
      /// True when the animated element is an aaGroup that is not also an aaPath. In that case the
      /// default column is hidden, and unchecked states keep the animation's own values instead of
      /// copying defaults.
      /// </summary>
      private bool m_isElementGroup = false;
      /// <summary>
      /// Set only in the Load handler. If the Load event ran before Initialize supplied an
      /// animation, this stays null and SaveVariables stores nothing.
      /// </summary>
      aaGraphicElement m_GraphicElement = null;
      /// <summary>
      /// Page preferences shared through the element's ambient data, so a splitter position saved
      /// by SaveVariables is restored by LoadData the next time the page is built for the same
      /// element.
      /// </summary>
      aaLineStyleBooleanPagePreferences m_LineStyleBooleanPagePreference = null;

      #endregion

      #region Constructor and Destructor
      /// <summary>
      /// Creates a new instance of the aaLineStyleBinaryControl class.
      /// </summary>
      public aaLineStyleBinaryControl()
      {
         // This call is required by the Windows.Forms Designer.
         this.InitializeComponent();
         // The designer gives the weight boxes a range of 1..100; this overrides the range with
         // 0..255 for all three boxes.
         if (m_trueWeightTextBox != null)
         {
            m_trueWeightTextBox.MinCount = 0;
            m_trueWeightTextBox.MaxCount = 255;
            m_trueWeightTextBox.ResetMax = true;
            // IntegerValueChanged writes the true weight straight into the animation, while
            // TextChanged validates on each keystroke.
            m_trueWeightTextBox.IntegerValueChanged += 
               new IntegerValueChangedEventHandler(m_trueWeightTextBox_ValueChanged);
            m_trueWeightTextBox.TextChanged += 
               new EventHandler(m_trueWeightTextBox_TextChanged);
         }
         if (m_falseWeightTextBox != null)
         {
            m_falseWeightTextBox.MinCount = 0;
            m_falseWeightTextBox.MaxCount = 255;
            m_falseWeightTextBox.ResetMax = true;
            // Mirrors the true weight box: a committed value is written to FalseLineWeight at
            // once.
            m_falseWeightTextBox.IntegerValueChanged += 
               new IntegerValueChangedEventHandler(m_falseWeightTextBox_ValueChanged);
            m_falseWeightTextBox.TextChanged +=
               new EventHandler(m_falseWeightTextBox_TextChanged);
         }
         if (m_defaultWeightTextBox != null)
         {
            m_defaultWeightTextBox.MinCount = 0;
            m_defaultWeightTextBox.MaxCount = 255;
            m_defaultWeightTextBox.ResetMax = true;
            // The default weight box does not touch the animation; its value-changed handler
            // copies the new weight into whichever state weight boxes are unchecked.
            m_defaultWeightTextBox.IntegerValueChanged += 
               new IntegerValueChangedEventHandler(m_defaultWeightTextBox_ValueChanged);
            m_defaultWeightTextBox.TextChanged += 
               new EventHandler(m_defaultWeightTextBox_TextChanged);
         }

         // Tooltips are set only on the default column, which is the part hidden for groups.
         m_toolTip.SetToolTip(m_defaultColorButton,
             aaGraphicEditorResource.GetString("LineStyle.Boolean.Color.HelpText"));
         m_toolTip.SetToolTip(m_defaultWeightTextBox,
             aaGraphicEditorResource.GetString("LineStyle.Boolean.Weight.HelpText"));
         m_toolTip.SetToolTip(m_defaultLinePatternComboBox,
             aaGraphicEditorResource.GetString("LineStyle.Boolean.Pattern.HelpText"));

         // Preferences are looked up at Load time rather than here, because the animation and its
         // element are only known after Initialize.
         Load += new EventHandler(aaLineStyleBinaryControl_Load);
      }
          /// <summary>
      /// Loads the page preferences from the shared ambient data of the graphic element.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">EventArgs object.</param>
      void aaLineStyleBinaryControl_Load(object sender, EventArgs e)
      {
         // Nothing is loaded unless Initialize has already supplied a line animation.
         if (m_lineAnimation != null)
         {
            m_GraphicElement = (m_lineAnimation as aaAnimation).GraphicElement;

            // Get session variables
            if (m_GraphicElement != null                                &&
                m_GraphicElement.SharedAmbientData != null)
            {
               // Reuses a preferences object already stored on the element, so several openings of
               // the page share one splitter setting.
               m_LineStyleBooleanPagePreference = 
                  m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.LineStyleBooleanPagePreferences) as aaLineStyleBooleanPagePreferences;
               if (m_LineStyleBooleanPagePreference == null)
               {
                  // When the element has no preferences yet, a new object is created and stored at
                  // once, so later pages for this element find it.
                  m_LineStyleBooleanPagePreference = new aaLineStyleBooleanPagePreferences();
                  if (m_LineStyleBooleanPagePreference != null)
                  {
                     m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.LineStyleBooleanPagePreferences, m_LineStyleBooleanPagePreference);
                  }
               }
            }
         }
      }

      #endregion
      
      #region Public Methods

      /// <summary>
      /// Method will initialize properties within the element control that are needed
      /// when binary color change animation is selected.
      /// </summary>
      /// <param name="animationEditor">
      /// Reference to the Animation Editor.
      /// </param>
      /// <param name="animation">
      /// Reference to the aaAnimation that is currently selected.
      /// </param>
      public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
      {
         m_animationEditor = animationEditor;
         // Only a color change line animation is kept. For any other animation type
         // m_lineAnimation is not assigned here.
         if((animation != null) && (animation is aaColorChangeLineAnimation))
         {
            m_lineAnimation = animation as aaColorChangeLineAnimation;
         }

         if (m_expressionEdit != null)
         {
            // The expression editor gets the editor and the animation whatever their type, even
            // when m_lineAnimation stays unset.
            m_expressionEdit.Initialize(animationEditor, animation);
         }

         if (animation != null && animation.m_graphicElement != null)
         {
            // An element that is both an aaGroup and an aaPath counts as a single element, so it
            // keeps its default column.
            m_isElementGroup = (animation.m_graphicElement is aaGroup) && 
               !(animation.m_graphicElement is aaPath);
         }

         if (m_trueColorButton != null)
         {
            // The designer set these buttons to plain color fill mode; they are switched to full
            // line styles with transparency and no preview.
            m_trueColorButton.ColorOnly = false;
            m_trueColorButton.ShowTransparency = true;
            m_trueColorButton.EnablePreview = false;
            m_trueColorButton.FillStyleChange = aaFillStyleChangeType.Line;

            if (m_lineAnimation != null)
            {
               // The style dialog caption is a resource format string filled with the animation's
               // display name; it is only set once a line animation is known.
               m_trueColorButton.StyleDialogText = 
                  String.Format(aaGraphicEditorResource.GetString("StyleDialogCaption.SelectTrueLineStyle"),
                      m_lineAnimation.DisplayName);
            }
         }

         if (m_falseColorButton != null)
         {
            m_falseColorButton.ColorOnly = false;
            m_falseColorButton.ShowTransparency = true;
            m_falseColorButton.EnablePreview = false;
            m_falseColorButton.FillStyleChange = aaFillStyleChangeType.Line;

            if (m_lineAnimation != null)
            {
               m_falseColorButton.StyleDialogText = 
                  String.Format(aaGraphicEditorResource.GetString("StyleDialogCaption.SelectFalseLineStyle"),
                      m_lineAnimation.DisplayName);
            }
         }

         if (m_defaultColorButton != null)
         {
            m_defaultColorButton.ColorOnly = false;
            m_defaultColorButton.ShowTransparency = true;
            m_defaultColorButton.EnablePreview = false;
            m_defaultColorButton.FillStyleChange = aaFillStyleChangeType.Line;

            if (m_lineAnimation != null)
            {
               m_defaultColorButton.StyleDialogText = 
                  String.Format(aaGraphicEditorResource.GetString("StyleDialogCaption.SelectDefaultLineStyle"),
                      m_lineAnimation.DisplayName);
            }
         }

         // Groups have no single default line style, so the whole default column and the picture
         // box are hidden. This block reads the default controls without null checks.
         if (m_isElementGroup)
         {
            m_defaultColorButton.Visible = false;
            m_defaultColorLabel.Visible = false;
            m_defaultLinePatternComboBox.Visible = false;
            m_defaultPatternLabel.Visible = false;
            m_defaultWeightTextBox.Visible = false;
            m_defaultWeightLabel.Visible = false;
            m_elementFillStyleLabel.Visible = false;
            pictureBox1.Visible = false;
         }

         // Must come after m_animationEditor is assigned at the top of this method, because
         // UpdateEnabledState reads its IsReadOnly flag.
         UpdateEnabledState();
      }

      /// <summary>
      /// Method called to load the data for this animation.
      /// </summary>
      public override void LoadData()
      {
         // LoadData does nothing until Initialize has stored a line animation.
         if (m_lineAnimation == null)
         {
            return;
         }

         if (m_expressionEdit != null)
         {
            m_expressionEdit.LoadData(m_lineAnimation.Expression);
         }

         if (m_lineAnimation != null && 
             m_lineAnimation.m_graphicElement != null && 
             m_lineAnimation.m_graphicElement.ParentContainer != null)
         {
            // The container's Host is cast directly to aaDesignerPanel, and the panel's Host
            // becomes the editor form used by the color buttons.
            aaDesignerPanel panel = 
               (aaDesignerPanel)m_lineAnimation.m_graphicElement.ParentContainer.Host;

            m_editorForm = panel.Host;
            
            m_trueColorButton.EditorForm = m_editorForm;
            m_falseColorButton.EditorForm = m_editorForm;
            m_defaultColorButton.EditorForm = m_editorForm;
         }

         // All twelve state controls must exist. If any one is missing, no values are loaded and
         // the splitter position is not restored.
         if (m_trueColorButton != null && m_falseColorButton != null
            && m_trueColorDefaultCheckBox != null && m_falseColorDefaultCheckBox != null
            && m_trueWeightTextBox != null && m_falseWeightTextBox != null
            && m_trueWeightDefaultCheckBox != null && m_falseWeightDefaultCheckBox != null
            && m_trueLinePatternComboBox != null && m_truePatternDefaultCheckBox != null
            && m_falseLinePatternComboBox != null && m_falsePatternDefaultCheckBox != null)
         {
            // The checkbox meaning is the inverse of the animation flag: checked means the state
            // uses its own color. Checked is set before FillStyle because changing it raises
            // CheckedChanged, which assigns a FillStyle; the explicit assignments below then
            // overwrite that value.
            m_trueColorDefaultCheckBox.Checked = !m_lineAnimation.TrueColorUseDefault;
            m_falseColorDefaultCheckBox.Checked = !m_lineAnimation.FalseColorUseDefault;

            // A state that follows the default shows the animation's DefaultFillStyle; a state
            // with its own color shows TrueColor. Either way white is the fallback when the value
            // is null.
            if (m_lineAnimation.TrueColorUseDefault)
            {
               if (m_lineAnimation.DefaultFillStyle != null)
               {
                  m_trueColorButton.FillStyle = m_lineAnimation.DefaultFillStyle;
               }
               else
               {
                  // the true color is white by default
                  aaFillStyle style = new aaFillStyle(aaColor.White);
                  // The temporary white style is disposed right after it is given to the button.
                  m_trueColorButton.FillStyle = style;
                  style.Dispose();
                  style = null;
               }
            }
            else
            {
               if (m_lineAnimation.TrueColor != null)
               {
                  m_trueColorButton.FillStyle = m_lineAnimation.TrueColor;
               }
               else
               {
                  // the true color is white by default
                  aaFillStyle style = new aaFillStyle(aaColor.White);
                  m_trueColorButton.FillStyle = style;
                  style.Dispose();
                  style = null;
               }
            }

            // Same choice for the false state, with black as the fallback instead of white.
            if (m_lineAnimation.FalseColorUseDefault)
            {
               if (m_lineAnimation.DefaultFillStyle != null)
               {
                  m_falseColorButton.FillStyle = m_lineAnimation.DefaultFillStyle;
               }
               else
               {
                  // the false color is black by default
                  aaFillStyle style = new aaFillStyle(aaColor.Black);
                  m_falseColorButton.FillStyle = style;
                  style.Dispose();
                  style = null;
               }
            }
            else
            {
               if (m_lineAnimation.FalseColor != null)
               {
                  m_falseColorButton.FillStyle = m_lineAnimation.FalseColor;
               }
               else
               {
                  // the false color is black by default
                  aaFillStyle style = new aaFillStyle(aaColor.Black);
                  m_falseColorButton.FillStyle = style;
                  style.Dispose();
                  style = null;
               }
            }

            // Initialize the line pattern combo box.
            m_trueLinePatternComboBox.Initialize();


            // The checkbox is again set before the value, so the index chosen by the
            // CheckedChanged handler is replaced by the one set here. For example,
            // TrueLinePatternUseDefault true with a DefaultLinePattern cast of 2 leaves the box
            // unchecked with index 2.
            if (m_lineAnimation.TrueLinePatternUseDefault)
            {
               m_truePatternDefaultCheckBox.Checked = false;
               m_trueLinePatternComboBox.SelectedIndex = (int)m_lineAnimation.DefaultLinePattern;
            }
            else
            {
               m_truePatternDefaultCheckBox.Checked = true;
               m_trueLinePatternComboBox.SelectedIndex = (int)m_lineAnimation.TrueLinePattern;
            }

            // Initialize the line pattern combo box.
            m_falseLinePatternComboBox.Initialize();


            if (m_lineAnimation.FalseLinePatternUseDefault)
            {
               m_falsePatternDefaultCheckBox.Checked = false;
               m_falseLinePatternComboBox.SelectedIndex = (int)m_lineAnimation.DefaultLinePattern;
            }
            else
            {
               m_falsePatternDefaultCheckBox.Checked = true;
               m_falseLinePatternComboBox.SelectedIndex = (int)m_lineAnimation.FalseLinePattern;
            }

            // Weights follow the same rule. For example, with TrueLineWeightUseDefault true and
            // DefaultLineWeight 3, the box is unchecked and shows 3; otherwise it is checked and
            // shows TrueLineWeight.
            if (m_lineAnimation.TrueLineWeightUseDefault)
            {
               m_trueWeightDefaultCheckBox.Checked = false;
               m_trueWeightTextBox.Count = m_lineAnimation.DefaultLineWeight;
            }
            else
            {
               m_trueWeightDefaultCheckBox.Checked = true;
               m_trueWeightTextBox.Count = m_lineAnimation.TrueLineWeight;
            }

            if (m_lineAnimation.FalseLineWeightUseDefault)
            {
               m_falseWeightDefaultCheckBox.Checked = false;
               m_falseWeightTextBox.Count = m_lineAnimation.DefaultLineWeight;
            }
            else
            {
               m_falseWeightDefaultCheckBox.Checked = true;
               m_falseWeightTextBox.Count = m_lineAnimation.FalseLineWeight;
            }

            // Runs after all checkboxes are set, because the enabled state of each value control
            // depends on its checkbox.
            UpdateEnabledState();

            if (m_LineStyleBooleanPagePreference != null)
            {
               int splitterDistance = m_LineStyleBooleanPagePreference.SplitDistance;
               // Only a positive stored distance is applied. A value the SplitContainer rejects,
               // for example one too large for its current size, is logged and the page keeps its
               // layout.
               if (splitterDistance > 0)
               {
                  try
                  {
                     m_splitContainer.SplitterDistance = splitterDistance;
                  }
                  catch (Exception e)
                  {
                     string errorMessage = 
                        String.Format("Error: Line Style Boolean animation session variable settings failed for the following reason: '{0}'", e.ToString());
                     Logger.LogError(errorMessage);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Loads the default data for this animation from graphic element.
      /// </summary>
      /// <param name="graphicElement"></param>
      public override void LoadGraphicElementData(aaGraphicElement graphicElement)
      {
         if (m_lineAnimation != null)
         {
            // UpdateDefaults is called on the animation before its Default* properties are read
            // below.
            m_lineAnimation.UpdateDefaults();


            if (m_defaultWeightTextBox != null && m_defaultColorButton != null &&
                m_defaultLinePatternComboBox != null)
            {
               // The default column is filled from the animation's Default* values, and the
               // pattern combo is initialized before its index is set.
               m_defaultColorButton.FillStyle = m_lineAnimation.DefaultFillStyle;
               m_defaultWeightTextBox.Count = m_lineAnimation.DefaultLineWeight;

               m_defaultLinePatternComboBox.Initialize();
               m_defaultLinePatternComboBox.SelectedIndex = (int)m_lineAnimation.DefaultLinePattern;

               // Enable/disable the defaults based on the style arbitration list of the graphic
               // element
               if (graphicElement != null)
               {
                  // A line color, weight or pattern that the element's style enforces cannot be
                  // edited as a default, so its control is disabled. SaveGraphicElementData skips
                  // disabled controls, so an enforced value is not written back.
                  m_defaultColorButton.Enabled = !graphicElement.IsElementStyleLineColorEnforced;
                  m_defaultWeightTextBox.Enabled = 
                     !graphicElement.IsElementStyleLineWeightEnforced;
                  m_defaultLinePatternComboBox.Enabled = 
                     !graphicElement.IsElementStyleLinePatternEnforced;
               }

               // For a single element, every unchecked state copies the current default column
               // value. For example, a default pattern index of 2 puts index 2 into each unchecked
               // pattern combo.
               if (m_isElementGroup == false)
               {
                  if (m_truePatternDefaultCheckBox.Checked == false && 
                      m_defaultLinePatternComboBox != null)
                  {
                     m_trueLinePatternComboBox.SelectedIndex = 
                        m_defaultLinePatternComboBox.SelectedIndex;
                  }

                  if (m_falsePatternDefaultCheckBox.Checked == false && 
                      m_defaultLinePatternComboBox != null)
                  {
                     m_falseLinePatternComboBox.SelectedIndex = 
                        m_defaultLinePatternComboBox.SelectedIndex;
                  }

                  if (m_trueColorDefaultCheckBox.Checked == false)
                  {
                     m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
                  }

                  if (m_falseColorDefaultCheckBox.Checked == false)
                  {
                     m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
                  }

                  if (m_trueWeightDefaultCheckBox.Checked == false && 
                      m_defaultWeightTextBox != null && m_trueWeightTextBox != null)
                  {
                     m_trueWeightTextBox.Count = m_defaultWeightTextBox.Count;
                  }

                  if (m_falseWeightDefaultCheckBox.Checked == false && 
                      m_defaultWeightTextBox != null && m_falseWeightTextBox != null)
                  {
                     m_falseWeightTextBox.Count = m_defaultWeightTextBox.Count;
                  }
               }
               else
               {
                  // For a group, unchecked states show the animation's own true and false values,
                  // because the hidden default column holds nothing meaningful.
                  if (m_truePatternDefaultCheckBox.Checked == false)
                  {
                     m_trueLinePatternComboBox.SelectedIndex = 
                        (int)m_lineAnimation.TrueLinePattern;
                  }

                  if (m_falsePatternDefaultCheckBox.Checked == false && 
                      m_defaultLinePatternComboBox != null)
                  {
                     m_falseLinePatternComboBox.SelectedIndex = 
                        (int)m_lineAnimation.FalseLinePattern;
                  }

                  if (m_trueColorDefaultCheckBox.Checked == false)
                  {
                     // The stored TrueColor is assigned as is, including null, and no clone is
                     // made here.
                     m_trueColorButton.FillStyle = m_lineAnimation.TrueColor;
                  }

                  if (m_falseColorDefaultCheckBox.Checked == false)
                  {
                     m_falseColorButton.FillStyle = m_lineAnimation.FalseColor;
                  }

                  if (m_trueWeightDefaultCheckBox.Checked == false)
                  {
                     m_trueWeightTextBox.Count = m_lineAnimation.TrueLineWeight;
                  }

                  if (m_falseWeightDefaultCheckBox.Checked == false)
                  {
                     m_falseWeightTextBox.Count = m_lineAnimation.FalseLineWeight;
                  }
               }
            }
         }
      }

      /// <summary>
      /// Saves the default line style values to the graphic element.
      /// </summary>
      /// <param name="graphicElement"></param>
      public override void SaveGraphicElementData(aaGraphicElement graphicElement)
      {
         // Groups never write defaults back to the element, and neither does a null element or an
         // element without line style data.
         if (m_isElementGroup == false && graphicElement != null)
         {
            aaLineStyleData lineStyleData = graphicElement.LineStyleData;
            if (lineStyleData != null && m_defaultWeightTextBox != null
               && m_defaultColorButton != null && m_defaultLinePatternComboBox != null)
            {
               // Enabled is false when the element enforces the line color. Read-only mode is not
               // checked here, because UpdateEnabledState sets ReadOnly rather than Enabled on the
               // color button.
               if (m_defaultColorButton.Enabled == true)
               {
                  if (m_defaultColorButton.FillStyle != null)
                  {
                     // A clone is stored so that the element and the button do not share one fill
                     // style instance.
                     lineStyleData.LineColor = m_defaultColorButton.FillStyle.Clone();
                  }
                  else
                  {
                     // When the button has no style, the element's line color is reset from a
                     // clone of its current line style color.
                     lineStyleData.LineColor = lineStyleData.LineStyle.LineColor.Clone();
                  }
               }

               if (m_defaultLinePatternComboBox.Enabled == true)
               {
                  // The combo index is cast back to aaLinePattern, which relies on the combo items
                  // following the enum order. This control is disabled when the pattern is
                  // enforced or the page is read-only.
                  lineStyleData.LinePattern = 
                     (aaLinePattern) m_defaultLinePatternComboBox.SelectedIndex;
               }

               if (m_defaultWeightTextBox.Enabled == true)
               {
                  // The weight is written both to LineWeight and to the line style's
                  // m_originalWeight.
                  lineStyleData.LineWeight = m_defaultWeightTextBox.Count;
                  lineStyleData.LineStyle.m_originalWeight = m_defaultWeightTextBox.Count;
               }
            }
         }
      }

      /// <summary>
      /// Method called to save the data for this animation.
      /// </summary>
      public override void SaveData()
      {
         if (m_lineAnimation == null)
         {
            return;
         }

         // Saving always marks the animation as a binary color change, whatever type it had
         // before.
         m_lineAnimation.ColorChangeType = aaColorChangeType.Binary;

         if (m_expressionEdit != null)
         {
            m_expressionEdit.SaveData(m_lineAnimation.Expression);
         }

         if (m_trueColorButton != null && m_trueColorButton.FillStyle != null)
         {
            // The true color is stored even when the state follows the default; the UseDefault
            // flag below decides which value applies.
            m_lineAnimation.TrueColor = m_trueColorButton.FillStyle.Clone();
         }

         // This inverts the checkbox back into the flag: an unchecked box saves
         // TrueColorUseDefault as true.
         m_lineAnimation.TrueColorUseDefault = m_trueColorDefaultCheckBox.Checked == false;

         if (m_falseColorButton != null && m_falseColorButton.FillStyle != null)
         {
            m_lineAnimation.FalseColor = m_falseColorButton.FillStyle.Clone();
         }

         m_lineAnimation.FalseColorUseDefault = m_falseColorDefaultCheckBox.Checked == false;

         if (m_trueWeightTextBox != null)
         {
            // The weight is written both here and by the live IntegerValueChanged handler; the
            // value saved here is the final one.
            m_lineAnimation.TrueLineWeight = m_trueWeightTextBox.Count;
         }

         if (m_trueWeightDefaultCheckBox != null)
         {
            m_lineAnimation.TrueLineWeightUseDefault = m_trueWeightDefaultCheckBox.Checked == false;
         }

         if (m_falseWeightTextBox != null)
         {
            m_lineAnimation.FalseLineWeight = m_falseWeightTextBox.Count;
         }

         if (m_falseWeightDefaultCheckBox != null)
         {
            m_lineAnimation.FalseLineWeightUseDefault = m_falseWeightDefaultCheckBox.Checked == false;
         }

         if (m_trueLinePatternComboBox != null)
         {
            // This catches pattern indexes that were set in code, because SelectionChangeCommitted
            // only fires for changes the user makes.
            m_lineAnimation.TrueLinePattern = (aaLinePattern)m_trueLinePatternComboBox.SelectedIndex;
         }

         if (m_truePatternDefaultCheckBox != null)
         {
            m_lineAnimation.TrueLinePatternUseDefault = m_truePatternDefaultCheckBox.Checked == false;
         }

         if (m_falseLinePatternComboBox != null)
         {
            m_lineAnimation.FalseLinePattern = (aaLinePattern)m_falseLinePatternComboBox.SelectedIndex;
         }

         if (m_falsePatternDefaultCheckBox != null)
         {
            m_lineAnimation.FalseLinePatternUseDefault = m_falsePatternDefaultCheckBox.Checked == false;
         }
      }

      /// <summary>
      /// Save any "session" variables, such as current selection in a listbox, etc.  
      /// Those variables are saved in aaGraphicElement.m_SharedAmbientData
      /// </summary>
      public override void SaveVariables()
      {
         //Check parameters
         if (m_GraphicElement != null                                &&
             m_GraphicElement.SharedAmbientData != null)
         {
            //Create the shared ambient data if not yet created.
            if (m_LineStyleBooleanPagePreference == null)
            {
               // Creates preferences when the Load handler did not; a null element or ambient data
               // store skips saving entirely.
               m_LineStyleBooleanPagePreference = new aaLineStyleBooleanPagePreferences();
            }

            if (m_LineStyleBooleanPagePreference != null)
            {
               //Save the actual settings
               m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.LineStyleBooleanPagePreferences, m_LineStyleBooleanPagePreference);
               // The current splitter distance is recorded into the preferences object that was
               // just stored, and LoadData reads it back.
               m_LineStyleBooleanPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
            }
         }
      }

      /// <summary>
      /// Method called to update the error status if the expression is changed
      /// dynamically.
      /// </summary>
      public override void UpdateErrorStatus()
      {
         if (m_expressionEdit != null)
         {
            // Lets the expression editor re-check its expression when that expression changes
            // outside this page.
            m_expressionEdit.UpdateErrorStatus();
         }
      }

      #endregion

      #region Private Mehthods
      /// <summary>
      /// Method updates the "enabled" state for all controls
      /// </summary>
      private void UpdateEnabledState()
      {
         // Uses m_animationEditor, so this must not run before Initialize has set it.
         bool readOnly = m_animationEditor.IsReadOnly;
         m_defaultColorButton.ReadOnly = readOnly;

         // The default pattern and weight controls are only ever disabled here, never re-enabled,
         // so a disable from an enforced style in LoadGraphicElementData stays in force.
         if (m_defaultLinePatternComboBox.Enabled == true)
         {
            
            m_defaultLinePatternComboBox.Enabled = !readOnly;
         }

         if (m_defaultWeightTextBox.Enabled == true)
         {
            m_defaultWeightTextBox.Enabled = !readOnly;
         }

         //True color
         if (m_trueColorButton != null)
         {
            // The color buttons are locked through ReadOnly, while their Enabled state is driven
            // by the checkboxes further down.
            m_trueColorButton.ReadOnly = readOnly;
         }

         //False color
         if (m_falseColorButton != null)
         {
            m_falseColorButton.ReadOnly = readOnly;
         }
         if (m_falseColorDefaultCheckBox != null)
         {
            m_falseColorDefaultCheckBox.Enabled = !readOnly;
         }

         //True color
         if (m_trueColorDefaultCheckBox != null)
         {
            m_trueColorDefaultCheckBox.Enabled = !readOnly;
         }
         // A state value control is editable only when its checkbox is checked and the page is not
         // read-only; the checkbox itself is editable whenever the page is not read-only.
         m_trueWeightTextBox.Enabled = 
            ((m_trueWeightDefaultCheckBox.Checked == true) && (readOnly == false));
         m_trueWeightDefaultCheckBox.Enabled = readOnly == false;

         m_trueLinePatternComboBox.Enabled = 
            ((m_truePatternDefaultCheckBox.Checked == true) && (readOnly == false));
         m_truePatternDefaultCheckBox.Enabled = readOnly == false;
         
         //Enable true color when its check box is checked
         m_trueColorButton.Enabled = m_trueColorDefaultCheckBox.Checked == true;

         // The false pattern and weight controls follow the same rule as the true ones: each is
         // editable only when its checkbox is checked and the page is not read-only.
         m_falsePatternDefaultCheckBox.Enabled = readOnly == false;

         m_falseWeightTextBox.Enabled = 
            (m_falseWeightDefaultCheckBox.Checked == true && readOnly == false);
         m_falseWeightDefaultCheckBox.Enabled = readOnly == false;

         m_falseLinePatternComboBox.Enabled = 
            (m_falsePatternDefaultCheckBox.Checked == true && readOnly == false);
         
         //Enable false color when its check box is checked
         m_falseColorButton.Enabled = m_falseColorDefaultCheckBox.Checked == true;
      }

      /// <summary>
      /// Method validates the m_defaultWeightTextBox box data after each key press.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      void m_defaultWeightTextBox_TextChanged(object sender, 
         System.EventArgs e)
      {
         // An empty box is not validated, so the user can clear the text before typing a new
         // weight.
         if (m_defaultWeightTextBox.Text.Length > 0)
         {
            m_defaultWeightTextBox.ValidateCount(true);
         }
      }

      /// <summary>
      /// Method validates the m_falseWeightTextBox box data after each key press.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      void m_falseWeightTextBox_TextChanged(object sender, 
         System.EventArgs e)
      {
         if (m_falseWeightTextBox.Text.Length > 0)
         {
               // Same rule as the default box: validation runs only while the text is not empty.
               m_falseWeightTextBox.ValidateCount(true);
         }
      }

      /// <summary>
      /// Method validates the m_trueWeightTextBox box data after each key press.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      void m_trueWeightTextBox_TextChanged(object sender, 
         System.EventArgs e)
      {
         if (m_trueWeightTextBox.Text.Length > 0)
         {
            // Same rule for the true weight box.
            m_trueWeightTextBox.ValidateCount(true);
         }
      }

      /// <summary>
      /// Method updates the line animation object based on the values
      /// in the m_trueWeightTextBox box.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      void m_trueWeightTextBox_ValueChanged(object sender, 
         ValueChangedEventArgs e)
      {
         if (m_lineAnimation != null && m_trueWeightTextBox != null)
         {
            // The value goes into the animation at once, so the animation reflects the box before
            // SaveData runs.
            m_lineAnimation.TrueLineWeight = m_trueWeightTextBox.Count;
         }
      }

      /// <summary>
      /// Method updates the line animation object based on the values
      /// in the m_falseWeightTextBox box.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      void m_falseWeightTextBox_ValueChanged(object sender, 
         ValueChangedEventArgs e)
      {
         if (m_lineAnimation != null && m_falseWeightTextBox != null)
         {
            // Writes the false weight to the animation as soon as the box reports a new integer
            // value.
            m_lineAnimation.FalseLineWeight = m_falseWeightTextBox.Count;
         }
      }
        
      /// <summary>
      /// Method updates the line animation object based on the values
      /// in the m_defaultWeightTextBox box.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      void m_defaultWeightTextBox_ValueChanged(object sender, ValueChangedEventArgs e)
      {
         // A new default weight flows into each unchecked state. For example, a default of 4 with
         // the true box unchecked and the false box checked makes the true box show 4 and leaves
         // the false box unchanged.
         if (m_trueWeightDefaultCheckBox.Checked == false && 
             m_defaultWeightTextBox != null && m_trueWeightTextBox != null)
         {
            m_trueWeightTextBox.Count = m_defaultWeightTextBox.Count;
         }

         if (m_falseWeightDefaultCheckBox.Checked == false && 
             m_defaultWeightTextBox != null && m_falseWeightTextBox != null)
         {
            m_falseWeightTextBox.Count = m_defaultWeightTextBox.Count;
         }
      }

      /// <summary>
      /// Method called whenver a user changes the value within the line pattern combo box for
      /// true value state values.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      /// <remarks>
      /// This method updates the m_lineAnimation with the users new line pattern value
      /// for when the expression evaluates as "True".
      /// </remarks>
      void m_trueLinePatternComboBox_SelectionChangeCommitted(object sender, 
         System.EventArgs e)
      {
         // This event fires only for a selection the user makes, so an index set in code is not
         // written to the animation here.
         if (m_lineAnimation != null && m_trueLinePatternComboBox != null)
         {
            m_lineAnimation.TrueLinePattern = 
               (aaLinePattern)m_trueLinePatternComboBox.SelectedIndex;
         }
      }

      /// <summary>
      /// Method called whenver a user changes the value within the line pattern combo box for
      /// false value state values.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      /// <remarks>
      /// This method updates the m_lineAnimation with the users new line pattern value
      /// for when the expression evaluates as "False".
      /// </remarks>
      void m_falseLinePatternComboBox_SelectionChangeCommitted(object sender, 
         System.EventArgs e)
      {
         if (m_lineAnimation != null && m_falseLinePatternComboBox != null)
         {
            // A user pick in the false combo is stored in FalseLinePattern straight away.
            m_lineAnimation.FalseLinePattern = 
               (aaLinePattern)m_falseLinePatternComboBox.SelectedIndex;
         }
      }

      /// <summary>
      /// Method called whenver a user changes the value within the line pattern combo box for
      /// the default state values.
      /// </summary>
      /// <param name="sender">
      /// Object which was the sender of the event.
      /// </param>
      /// <param name="e">EventArgs object.</param>
      /// <remarks>
      /// This method copies the default line pattern to the true and false line pattern
      /// combo boxes whose check boxes are not checked.
      /// </remarks>
      void m_defaultLinePatternComboBox_SelectionChangeCommitted(object sender, 
         System.EventArgs e)
      {
         // A user pick in the default pattern combo is copied into each unchecked state combo.
         // That copy does not raise their SelectionChangeCommitted, so SaveData is what stores it.
         if (m_truePatternDefaultCheckBox.Checked == false && 
             m_defaultLinePatternComboBox != null)
         {
            m_trueLinePatternComboBox.SelectedIndex = m_defaultLinePatternComboBox.SelectedIndex;
         }

         if (m_falsePatternDefaultCheckBox.Checked == false && 
             m_defaultLinePatternComboBox != null)
         {
            m_falseLinePatternComboBox.SelectedIndex = 
               m_defaultLinePatternComboBox.SelectedIndex;
         }
      }

      /// <summary>
      /// Method called when the user changes the true color state color.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">aaStyleChangedEventArgs object.</param>
      void m_trueColorButton_FillStyleChanged(object sender, 
         aaStyleChangedEventArgs e)
      {
         if (m_lineAnimation != null && m_trueColorButton != null && 
             m_trueColorButton.FillStyle != null)
         {
            // A clone is stored so that later edits to the button's style do not change the
            // animation.
            m_lineAnimation.TrueColor = m_trueColorButton.FillStyle.Clone();
         }
      }

      /// <summary>
      /// Method called when the user changes the false color state color.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">aaStyleChangedEventArgs object.</param>
      void m_falseColorButton_FillStyleChanged(object sender, 
         aaStyleChangedEventArgs e)
      {
         if (m_lineAnimation != null && m_falseColorButton != null && 
             m_falseColorButton.FillStyle != null)
         {
            // As for the true color, the animation receives a clone of the button's style.
            m_lineAnimation.FalseColor = m_falseColorButton.FillStyle.Clone();
         }
      }

      /// <summary>
      /// Method called when the user changes the default state color.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">aaStyleChangedEventArgs object.</param>
      void m_defaultColorButton_FillStyleChanged(object sender, 
         aaStyleChangedEventArgs e)
      {
         // A null default style is ignored. Otherwise it is assigned, without cloning, to each
         // state whose color checkbox is unchecked.
         if (m_defaultColorButton != null && m_defaultColorButton.FillStyle != null)
         {
            if (m_trueColorDefaultCheckBox.Checked == false)
            {
               m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
            }

            if (m_falseColorDefaultCheckBox.Checked == false)
            {
               m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
            }
         }
      }

      /// <summary>
      /// Method called when the user changes the value of the "Use Default" 
      /// checkbox for the true color pattern.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">EventArgs object.</param>
      void m_truePatternDefaultCheckBox_CheckedChanged(object sender, 
         System.EventArgs e)
      {
         if (m_defaultLinePatternComboBox != null && m_trueLinePatternComboBox != null)
         {
            // Checking the box restores the pattern stored in the animation; unchecking it copies
            // the default pattern, except for groups, where the shown value stays.
            if (m_truePatternDefaultCheckBox.Checked == true)
            {
               m_trueLinePatternComboBox.SelectedIndex = 
                  (int)m_lineAnimation.TrueLinePattern;
            }
            else
            {
               if (m_isElementGroup == false)
               {
                  m_trueLinePatternComboBox.SelectedIndex = 
                     m_defaultLinePatternComboBox.SelectedIndex;
               }
            }

            // Refreshes the enabled state so that the combo becomes editable or locked to match
            // the checkbox.
            UpdateEnabledState();
         }
      }

      /// <summary>
      /// Method called when the user changes the value of the "Use Default" 
      /// checkbox for the true weight.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">EventArgs object.</param>
      void m_trueWeightDefaultCheckBox_CheckedChanged(object sender, 
         System.EventArgs e)
      {
         if (m_trueWeightTextBox != null && m_trueWeightDefaultCheckBox != null)
         {
            if (m_trueWeightDefaultCheckBox.Checked == true)
            {
               // Checking the box restores TrueLineWeight. Unchecking it shows the default weight,
               // except for groups, where the box keeps its value.
               m_trueWeightTextBox.Count = m_lineAnimation.TrueLineWeight;
            }
            else
            {
               if (m_isElementGroup == false)
               {
                  m_trueWeightTextBox.Count = m_defaultWeightTextBox.Count;
               }
            }

            UpdateEnabledState();
         }
      }

      /// <summary>
      /// Method called when the user changes the value of the "Use Default" 
      /// checkbox for the true color.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">EventArgs object.</param>
      private void m_trueColorDefaultCheckBox_CheckedChanged(object sender, 
         System.EventArgs e)
      {
         if (m_lineAnimation != null && m_defaultColorButton != null)
         {
            // Checking the box shows the animation's TrueColor; unchecking it shows the default
            // button's style, except for groups.
            if (m_trueColorDefaultCheckBox.Checked == true)
            {
               m_trueColorButton.FillStyle = m_lineAnimation.TrueColor;
            }
            else
            {
               //If the group is selected, it has no default
               if (m_isElementGroup == false)
               {
                  m_trueColorButton.FillStyle = m_defaultColorButton.FillStyle;
               }
            }

            UpdateEnabledState();
         }
      }

      /// <summary>
      /// Method called when the user changes the value of the "Use Default" 
      /// checkbox for the false color pattern.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">EventArgs object.</param>
      void m_falsePatternDefaultCheckBox_CheckedChanged(object sender,EventArgs e)
      {
         // Unlike the true pattern handler, this one runs its else branch when the checkbox is
         // missing, and it does not check the animation for null.
         if (m_falsePatternDefaultCheckBox != null && 
             m_falsePatternDefaultCheckBox.Checked == true)
         {
            m_falseLinePatternComboBox.SelectedIndex = 
               (int)m_lineAnimation.FalseLinePattern;
         }
         else
         {
            if (m_isElementGroup == false)
               m_falseLinePatternComboBox.SelectedIndex = 
                  m_defaultLinePatternComboBox.SelectedIndex;
         }

         UpdateEnabledState();
      }

      /// <summary>
      /// Method called when the user changes the value of the "Use Default" 
      /// checkbox for the false weight.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">EventArgs object.</param>
      void m_falseWeightDefaultCheckBox_CheckedChanged(object sender,EventArgs e)
      {
         // Checking the box restores FalseLineWeight from the animation; unchecking it copies the
         // default weight unless the element is a group.
         if (m_falseWeightDefaultCheckBox != null && 
             m_falseWeightDefaultCheckBox.Checked == true)
         {
            m_falseWeightTextBox.Count = m_lineAnimation.FalseLineWeight;
         }
         else
         {
            if (m_isElementGroup == false)
            {
               m_falseWeightTextBox.Count = m_defaultWeightTextBox.Count;
            }
         }

         UpdateEnabledState();
      }

      /// <summary>
      /// Method called when the user changes the value of the "Use Default" 
      /// checkbox for the false color.
      /// </summary>
      /// <param name="sender">Object which was the sender of the event.</param>
      /// <param name="e">EventArgs object.</param>
      private void m_falseColorDefaultCheckBox_CheckedChanged(object sender, 
         System.EventArgs e)
      {
         if (m_falseColorDefaultCheckBox != null && m_falseColorButton != null && 
             m_lineAnimation != null)
         {
            // Checking the box shows the animation's FalseColor; unchecking it shows the default
            // button's style, except for groups.
            if (m_falseColorDefaultCheckBox.Checked == true)
            {
               m_falseColorButton.FillStyle = m_lineAnimation.FalseColor;
            }
            else
            {
               if (m_isElementGroup == false)
               {
                  m_falseColorButton.FillStyle = m_defaultColorButton.FillStyle;
               }
            }

            UpdateEnabledState();
         }
      }

      #endregion

      #region Component Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         // Disposes the designer's component container only on an explicit Dispose; the base class
         // then releases the control itself.
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// The picture box spans four rows in column 3 of the layout table. It is hidden along with
      /// the default column for groups.
      /// </summary>
      private System.Windows.Forms.PictureBox pictureBox1;
      private System.Windows.Forms.Label m_elementFillStyleLabel;
      private System.Windows.Forms.Label m_falseLabel;
      private System.Windows.Forms.Label m_trueLabel;
      private System.Windows.Forms.Label m_valuesLabel;
      /// <summary>
      /// For each of these checkboxes, checked means the state uses its own value; the animation's
      /// UseDefault flags store the inverse.
      /// </summary>
      private System.Windows.Forms.CheckBox m_falseColorDefaultCheckBox;
      private System.Windows.Forms.CheckBox m_trueColorDefaultCheckBox;
      private System.Windows.Forms.CheckBox m_falseWeightDefaultCheckBox;
      private System.Windows.Forms.CheckBox m_trueWeightDefaultCheckBox;
      private System.Windows.Forms.CheckBox m_falsePatternDefaultCheckBox;
      private System.Windows.Forms.CheckBox m_truePatternDefaultCheckBox;
      /// <summary>
      /// In the default column: DropDownList, owner-drawn line patterns whose indexes are cast to
      /// and from aaLinePattern.
      /// </summary>
      private ElleLix.Visualization.GraphicEditor.UIComponents.aaLinePatternComboBox m_defaultLinePatternComboBox;
      private System.Windows.Forms.Label m_defaultPatternLabel;
      private System.Windows.Forms.Label m_defaultWeightLabel;
      private System.Windows.Forms.Label m_defaultColorLabel;
      /// <summary>
      /// The designer sets these color buttons to Fill, color only and preview on; Initialize
      /// changes them to line styles with transparency.
      /// </summary>
      private ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton m_defaultColorButton;
      private ElleLix.Visualization.GraphicEditor.UIComponents.aaLinePatternComboBox m_falseLinePatternComboBox;
      private ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton m_falseColorButton;
      private ElleLix.Visualization.GraphicEditor.UIComponents.aaLinePatternComboBox m_trueLinePatternComboBox;
      private ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton m_trueColorButton;
      /// <summary>
      /// The designer range of 1..100 is replaced with 0..255 in the constructor.
      /// </summary>
      private aaIntegerValueTextBox m_defaultWeightTextBox;
      private aaIntegerValueTextBox m_falseWeightTextBox;
      private aaIntegerValueTextBox m_trueWeightTextBox;
      /// <summary>
      /// The grid uses column 1 for the true state, column 2 for the false state and column 4 for
      /// defaults, with row 0 for headings and rows 1 to 3 for color, weight and pattern; column 0
      /// row 0 holds the values label.
      /// </summary>
      private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
      private System.Windows.Forms.Panel panel1;
      private System.Windows.Forms.Panel panel2;
      private System.Windows.Forms.Panel panel3;
      private System.Windows.Forms.Panel panel4;
      private System.Windows.Forms.Panel panel5;
      private System.Windows.Forms.Panel panel6;
      private System.Windows.Forms.Panel panel7;
      private System.Windows.Forms.Panel panel8;
      private System.Windows.Forms.Panel panel9;
      private System.Windows.Forms.Panel panel10;
      private System.Windows.Forms.Panel panel11;
      private System.Windows.Forms.Panel panel12;
      private System.Windows.Forms.Panel panel14;

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      [SuppressMessage("Utility", "CA1506", 
         Justification = "Code is generated by the Designer")]
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(aaLineStyleBinaryControl));
         this.pictureBox1 = new System.Windows.Forms.PictureBox();
         this.m_elementFillStyleLabel = new System.Windows.Forms.Label();
         this.m_falseLabel = new System.Windows.Forms.Label();
         this.m_trueLabel = new System.Windows.Forms.Label();
         this.m_valuesLabel = new System.Windows.Forms.Label();
         this.m_falseColorDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_trueColorDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_falseWeightDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_trueWeightDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_falsePatternDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_truePatternDefaultCheckBox = new System.Windows.Forms.CheckBox();
         this.m_defaultLinePatternComboBox = new ElleLix.Visualization.GraphicEditor.UIComponents.aaLinePatternComboBox();
         this.m_defaultPatternLabel = new System.Windows.Forms.Label();
         this.m_defaultWeightLabel = new System.Windows.Forms.Label();
         this.m_defaultColorLabel = new System.Windows.Forms.Label();
         this.m_defaultColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
         this.m_falseLinePatternComboBox = new ElleLix.Visualization.GraphicEditor.UIComponents.aaLinePatternComboBox();
         this.m_falseColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
         this.m_trueLinePatternComboBox = new ElleLix.Visualization.GraphicEditor.UIComponents.aaLinePatternComboBox();
         this.m_trueColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
         this.m_trueWeightTextBox = new ElleLix.Visualization.AnimationEditor.aaIntegerValueTextBox();
         this.m_falseWeightTextBox = new ElleLix.Visualization.AnimationEditor.aaIntegerValueTextBox();
         this.m_defaultWeightTextBox = new ElleLix.Visualization.AnimationEditor.aaIntegerValueTextBox();
         this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
         this.panel1 = new System.Windows.Forms.Panel();
         this.panel2 = new System.Windows.Forms.Panel();
         this.panel3 = new System.Windows.Forms.Panel();
         this.panel4 = new System.Windows.Forms.Panel();
         this.panel5 = new System.Windows.Forms.Panel();
         this.panel6 = new System.Windows.Forms.Panel();
         this.panel7 = new System.Windows.Forms.Panel();
         this.panel8 = new System.Windows.Forms.Panel();
         this.panel9 = new System.Windows.Forms.Panel();
         this.panel10 = new System.Windows.Forms.Panel();
         this.panel11 = new System.Windows.Forms.Panel();
         this.panel12 = new System.Windows.Forms.Panel();
         this.panel14 = new System.Windows.Forms.Panel();
         this.m_bottomHostPanel.SuspendLayout();
         this.m_splitContainer.Panel1.SuspendLayout();
         this.m_splitContainer.Panel2.SuspendLayout();
         this.m_splitContainer.SuspendLayout();
         this.m_topHostPanel.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
         this.tableLayoutPanel1.SuspendLayout();
         this.panel1.SuspendLayout();
         this.panel2.SuspendLayout();
         this.panel3.SuspendLayout();
         this.panel4.SuspendLayout();
         this.panel5.SuspendLayout();
         this.panel6.SuspendLayout();
         this.panel7.SuspendLayout();
         this.panel8.SuspendLayout();
         this.panel9.SuspendLayout();
         this.panel10.SuspendLayout();
         this.panel11.SuspendLayout();
         this.panel12.SuspendLayout();
         this.panel14.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_expressionEdit
         // 
         resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
         // 
         // m_bottomHostPanel
         // 
         this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
         this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
         // 
         // m_splitContainer
         // 
         resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
         // 
         // m_labelMain
         // 
         resources.ApplyResources(this.m_labelMain, "m_labelMain");
         // 
         // m_labelExpression
         // 
         resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
         // 
         // pictureBox1
         // 
         this.pictureBox1.BackColor = System.Drawing.Color.Black;
         this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
         resources.ApplyResources(this.pictureBox1, "pictureBox1");
         this.pictureBox1.Name = "pictureBox1";
         this.tableLayoutPanel1.SetRowSpan(this.pictureBox1, 4);
         this.pictureBox1.TabStop = false;
         // 
         // m_elementFillStyleLabel
         // 
         resources.ApplyResources(this.m_elementFillStyleLabel, "m_elementFillStyleLabel");
         this.m_elementFillStyleLabel.Name = "m_elementFillStyleLabel";
         // 
         // m_falseLabel
         // 
         resources.ApplyResources(this.m_falseLabel, "m_falseLabel");
         this.m_falseLabel.Name = "m_falseLabel";
         // 
         // m_trueLabel
         // 
         resources.ApplyResources(this.m_trueLabel, "m_trueLabel");
         this.m_trueLabel.Name = "m_trueLabel";
         // 
         // m_valuesLabel
         // 
         resources.ApplyResources(this.m_valuesLabel, "m_valuesLabel");
         this.m_valuesLabel.Name = "m_valuesLabel";
         // 
         // m_falseColorDefaultCheckBox
         // 
         resources.ApplyResources(this.m_falseColorDefaultCheckBox, "m_falseColorDefaultCheckBox");
         this.m_falseColorDefaultCheckBox.Name = "m_falseColorDefaultCheckBox";
         this.m_falseColorDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_falseColorDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_falseColorDefaultCheckBox_CheckedChanged);
         // 
         // m_trueColorDefaultCheckBox
         // 
         resources.ApplyResources(this.m_trueColorDefaultCheckBox, "m_trueColorDefaultCheckBox");
         this.m_trueColorDefaultCheckBox.Name = "m_trueColorDefaultCheckBox";
         this.m_trueColorDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_trueColorDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_trueColorDefaultCheckBox_CheckedChanged);
         // 
         // m_falseWeightDefaultCheckBox
         // 
         resources.ApplyResources(this.m_falseWeightDefaultCheckBox, "m_falseWeightDefaultCheckBox");
         this.m_falseWeightDefaultCheckBox.Name = "m_falseWeightDefaultCheckBox";
         this.m_falseWeightDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_falseWeightDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_falseWeightDefaultCheckBox_CheckedChanged);
         // 
         // m_trueWeightDefaultCheckBox
         // 
         resources.ApplyResources(this.m_trueWeightDefaultCheckBox, "m_trueWeightDefaultCheckBox");
         this.m_trueWeightDefaultCheckBox.Name = "m_trueWeightDefaultCheckBox";
         this.m_trueWeightDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_trueWeightDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_trueWeightDefaultCheckBox_CheckedChanged);
         // 
         // m_falsePatternDefaultCheckBox
         // 
         resources.ApplyResources(this.m_falsePatternDefaultCheckBox, "m_falsePatternDefaultCheckBox");
         this.m_falsePatternDefaultCheckBox.Name = "m_falsePatternDefaultCheckBox";
         this.m_falsePatternDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_falsePatternDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_falsePatternDefaultCheckBox_CheckedChanged);
         // 
         // m_truePatternDefaultCheckBox
         // 
         resources.ApplyResources(this.m_truePatternDefaultCheckBox, "m_truePatternDefaultCheckBox");
         this.m_truePatternDefaultCheckBox.Name = "m_truePatternDefaultCheckBox";
         this.m_truePatternDefaultCheckBox.UseVisualStyleBackColor = true;
         this.m_truePatternDefaultCheckBox.CheckedChanged += new System.EventHandler(this.m_truePatternDefaultCheckBox_CheckedChanged);
         // 
         // m_defaultLinePatternComboBox
         // 
         this.m_defaultLinePatternComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.m_defaultLinePatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_defaultLinePatternComboBox.DropDownWidth = 100;
         resources.ApplyResources(this.m_defaultLinePatternComboBox, "m_defaultLinePatternComboBox");
         this.m_defaultLinePatternComboBox.Name = "m_defaultLinePatternComboBox";
         this.m_defaultLinePatternComboBox.SelectedLinePattern = ElleLix.Visualization.GraphicLibrary.aaLinePattern.Solid;
         this.m_defaultLinePatternComboBox.SelectionChangeCommitted += new System.EventHandler(this.m_defaultLinePatternComboBox_SelectionChangeCommitted);
         // 
         // m_defaultPatternLabel
         // 
         resources.ApplyResources(this.m_defaultPatternLabel, "m_defaultPatternLabel");
         this.m_defaultPatternLabel.Name = "m_defaultPatternLabel";
         // 
         // m_defaultWeightLabel
         // 
         resources.ApplyResources(this.m_defaultWeightLabel, "m_defaultWeightLabel");
         this.m_defaultWeightLabel.Name = "m_defaultWeightLabel";
         // 
         // m_defaultColorLabel
         // 
         resources.ApplyResources(this.m_defaultColorLabel, "m_defaultColorLabel");
         this.m_defaultColorLabel.Name = "m_defaultColorLabel";
         // 
         // m_defaultColorButton
         // 
         this.m_defaultColorButton.BackColor = System.Drawing.Color.White;
         this.m_defaultColorButton.CellPreview = false;
         this.m_defaultColorButton.Color = System.Drawing.Color.Empty;
         this.m_defaultColorButton.ColorOnly = true;
         this.m_defaultColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_defaultColorButton.DrawBorderAllways = true;
         this.m_defaultColorButton.EnablePreview = true;
         this.m_defaultColorButton.FillStyle = null;
         this.m_defaultColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_defaultColorButton.Hover = false;
         this.m_defaultColorButton.Image = null;
         resources.ApplyResources(this.m_defaultColorButton, "m_defaultColorButton");
         this.m_defaultColorButton.Name = "m_defaultColorButton";
         this.m_defaultColorButton.ReadOnly = false;
         this.m_defaultColorButton.Selected = false;
         this.m_defaultColorButton.ShowTransparency = false;
         this.m_defaultColorButton.StyleDialogText = "";
         this.m_defaultColorButton.FillStyleChanged += new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(this.m_defaultColorButton_FillStyleChanged);
         // 
         // m_falseLinePatternComboBox
         // 
         this.m_falseLinePatternComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.m_falseLinePatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_falseLinePatternComboBox.DropDownWidth = 100;
         resources.ApplyResources(this.m_falseLinePatternComboBox, "m_falseLinePatternComboBox");
         this.m_falseLinePatternComboBox.Name = "m_falseLinePatternComboBox";
         this.m_falseLinePatternComboBox.SelectedLinePattern = ElleLix.Visualization.GraphicLibrary.aaLinePattern.Solid;
         this.m_falseLinePatternComboBox.SelectionChangeCommitted += new System.EventHandler(this.m_falseLinePatternComboBox_SelectionChangeCommitted);
         // 
         // m_falseColorButton
         // 
         this.m_falseColorButton.BackColor = System.Drawing.Color.White;
         this.m_falseColorButton.CellPreview = false;
         this.m_falseColorButton.Color = System.Drawing.Color.Empty;
         this.m_falseColorButton.ColorOnly = true;
         this.m_falseColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_falseColorButton.DrawBorderAllways = true;
         this.m_falseColorButton.EnablePreview = true;
         this.m_falseColorButton.FillStyle = null;
         this.m_falseColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_falseColorButton.Hover = false;
         this.m_falseColorButton.Image = null;
         resources.ApplyResources(this.m_falseColorButton, "m_falseColorButton");
         this.m_falseColorButton.Name = "m_falseColorButton";
         this.m_falseColorButton.ReadOnly = false;
         this.m_falseColorButton.Selected = false;
         this.m_falseColorButton.ShowTransparency = false;
         this.m_falseColorButton.StyleDialogText = "";
         this.m_falseColorButton.FillStyleChanged += new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(this.m_falseColorButton_FillStyleChanged);
         // 
         // m_trueLinePatternComboBox
         // 
         this.m_trueLinePatternComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
         this.m_trueLinePatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         this.m_trueLinePatternComboBox.DropDownWidth = 100;
         resources.ApplyResources(this.m_trueLinePatternComboBox, "m_trueLinePatternComboBox");
         this.m_trueLinePatternComboBox.Name = "m_trueLinePatternComboBox";
         this.m_trueLinePatternComboBox.SelectedLinePattern = ElleLix.Visualization.GraphicLibrary.aaLinePattern.Solid;
         this.m_trueLinePatternComboBox.SelectionChangeCommitted += new System.EventHandler(this.m_trueLinePatternComboBox_SelectionChangeCommitted);
         // 
         // m_trueColorButton
         // 
         this.m_trueColorButton.BackColor = System.Drawing.Color.White;
         this.m_trueColorButton.CellPreview = false;
         this.m_trueColorButton.Color = System.Drawing.Color.Empty;
         this.m_trueColorButton.ColorOnly = true;
         this.m_trueColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
         this.m_trueColorButton.DrawBorderAllways = true;
         this.m_trueColorButton.EnablePreview = true;
         this.m_trueColorButton.FillStyle = null;
         this.m_trueColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
         this.m_trueColorButton.Hover = false;
         this.m_trueColorButton.Image = null;
         resources.ApplyResources(this.m_trueColorButton, "m_trueColorButton");
         this.m_trueColorButton.Name = "m_trueColorButton";
         this.m_trueColorButton.ReadOnly = false;
         this.m_trueColorButton.Selected = false;
         this.m_trueColorButton.ShowTransparency = false;
         this.m_trueColorButton.StyleDialogText = "";
         this.m_trueColorButton.FillStyleChanged += new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(this.m_trueColorButton_FillStyleChanged);
         // 
         // m_trueWeightTextBox
         // 
         this.m_trueWeightTextBox.Count = 0;
         resources.ApplyResources(this.m_trueWeightTextBox, "m_trueWeightTextBox");
         this.m_trueWeightTextBox.MaxCount = 100;
         this.m_trueWeightTextBox.MinCount = 1;
         this.m_trueWeightTextBox.Name = "m_trueWeightTextBox";
         // 
         // m_falseWeightTextBox
         // 
         this.m_falseWeightTextBox.Count = 0;
         resources.ApplyResources(this.m_falseWeightTextBox, "m_falseWeightTextBox");
         this.m_falseWeightTextBox.MaxCount = 100;
         this.m_falseWeightTextBox.MinCount = 1;
         this.m_falseWeightTextBox.Name = "m_falseWeightTextBox";
         // 
         // m_defaultWeightTextBox
         // 
         this.m_defaultWeightTextBox.Count = 0;
         resources.ApplyResources(this.m_defaultWeightTextBox, "m_defaultWeightTextBox");
         this.m_defaultWeightTextBox.MaxCount = 100;
         this.m_defaultWeightTextBox.MinCount = 1;
         this.m_defaultWeightTextBox.Name = "m_defaultWeightTextBox";
         // 
         // tableLayoutPanel1
         // 
         resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
         this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 1);
         this.tableLayoutPanel1.Controls.Add(this.pictureBox1, 3, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel2, 2, 1);
         this.tableLayoutPanel1.Controls.Add(this.panel3, 4, 1);
         this.tableLayoutPanel1.Controls.Add(this.panel4, 1, 2);
         this.tableLayoutPanel1.Controls.Add(this.panel5, 2, 2);
         this.tableLayoutPanel1.Controls.Add(this.panel6, 4, 2);
         this.tableLayoutPanel1.Controls.Add(this.panel7, 1, 3);
         this.tableLayoutPanel1.Controls.Add(this.panel8, 2, 3);
         this.tableLayoutPanel1.Controls.Add(this.panel9, 4, 3);
         this.tableLayoutPanel1.Controls.Add(this.panel10, 1, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel11, 2, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel12, 4, 0);
         this.tableLayoutPanel1.Controls.Add(this.panel14, 0, 0);
         this.tableLayoutPanel1.Name = "tableLayoutPanel1";
         // 
         // panel1
         // 
         this.panel1.Controls.Add(this.m_trueColorButton);
         this.panel1.Controls.Add(this.m_trueColorDefaultCheckBox);
         resources.ApplyResources(this.panel1, "panel1");
         this.panel1.Name = "panel1";
         // 
         // panel2
         // 
         this.panel2.Controls.Add(this.m_falseColorButton);
         this.panel2.Controls.Add(this.m_falseColorDefaultCheckBox);
         resources.ApplyResources(this.panel2, "panel2");
         this.panel2.Name = "panel2";
         // 
         // panel3
         // 
         this.panel3.Controls.Add(this.m_defaultColorButton);
         this.panel3.Controls.Add(this.m_defaultColorLabel);
         resources.ApplyResources(this.panel3, "panel3");
         this.panel3.Name = "panel3";
         // 
         // panel4
         // 
         this.panel4.Controls.Add(this.m_trueWeightTextBox);
         this.panel4.Controls.Add(this.m_trueWeightDefaultCheckBox);
         resources.ApplyResources(this.panel4, "panel4");
         this.panel4.Name = "panel4";
         // 
         // panel5
         // 
         this.panel5.Controls.Add(this.m_falseWeightTextBox);
         this.panel5.Controls.Add(this.m_falseWeightDefaultCheckBox);
         resources.ApplyResources(this.panel5, "panel5");
         this.panel5.Name = "panel5";
         // 
         // panel6
         // 
         this.panel6.Controls.Add(this.m_defaultWeightTextBox);
         this.panel6.Controls.Add(this.m_defaultWeightLabel);
         resources.ApplyResources(this.panel6, "panel6");
         this.panel6.Name = "panel6";
         // 
         // panel7
         // 
         this.panel7.Controls.Add(this.m_trueLinePatternComboBox);
         this.panel7.Controls.Add(this.m_truePatternDefaultCheckBox);
         resources.ApplyResources(this.panel7, "panel7");
         this.panel7.Name = "panel7";
         // 
         // panel8
         // 
         this.panel8.Controls.Add(this.m_falseLinePatternComboBox);
         this.panel8.Controls.Add(this.m_falsePatternDefaultCheckBox);
         resources.ApplyResources(this.panel8, "panel8");
         this.panel8.Name = "panel8";
         // 
         // panel9
         // 
         this.panel9.Controls.Add(this.m_defaultLinePatternComboBox);
         this.panel9.Controls.Add(this.m_defaultPatternLabel);
         resources.ApplyResources(this.panel9, "panel9");
         this.panel9.Name = "panel9";
         // 
         // panel10
         // 
         this.panel10.Controls.Add(this.m_trueLabel);
         resources.ApplyResources(this.panel10, "panel10");
         this.panel10.Name = "panel10";
         // 
         // panel11
         // 
         this.panel11.Controls.Add(this.m_falseLabel);
         resources.ApplyResources(this.panel11, "panel11");
         this.panel11.Name = "panel11";
         // 
         // panel12
         // 
         this.panel12.Controls.Add(this.m_elementFillStyleLabel);
         resources.ApplyResources(this.panel12, "panel12");
         this.panel12.Name = "panel12";
         // 
         // panel14
         // 
         this.panel14.Controls.Add(this.m_valuesLabel);
         resources.ApplyResources(this.panel14, "panel14");
         this.panel14.Name = "panel14";
         // 
         // aaLineStyleBinaryControl
         // 
         resources.ApplyResources(this, "$this");
         this.Name = "aaLineStyleBinaryControl";
         this.m_bottomHostPanel.ResumeLayout(false);
         this.m_splitContainer.Panel1.ResumeLayout(false);
         this.m_splitContainer.Panel2.ResumeLayout(false);
         this.m_splitContainer.ResumeLayout(false);
         this.m_topHostPanel.ResumeLayout(false);
         this.m_topHostPanel.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
         this.tableLayoutPanel1.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.panel2.ResumeLayout(false);
         this.panel2.PerformLayout();
         this.panel3.ResumeLayout(false);
         this.panel3.PerformLayout();
         this.panel4.ResumeLayout(false);
         this.panel4.PerformLayout();
         this.panel5.ResumeLayout(false);
         this.panel5.PerformLayout();
         this.panel6.ResumeLayout(false);
         this.panel6.PerformLayout();
         this.panel7.ResumeLayout(false);
         this.panel7.PerformLayout();
         this.panel8.ResumeLayout(false);
         this.panel8.PerformLayout();
         this.panel9.ResumeLayout(false);
         this.panel9.PerformLayout();
         this.panel10.ResumeLayout(false);
         this.panel10.PerformLayout();
         this.panel11.ResumeLayout(false);
         this.panel11.PerformLayout();
         this.panel12.ResumeLayout(false);
         this.panel12.PerformLayout();
         this.panel14.ResumeLayout(false);
         this.panel14.PerformLayout();
         this.ResumeLayout(false);

      }
      #endregion
   }
}
