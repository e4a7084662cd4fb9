/*
 * Configures and runs a user-input animation for a graphic element. It holds expressions for the
 * message, the true/false prompts and the analog minimum/maximum limits, plus flags for echo,
 * keypad and date/time display, and persists them in versioned binary and XML formats. At runtime
 * Startup and OnShow subscribe and register whichever of those expressions are tags or expressions
 * for the current data type, and Shutdown and OnHide undo the same set. A left click or a
 * qualifying key records details in m_inputLinkData, PrepareUserInput builds a typed
 * aaUserInputLink from the current expression values, and Execute either hands that link to the
 * root container or shows the matching dialog, then posts a button-up or key-up back to the host
 * window. Compile checks the configuration, including that constant analog limits parse and that
 * the minimum is below the maximum.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Drawing;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.GraphicLibraryInternal;
using POINT = ElleLix.Visualization.GraphicLibrary.aaScriptShowGraphic.POINT;


namespace ElleLix.Visualization.GraphicLibrary
{
   /// <summary>
   /// Builds on aaValueDisplayAnimation and reuses inherited state such as m_expression (the value
   /// the user writes), m_trueMessage, m_falseMessage, m_shortcutKey and m_animationDataType.
   /// Almost every branch below is chosen by that data type.
   /// </summary>
   public class aaUserInputAnimation : aaValueDisplayAnimation
   {
      /// <summary>
      /// Text shown to the user as UserMessage on every kind of input link. It is configured as a
      /// constant string that may be empty, and it is subscribed at runtime only when it is a tag
      /// or an expression.
      /// </summary>
      protected aaExpression m_message;
      /// <summary>
      /// The true and false prompts are used only when the data type is Discrete. Their initial
      /// text comes from the element's shared ambient defaults.
      /// </summary>
      protected aaExpression m_truePrompt;
      protected aaExpression m_falsePrompt;
      /// <summary>
      /// The analog limits are resolved at runtime as Double, and only when the data type is Analog
      /// and m_restrictInputValues is set. Compile parses them as float when they are constants.
      /// </summary>
      protected aaExpression m_minValue;
      protected aaExpression m_maxValue;
      protected bool m_useReplacementCharacter;
      /// <summary>
      /// Passed to string input links as PasswordChar. The setter ignores '\0', and Compile rejects
      /// '\0' when a string animation uses password echo.
      /// </summary>
      protected char m_replacementCharacter = '*';
      /// <summary>
      /// In XML this collapses to an EchoChars boolean plus an optional Password element, which is
      /// written only for input-only string animations.
      /// </summary>
      protected eEchoCharacterType m_echoCharacterType;
      protected bool m_encrypt;
      /// <summary>
      /// The meaning depends on the data type. For Time it picks the Dialog UI over the Calendar
      /// UI; for ElapsedTime it picks the modal dialog over the non-modal text box; for other types
      /// it is copied onto the link as UseKeypad.
      /// </summary>
      protected bool m_useKeypad = true;
      /// <summary>
      /// Decides whether the min/max expressions take part in Expressions, Compile, XML Save,
      /// Startup reads and PrepareUserInput. XML Load sets it from whether a ValueLimits element is
      /// present.
      /// </summary>
      protected bool m_restrictInputValues = true;
      /// <summary>
      /// When set, Evaluate stops refreshing the displayed value, XML Save skips the value-display
      /// configuration, and string echo settings are saved and loaded.
      /// </summary>
      protected bool m_inputOnly;
      /// <summary>
      /// The date/time options below reach the link only for Time (display type, seconds, current
      /// time as default) or ElapsedTime (days, milliseconds).
      /// </summary>
      protected eDateTimeDisplayType m_dateTimeDisplayType;
      protected bool m_showDays = true;
      protected bool m_showSeconds = true;
      protected bool m_showMilliseconds = true;
      protected bool m_currentTimeAsDefault = true;
      /// <summary>
      /// Set by OnKeyDown when the pressed key data equals the shortcut key, which lets Execute
      /// run. Execute clears it right after PrepareUserInput, whatever the outcome.
      /// </summary>
      private bool m_shortcutKeyMatched = false;
      /// <summary>
      /// Replaced on every left mouse down and every key down that has a container.
      /// PrepareUserInput reads KeyPressed from it, and Execute reads the host handle, the press
      /// point, MouseBtnPressed and KeyData to decide which release message to post.
      /// </summary>
      internal InputLinkData m_inputLinkData = new InputLinkData();
      /// <summary>
      /// Created lazily for ElapsedTime input without a keypad, reused on later clicks, and
      /// disposed in Dispose. The mouse-up and key-up handlers attach its deactivate handling while
      /// it is visible.
      /// </summary>
      protected UserInputTextBox m_userInputTextBoxDlg = null;

      /// <summary>
      /// These are the XML element, attribute and value names. Save and the XML LoadLatestVersion
      /// must use the same names for each setting to round-trip.
      /// </summary>
      private const string m_xmlElement_MessageToUser = "MessageToUser";
      private const string m_xmlElement_Interaction = "Interaction";
      private const string m_xmlAttr_InputOnly = "InputOnly";
      private const string m_xmlElement_ValueDisplay = "ValueDisplay";
      private const string m_xmlElement_Prompt = "Prompt";
      private const string m_xmlElement_TrueMessage = "TrueMessage";
      private const string m_xmlElement_FalseMessage = "FalseMessage";
      private const string m_xmlElement_ValueLimits = "ValueLimits";
      private const string m_xmlElement_Minimum = "Minimum";
      private const string m_xmlElement_Maximum = "Maximum";
      private const string m_xmlElement_Password = "Password";
      private const string m_xmlAttr_UseKeypad = "UseKeypad";
      private const string m_xmlAttr_EchoChars = "EchoChars";
      private const string m_xmlAttr_ReplacementChar = "ReplacementChar";
      private const string m_xmlAttr_Encrypt = "Encrypt";
      private const string m_xmlElement_Input = "Input";
      private const string m_xmlAttr_InputUI = "UI";
      /// <summary>
      /// These are the two values of the Input element's UI attribute for Time input. Load treats
      /// any value other than "Dialog" as the calendar.
      /// </summary>
      private const string m_xmlValue_Dialog = "Dialog";
      private const string m_xmlValue_Calendar = "Calendar";
      /// <summary>
      /// This element name has the same text as m_xmlValue_Dialog, but it names the child element
      /// that holds the dialog options, not an attribute value.
      /// </summary>
      private const string m_xmlElement_Dialog = "Dialog";
      private const string m_xmlAttr_Display = "Display";
      private const string m_xmlAttr_ShowSeconds = "ShowSeconds";
      private const string m_xmlAttr_CurrentAsDefault = "CurrentAsDefault";
      private const string m_xmlAttr_UseDialog = "UseDialog";
      private const string m_xmlAttr_ShowDays = "ShowDays";
      private const string m_xmlAttr_ShowMilliseconds = "ShowMilliseconds";

      /// <summary>
      /// These are Win32 window message identifiers that Execute posts to the host window after a
      /// modal dialog closes.
      /// </summary>
      private const int WM_LBUTTONDOWN = 0x0201;
      private const int WM_LBUTTONUP = 0x0202;
      private const int WM_KEYUP = 0x0101;

      [DllImport("user32.dll", EntryPoint = "GetKeyState")]
      public static extern short GetKeyState(Int32 type);

      /// <summary>
      /// MapWindowPoints converts coordinates from one window's client space to another's. Passing
      /// IntPtr.Zero as the destination gives screen coordinates.
      /// </summary>
      [DllImport("user32", EntryPoint = "MapWindowPoints")]
      private static extern Int32 MapWindowPoints(
          IntPtr hWndFrom, // handle to source window
          IntPtr hWndTo, // handle to destination window
          IntPtr lppoint, // coordinate array to transform
          UInt32 cPoints // number of points in the array
      );

      /// <summary>
      /// PostMessage queues the message on the target window's thread and returns without waiting
      /// for it to be handled.
      /// </summary>
      [DllImport("user32.dll", CharSet = CharSet.Auto)]
      public static extern IntPtr PostMessage(IntPtr hWnd, int msg, int wParam, IntPtr lParam);

      /// <summary>
      /// Creates the five owned expressions and sets what each must parse as: the written value
      /// must be a tag, the message and prompts constant strings (only the message may be empty),
      /// and the limits general expressions. Default prompts are copied only when both the element
      /// and its SharedAmbientData are non-null; otherwise the prompts start blank.
      /// </summary>
      public aaUserInputAnimation(aaGraphicElement graphicElement)
         : base(graphicElement)
      {
         m_message = new aaExpression();
         m_truePrompt = new aaExpression();
         m_falsePrompt = new aaExpression();
         m_minValue = new aaExpression();
         m_maxValue = new aaExpression();

         m_expression.ExpectedExpressionType = aaExpressionType.Tag;
         m_message.ExpectedExpressionType = aaExpressionType.ConstString;
         m_message.AllowEmpty = true;
         m_truePrompt.ExpectedExpressionType = aaExpressionType.ConstString;
         m_falsePrompt.ExpectedExpressionType = aaExpressionType.ConstString;
         m_minValue.ExpectedExpressionType = aaExpressionType.Expression;
         m_maxValue.ExpectedExpressionType = aaExpressionType.Expression;

         if (null != graphicElement && null != graphicElement.SharedAmbientData)            // set default prompts from the ambient data
         {
            m_truePrompt.ExpressionString = graphicElement.SharedAmbientData.ValueDisplayTrueDefaultMsg;
            m_falsePrompt.ExpressionString = graphicElement.SharedAmbientData.ValueDisplayFalseDefaultMsg;
         }
      }

      /// <summary>
      /// Returns a new instance bound to the same graphic element. It carries only the constructor
      /// defaults, not this instance's settings.
      /// </summary>
      protected override aaAnimation CreateAnimation()
      {
         return new aaUserInputAnimation(m_graphicElement);
      }

      /// <summary>
      /// The finalizer only reports through aaVisLogger against the runtime type. It releases
      /// nothing itself.
      /// </summary>
      ~aaUserInputAnimation()
      {
         aaVisLogger.LogDisposeError(GetType());
      }

      /// <summary>
      /// Disposes the base first, then the owned expressions, then the text box dialog. Afterwards
      /// the expression fields are null, and members such as binary Save, Load and Compile
      /// dereference them without checks.
      /// </summary>
      public override void Dispose()
      {
         base.Dispose();

         InternalDispose();

         if (m_userInputTextBoxDlg != null)
         {
            m_userInputTextBoxDlg.Dispose();
            m_userInputTextBoxDlg = null;
         }
      }

      /// <summary>
      /// Each expression is nulled after disposal, so a second call skips it.
      /// ClearConfigurationAndResetDefaultValues also calls this before SetDefaultValues builds
      /// fresh instances.
      /// </summary>
      private void InternalDispose()
      {
         if (null != m_message)
         {
            m_message.Dispose();
            m_message = null;
         }
         if (null != m_truePrompt)
         {
            m_truePrompt.Dispose();
            m_truePrompt = null;
         }
         if (null != m_falsePrompt)
         {
            m_falsePrompt.Dispose();
            m_falsePrompt = null;
         }
         if (null != m_minValue)
         {
            m_minValue.Dispose();
            m_minValue = null;
         }
         if (null != m_maxValue)
         {
            m_maxValue.Dispose();
            m_maxValue = null;
         }
      }

      /// <summary>
      /// Reports that this animation takes mouse events; OnMouseDown and OnMouseUp below handle
      /// them.
      /// </summary>
      public override bool SupportsMouseEvents
      {
         get { return true; }
      }

      /// <summary>
      /// Reports that this animation takes keyboard events; OnKeyDown and OnKeyUp below handle
      /// them.
      /// </summary>
      public override bool SupportsKeyboardEvents
      {
         get { return true; }
      }

      /// <summary>
      /// Extends the base description with a line about the shortcut key. For example, with
      /// m_shortcutKey = Keys.F5 it appends the "yes" phrase followed by "F5" in quotes and the
      /// "keys" word. Because Keys is a flags enum, a combination such as Control plus F5 is
      /// rendered as "F5, Control".
      /// </summary>
      public override string DescriptionText
      {
         get
         {
            string sRC = base.DescriptionText;
            sRC += aaGraphicLibraryResource.GetString("Animation.Space");
            sRC += "\n";
            if (Keys.None == m_shortcutKey)
            {
               sRC += aaGraphicLibraryResource.GetString("Animation.Space") + aaGraphicLibraryResource.GetString("Animation.NoShortCutKey") + aaGraphicLibraryResource.GetString("Animation.Dot");
            }
            else
            {
               sRC += aaGraphicLibraryResource.GetString("Animation.Space") + aaGraphicLibraryResource.GetString("Animation.YesShortCutKey");
               sRC += " \"" + m_shortcutKey.ToString() + "\" " + aaGraphicLibraryResource.GetString("Animation.Keys") + aaGraphicLibraryResource.GetString("Animation.Dot");
            }
            return sRC;
         }
      }

      /// <summary>
      /// The setter disposes the expression it replaces and takes the new one as its own, then
      /// marks the container modified. Callers must not keep using the old instance after
      /// assigning.
      /// </summary>
      public aaExpression Attribute
      {
         get { return m_expression; }
         set
         {
            MarkContainerAsModified();
            if (null != m_expression)
            {
               m_expression.Dispose();
            }
            m_expression = value;
         }
      }

      /// <summary>
      /// This setter and the other expression setters below mark the container modified on every
      /// assignment, then dispose the replaced expression before storing the new one.
      /// </summary>
      public aaExpression Message
      {
         get { return m_message; }
         set
         {
            MarkContainerAsModified();
            if (m_message != null)
            {
               m_message.Dispose();
            }
            m_message = value;
         }
      }

      public aaExpression TruePrompt
      {
         get { return m_truePrompt; }
         set
         {
            MarkContainerAsModified();
            if (m_truePrompt != null)
            {
               m_truePrompt.Dispose();
            }
            m_truePrompt = value;
         }
      }

      public aaExpression FalsePrompt
      {
         get { return m_falsePrompt; }
         set
         {
            MarkContainerAsModified();
            if (m_falsePrompt != null)
            {
               m_falsePrompt.Dispose();
            }
            m_falsePrompt = value;
         }
      }

      /// <summary>
      /// Marks the container modified even when the value is unchanged. The enum and flag setters
      /// further down compare first.
      /// </summary>
      public bool InputOnly
      {
         get { return m_inputOnly; }
         set
         {
            MarkContainerAsModified();
            m_inputOnly = value;
         }
      }

      public bool RestrictInputValues
      {
         get { return m_restrictInputValues; }
         set
         {
            MarkContainerAsModified();
            m_restrictInputValues = value;
         }
      }

      public aaExpression MinValue
      {
         get { return m_minValue; }
         set
         {
            MarkContainerAsModified();
            if (m_minValue != null)
            {
               m_minValue.Dispose();
            }
            m_minValue = value;
         }
      }

      public aaExpression MaxValue
      {
         get { return m_maxValue; }
         set
         {
            MarkContainerAsModified();
            if (m_maxValue != null)
            {
               m_maxValue.Dispose();
            }
            m_maxValue = value;
         }
      }

      public bool UseReplacementCharacter
      {
         get { return m_useReplacementCharacter; }
         set
         {
            MarkContainerAsModified();
            m_useReplacementCharacter = value;
         }
      }

      /// <summary>
      /// A zero character is silently ignored and the previous character is kept. Only a non-zero
      /// value marks the container modified.
      /// </summary>
      public char ReplacementCharacter
      {
         get { return m_replacementCharacter; }
         set
         {
            if (value != 0)
            {
               MarkContainerAsModified();
               m_replacementCharacter = value;
            }
         }
      }

      /// <summary>
      /// From here on, setters compare with the stored value, so assigning the current value does
      /// not mark the container modified.
      /// </summary>
      public eEchoCharacterType EchoCharacterType
      {
         get { return m_echoCharacterType; }
         set
         {
            if (m_echoCharacterType != value)
            {
               MarkContainerAsModified();
               m_echoCharacterType = value;
            }
         }
      }

      public bool Encrypt
      {
         get { return m_encrypt; }
         set
         {
            if (m_encrypt != value)
            {
               MarkContainerAsModified();
               m_encrypt = value;
            }
         }
      }

      public bool UseKeypad
      {
         get { return m_useKeypad; }
         set
         {
            if (m_useKeypad != value)
            {
               MarkContainerAsModified();
               m_useKeypad = value;
            }
         }
      }

      public eDateTimeDisplayType DateTimeDisplayType
      {
         get { return m_dateTimeDisplayType; }
         set
         {
            if (m_dateTimeDisplayType != value)
            {
               MarkContainerAsModified();
               m_dateTimeDisplayType = value;
            }
         }
      }

      public bool ShowDays
      {
         get { return m_showDays; }
         set
         {
            if (m_showDays != value)
            {
               MarkContainerAsModified();
               m_showDays = value;
            }
         }
      }

      public bool ShowSeconds
      {
         get { return m_showSeconds; }
         set
         {
            if (m_showSeconds != value)
            {
               MarkContainerAsModified();
               m_showSeconds = value;
            }
         }
      }

      public bool ShowMilliseconds
      {
         get { return m_showMilliseconds; }
         set
         {
            if (m_showMilliseconds != value)
            {
               MarkContainerAsModified();
               m_showMilliseconds = value;
            }
         }
      }

      public bool CurrentTimeAsDefault
      {
         get { return m_currentTimeAsDefault; }
         set
         {
            if (m_currentTimeAsDefault != value)
            {
               MarkContainerAsModified();
               m_currentTimeAsDefault = value;
            }
         }
      }

      /// <summary>
      /// The array depends on the data type. Discrete returns six expressions (the value, the
      /// message, both prompts and both state messages). Analog with restricted input returns four
      /// (the value, the message and both limits). Every other case, including unrestricted Analog,
      /// String, Time and ElapsedTime, returns just the value and the message.
      /// </summary>
      public override aaExpression[] Expressions
      {
         get
         {
            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               return new aaExpression[] { m_expression, m_message, m_truePrompt, m_falsePrompt, m_trueMessage, m_falseMessage};
            }
            else if (m_animationDataType == aaAnimationDataType.Analog && m_restrictInputValues)
            {
               return new aaExpression[] { m_expression, m_message, m_minValue, m_maxValue };
            }
            else
            {
               return new aaExpression[] { m_expression, m_message};
            }
         }
      }

      public override string DisplayName
      {
         get
         {
            return aaGraphicLibraryResource.GetString("UserInputAnimation");
         }
      }

      public override aaAnimationType Type
      {
         get { return aaAnimationType.UserInput; }
      }

      /// <summary>
      /// Returns true only for Discrete when a localizable true or false message has a stored
      /// translation that differs from its current expression string. The message and prompts are
      /// not compared, and an exception is logged as a warning and counts as false.
      /// </summary>
      internal override bool CheckLocalizedContent(aaLocalizedElementLocale localizedLocale)
      {
         try
         {
            if (localizedLocale.Contains(aaLocalizedElementTypes.UserInputAnimation) == true)
            {
               aaUserInputAnimationLocalizations localizations = localizedLocale[aaLocalizedElementTypes.UserInputAnimation] as aaUserInputAnimationLocalizations;
               // A locale entry of the wrong type counts as having no changed content.
               if (localizations == null) return false;
               aaStringType stringValue;

               if (m_animationDataType == aaAnimationDataType.Discrete)
               {
                  if (m_trueMessage != null && m_trueMessage.IsLocalizable == true)
                  {
                     if (localizations.Contains(aaUserInputAnimationLocalizedTypes.TrueMessage) == true)
                     {
                        stringValue = localizations.GetValue(aaUserInputAnimationLocalizedTypes.TrueMessage) as aaStringType;
                        if (stringValue != null)
                        {
                           if (stringValue.Value != m_trueMessage.ExpressionString)
                              return true;
                        }
                     }
                  }
                  if (m_falseMessage != null && m_falseMessage.IsLocalizable == true)
                  {
                     if (localizations.Contains(aaUserInputAnimationLocalizedTypes.FalseMessage) == true)
                     {
                        stringValue = localizations.GetValue(aaUserInputAnimationLocalizedTypes.FalseMessage) as aaStringType;
                        if (stringValue != null)
                        {
                           if (stringValue.Value != m_falseMessage.ExpressionString)
                              return true;
                        }
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            ElleLix.Diagnostics.Logger.LogWarning(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, ex.ToString()));
         }
         return false;
      }

      /// <summary>
      /// Pushes translated strings from the locale into the expressions. The compiled constant is
      /// always replaced so the new text shows at once, but ExpressionString is overwritten only
      /// when the container is in runtime design mode. It returns early when there is no
      /// translation item, no container or no stored values.
      /// </summary>
      internal override void SetLocalizedText(aaLocalizedElementLocale translationItem)
      {
         if (translationItem == null)
            return;

         aaUserInputAnimationLocalizations localizations = translationItem[aaLocalizedElementTypes.UserInputAnimation] as aaUserInputAnimationLocalizations;
         if (localizations == null || m_graphicElement.m_container == null || localizations.Values.Count == 0)
            return;

         // Recreated here if it was disposed, so the localisation can still be applied.
         if (m_message == null)
            m_message = new aaExpression();

         string replacementText;
         aaStringType stringType;

         // Message
         if (m_message.IsLocalizable == true)
         {
            stringType = localizations.GetValue(aaUserInputAnimationLocalizedTypes.Message) as aaStringType;
            if (stringType != null)
            {
               replacementText = stringType.Value;
               // Only the message branch skips a null translated value; the prompt branches below
               // pass the value straight through.
               if (replacementText != null)
               {
                  if (m_graphicElement.m_container != null && m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
                     m_message.ExpressionString = replacementText;
                  m_message.SetCompiledConstant(replacementText);
               }
            }
         }

         // True/False Prompts
         if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_truePrompt == null)
               m_truePrompt = new aaExpression();

            if (m_truePrompt.IsLocalizable == true)
            {
               stringType = localizations.GetValue(aaUserInputAnimationLocalizedTypes.TruePrompt) as aaStringType;
               if (stringType != null)
               {
                  replacementText = stringType.Value;
                  if (m_graphicElement.m_container != null && m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
                     m_truePrompt.ExpressionString = replacementText;
                  m_truePrompt.SetCompiledConstant(replacementText);
               }
            }
            if (m_falsePrompt == null)
               m_falsePrompt = new aaExpression();
            if (m_falsePrompt.IsLocalizable == true)
            {
               stringType = localizations.GetValue(aaUserInputAnimationLocalizedTypes.FalsePrompt) as aaStringType;
               if (stringType != null)
               {
                  replacementText = stringType.Value;
                  if (m_graphicElement.m_container != null && m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
                     m_falsePrompt.ExpressionString = replacementText;
                  m_falsePrompt.SetCompiledConstant(replacementText);
               }
            }

            // The true/false state messages belong to the value display, so they are translated
            // only when the animation also displays the value. The base helper receives true for
            // the true message and false for the false message.
            if (InputOnly == false)
            {
               if (m_trueMessage != null && m_trueMessage.IsLocalizable == true)
               {
                  stringType = localizations.GetValue(aaUserInputAnimationLocalizedTypes.TrueMessage) as aaStringType;
                  SetDiscreteLocalizedText_Internal(stringType, true);
               }
               if (m_falseMessage != null && m_falseMessage.IsLocalizable == true)
               {
                  stringType = localizations.GetValue(aaUserInputAnimationLocalizedTypes.FalseMessage) as aaStringType;
                  SetDiscreteLocalizedText_Internal(stringType, false);
               }
            }
         }
      }

      /// <summary>
      /// The reverse of SetLocalizedText: it writes the current ExpressionString of every
      /// localizable expression into the locale. It uses the same scoping: the message always, the
      /// prompts only for Discrete, and the state messages only for Discrete when not input-only.
      /// </summary>
      internal override void GetLocalizedText(aaLocalizedElementLocale translationItem)
      {
         aaUserInputAnimationLocalizations localizations = translationItem[aaLocalizedElementTypes.UserInputAnimation] as aaUserInputAnimationLocalizations;
         if (localizations == null)
            return;

         if (m_message != null)
         {
            if (m_message.IsLocalizable == true)
            {
               localizations.SetValue(aaUserInputAnimationLocalizedTypes.Message, m_message.ExpressionString);
            }
         }
         if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_truePrompt != null)
            {
               if (m_truePrompt.IsLocalizable == true)
               {
                  localizations.SetValue(aaUserInputAnimationLocalizedTypes.TruePrompt, m_truePrompt.ExpressionString);
               }
            }
            if (m_falsePrompt != null)
            {
               if (m_falsePrompt.IsLocalizable == true)
               {
                  localizations.SetValue(aaUserInputAnimationLocalizedTypes.FalsePrompt, m_falsePrompt.ExpressionString);
               }
            }

            if (InputOnly == false)
            {
               if (m_trueMessage != null)
               {
                  if (m_trueMessage.IsLocalizable == true)
                  {
                     localizations.SetValue(aaUserInputAnimationLocalizedTypes.TrueMessage, m_trueMessage.ExpressionString);
                  }
               }
               if (m_falseMessage != null)
               {
                  if (m_falseMessage.IsLocalizable == true)
                  {
                     localizations.SetValue(aaUserInputAnimationLocalizedTypes.FalseMessage, m_falseMessage.ExpressionString);
                  }
               }
            }
         }
      }

      /// <summary>
      /// The write order here must match the binary LoadLatestVersion field for field. The shortcut
      /// key goes right after the base data as an int, then the five expressions, then the flags
      /// and enums. ShowDays and ShowMilliseconds come last because they were the final fields
      /// added.
      /// </summary>
      public override void Save(BinaryWriter w)
      {
         base.Save(w);
         w.Write((int)m_shortcutKey);

         m_message.Save(w);
         m_truePrompt.Save(w);
         m_falsePrompt.Save(w);
         m_minValue.Save(w);
         m_maxValue.Save(w);
         w.Write(m_useReplacementCharacter);
         w.Write(m_replacementCharacter);
         w.Write((int)m_echoCharacterType);
         w.Write(m_encrypt);
         w.Write(m_useKeypad);
         w.Write(m_restrictInputValues);
         w.Write(m_inputOnly);
         w.Write((int)m_dateTimeDisplayType);
         w.Write(m_showSeconds);
         w.Write(m_currentTimeAsDefault);
         w.Write(m_showDays);
         w.Write(m_showMilliseconds);
      }

      /// <summary>
      /// Picks a reader by stored graphic version. 73 and above reads everything with compiled
      /// binaries; 70–72 lacks ShowDays and ShowMilliseconds; 22–69 also lacks the date/time
      /// fields; 2–21 also lacks echo type and encrypt; below 2 starts with an extra int. For
      /// example, version 71 uses LoadVersion70, and ShowDays keeps its current value (true from
      /// construction).
      /// </summary>
      public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
      {
         if (graphicVersion >= 73u)
         {
            LoadLatestVersion(r, graphicVersion, compiledBinaries);
         }
         else if (graphicVersion >= 70u)
         {
            LoadVersion70(r, graphicVersion);
         }
         else if (graphicVersion >= 22u)
         {
            LoadVersion22(r, graphicVersion);
         }
         else if (graphicVersion >= 2u)
         {
            LoadVersion2(r, graphicVersion);
         }
         else
         {
            LoadVersion1(r, graphicVersion);
         }

         // Limits stored with a ConstString expectation are switched to Expression after any load,
         // so they compile the same way as newly configured limits.
         if (aaExpressionType.ConstString == m_minValue.ExpectedExpressionType)
         {
            m_minValue.ExpectedExpressionType = aaExpressionType.Expression;
         }
         if (aaExpressionType.ConstString == m_maxValue.ExpectedExpressionType)
         {
            m_maxValue.ExpectedExpressionType = aaExpressionType.Expression;
         }
      }


      /// <summary>
      /// Reads exactly the fields Save writes, in the same order, and passes compiledBinaries to
      /// the base and to each expression.
      /// </summary>
      private void LoadLatestVersion(System.IO.BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
      {
         base.Load(r, graphicVersion, compiledBinaries);
         m_shortcutKey = (Keys)r.ReadInt32();

         m_message.Load(r, graphicVersion, compiledBinaries);
         m_truePrompt.Load(r, graphicVersion, compiledBinaries);
         m_falsePrompt.Load(r, graphicVersion, compiledBinaries);
         m_minValue.Load(r, graphicVersion, compiledBinaries);
         m_maxValue.Load(r, graphicVersion, compiledBinaries);
         m_useReplacementCharacter = r.ReadBoolean();
         m_replacementCharacter = r.ReadChar();
         m_echoCharacterType = (eEchoCharacterType)r.ReadInt32();
         m_encrypt = r.ReadBoolean();
         m_useKeypad = r.ReadBoolean();
         m_restrictInputValues = r.ReadBoolean();
         m_inputOnly = r.ReadBoolean();
         m_dateTimeDisplayType = (eDateTimeDisplayType)r.ReadInt32();
         m_showSeconds = r.ReadBoolean();
         m_currentTimeAsDefault = r.ReadBoolean();
         m_showDays = r.ReadBoolean();
         m_showMilliseconds = r.ReadBoolean();
      }

      /// <summary>
      /// Same layout as the latest reader but stops before ShowDays and ShowMilliseconds. Every
      /// reader from here down passes null instead of compiled binaries.
      /// </summary>
      private void LoadVersion70(System.IO.BinaryReader r, uint graphicVersion)
      {
         base.Load(r, graphicVersion, null);
         m_shortcutKey = (Keys)r.ReadInt32();

         m_message.Load(r, graphicVersion, null);
         m_truePrompt.Load(r, graphicVersion, null);
         m_falsePrompt.Load(r, graphicVersion, null);
         m_minValue.Load(r, graphicVersion, null);
         m_maxValue.Load(r, graphicVersion, null);
         m_useReplacementCharacter = r.ReadBoolean();
         m_replacementCharacter = r.ReadChar();
         m_echoCharacterType = (eEchoCharacterType)r.ReadInt32();
         m_encrypt = r.ReadBoolean();
         m_useKeypad = r.ReadBoolean();
         m_restrictInputValues = r.ReadBoolean();
         m_inputOnly = r.ReadBoolean();
         m_dateTimeDisplayType = (eDateTimeDisplayType)r.ReadInt32();
         m_showSeconds = r.ReadBoolean();
         m_currentTimeAsDefault = r.ReadBoolean();
      }

      /// <summary>
      /// Stops after InputOnly, so the date/time display type, ShowSeconds, CurrentTimeAsDefault,
      /// ShowDays and ShowMilliseconds keep their current values.
      /// </summary>
      private void LoadVersion22(System.IO.BinaryReader r, uint graphicVersion)
      {
         base.Load(r, graphicVersion, null);
         m_shortcutKey = (Keys)r.ReadInt32();

         m_message.Load(r, graphicVersion, null);
         m_truePrompt.Load(r, graphicVersion, null);
         m_falsePrompt.Load(r, graphicVersion, null);
         m_minValue.Load(r, graphicVersion, null);
         m_maxValue.Load(r, graphicVersion, null);
         m_useReplacementCharacter = r.ReadBoolean();
         m_replacementCharacter = r.ReadChar();
         m_echoCharacterType = (eEchoCharacterType)r.ReadInt32();
         m_encrypt = r.ReadBoolean();
         m_useKeypad = r.ReadBoolean();
         m_restrictInputValues = r.ReadBoolean();
         m_inputOnly = r.ReadBoolean();
      }

      /// <summary>
      /// This layout has no echo type or encrypt flag between the replacement character and
      /// UseKeypad, so those two fields keep their current values.
      /// </summary>
      private void LoadVersion2(System.IO.BinaryReader r, uint graphicVersion)
      {
         base.Load(r, graphicVersion, null);
         m_shortcutKey = (Keys)r.ReadInt32();

         m_message.Load(r, graphicVersion, null);
         m_truePrompt.Load(r, graphicVersion, null);
         m_falsePrompt.Load(r, graphicVersion, null);
         m_minValue.Load(r, graphicVersion, null);
         m_maxValue.Load(r, graphicVersion, null);
         m_useReplacementCharacter = r.ReadBoolean();
         m_replacementCharacter = r.ReadChar();
         m_useKeypad = r.ReadBoolean();
         m_restrictInputValues = r.ReadBoolean();
         m_inputOnly = r.ReadBoolean();
      }

      private void LoadVersion1(System.IO.BinaryReader r, uint graphicVersion)
      {
         // Version 1 data starts with one extra int before the base data. It is read only to move
         // the stream past it.
         int dummy = r.ReadInt32();
         base.Load(r, graphicVersion, null);
         m_shortcutKey = (Keys)r.ReadInt32();

         m_message.Load(r, graphicVersion, null);
         m_truePrompt.Load(r, graphicVersion, null);
         m_falsePrompt.Load(r, graphicVersion, null);
         m_minValue.Load(r, graphicVersion, null);
         m_maxValue.Load(r, graphicVersion, null);
         m_useReplacementCharacter = r.ReadBoolean();
         m_replacementCharacter = r.ReadChar();
         m_useKeypad = r.ReadBoolean();
         m_restrictInputValues = r.ReadBoolean();
         m_inputOnly = r.ReadBoolean();
      }

      /// <summary>
      /// When the data type is NotConfigured, this reports an error (if an error list is supplied),
      /// marks the animation as having errors and returns without compiling the base. Otherwise it
      /// compiles the base and then adds type-specific checks. Any failure is folded into the
      /// return value and m_hasErrors.
      /// </summary>
      public override bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement, bool ignoreConstants, aaCompiledData compiledData)
      {
         if (aaAnimationDataType.NotConfigured == m_animationDataType)
         {
            if (compiledData.Errors != null)
            {
               string sFormat = aaGraphicLibraryResource.GetString("Animation.NotConfigured");
               string sError = string.Format(sFormat, Type.ToString());
               compiledData.Errors.Add(FormatErrorMessage(sError));
            }
            m_hasErrors = true;
            return false;
         }
         bool bRC = base.Compile(compiler, hostingElement, ignoreConstants, compiledData);

         //When you select only 'Hide Input' and do not check 'Use Replacement Form', the graphic opens without compiling.
         // Ensure that the character is not null for password-type of echo.
         if (m_animationDataType == aaAnimationDataType.String && m_echoCharacterType == eEchoCharacterType.Password &&
             m_replacementCharacter == '\0')
         {
            // This fails a String animation with password echo whose replacement character is
            // '\0'.
            if (compiledData.Errors != null)
            {
               string sError = aaGraphicLibraryResource.GetString("ReplacementCharEmpty");
               compiledData.Errors.Add(FormatErrorMessage(sError));
            }
            bRC = false;
         }
         else if (m_animationDataType == aaAnimationDataType.Analog && m_restrictInputValues)
         {
            // Both start at 0 and are compared only when both limits are constants that parsed,
            // which the out-of-range flags track.
            float minValue = 0;
            float maxValue = 0;

            bool minValueOutOfRange = false;
            bool maxValueOutOfRange = false;

            // Min-Max Limit should be a constant or expression not a tag to be compared at runtime
            // Otherwise, the error "Value should be a number" popup on run time 
            if (m_minValue.ExpressionType == aaExpressionType.Constant)
            {
               // Only constant limits are parsed here. Tag and expression limits are resolved at
               // runtime in PrepareUserInput.
               try
               {
                  minValue = m_minValue.ExpressionValueAsFloat;
               }
               catch (System.Exception eValue)
               {
                  minValueOutOfRange = true;
                  string sValueError;
                  if (eValue is OverflowException)
                  {
                     // For an overflow, a leading minus picks the "too small" message with
                     // float.MinValue, and anything else picks "too large" with float.MaxValue.
                     // For example, "-1e39" gives FloatTooSmall and "1e39" gives FloatTooLarge. A
                     // non-overflow failure such as "abc" gives MustBeFloat.
                     if (m_minValue.ExpressionValueAsString.IndexOf("-") == 0)
                     {
                        string sError = aaGraphicLibraryResource.GetString("FloatTooSmall");
                        sValueError = FormatErrorMessage(string.Format(sError, float.MinValue));
                     }
                     else
                     {
                        string sError = aaGraphicLibraryResource.GetString("FloatTooLarge");
                        sValueError = FormatErrorMessage(string.Format(sError, float.MaxValue));
                     }
                  }
                  else
                  {
                     sValueError = FormatErrorMessage(aaGraphicLibraryResource.GetString("MustBeFloat"));
                  }
                  // With an error list the message is collected there; without one it is attached
                  // to the limit expression's ErrorString, so it can still be shown at that field.
                  if (compiledData.Errors != null)
                     compiledData.Errors.Add(sValueError);
                  else
                     m_minValue.ErrorString = sValueError;

                  bRC = false;
               }
            }

            // The same parse and classification as for the minimum, applied to the maximum.
            if (m_maxValue.ExpressionType == aaExpressionType.Constant)
            {
               try
               {
                  maxValue = m_maxValue.ExpressionValueAsFloat;
               }
               catch (System.Exception eValue)
               {
                  maxValueOutOfRange = true;
                  string sValueError;
                  if (eValue is OverflowException)
                  {
                     if (m_maxValue.ExpressionValueAsString.IndexOf("-") == 0)
                     {
                        string sError = aaGraphicLibraryResource.GetString("FloatTooSmall");
                        sValueError = FormatErrorMessage(string.Format(sError, float.MinValue));
                     }
                     else
                     {
                        string sError = aaGraphicLibraryResource.GetString("FloatTooLarge");
                        sValueError = FormatErrorMessage(string.Format(sError, float.MaxValue));
                     }
                  }
                  else
                  {
                     sValueError = FormatErrorMessage(aaGraphicLibraryResource.GetString("MustBeFloat"));
                  }

                  if (compiledData.Errors != null)
                     compiledData.Errors.Add(sValueError);
                  else
                     m_maxValue.ErrorString = sValueError;
                  bRC = false;
               }
            }

            // Checked only when both limits are parsed constants. For example, min 10 and max 5,
            // or min 100 and max 100, both fail with MinMaxValueEqual, which is attached to both
            // limits when there is no error list.
            if ((m_minValue.ExpressionType == aaExpressionType.Constant) && (m_maxValue.ExpressionType == aaExpressionType.Constant) &&
                 !minValueOutOfRange && !maxValueOutOfRange && minValue >= maxValue)
            {
               string sError = FormatErrorMessage(aaGraphicLibraryResource.GetString("Animation.MinMaxValueEqual"));

               if (compiledData.Errors != null)
                  compiledData.Errors.Add(sError);
               else
               {
                  m_minValue.ErrorString = sError;
                  m_maxValue.ErrorString = sError;
               }
               bRC = false;
            }
         }

         // m_hasErrors always reflects the final result, including a failure from the base
         // compile.
         m_hasErrors = !bRC;
         return bRC;
      }

      /// <summary>
      /// Adds the prompts for Discrete and the message for every type to whatever the base reports
      /// as localizable. This property dereferences the expressions without null checks.
      /// </summary>
      internal override bool HasLocalizableText
      {
         get
         {
            if (base.HasLocalizableText == true)
            {
               return true;
            }

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               return (m_truePrompt.IsLocalizable || m_falsePrompt.IsLocalizable || m_message.IsLocalizable);
            }
            else
            {
               return m_message.IsLocalizable;
            }
         }
      }

      /// <summary>
      /// For every stored locale, this drops translations that no longer apply. The true/false
      /// messages and prompts are removed unless the type is Discrete and the expression still
      /// expects a constant string; the message is removed unless it expects a constant string. The
      /// test uses the expected type, not IsLocalizable.
      /// </summary>
      internal override void ResyncLocale(aaLocalizedElement element)
      {
         foreach (KeyValuePair<int, aaLocalizedElementLocale>  pair in element.Values)
         {
            aaUserInputAnimationLocalizations localizations = pair.Value[aaLocalizedElementTypes.UserInputAnimation] as aaUserInputAnimationLocalizations;
            if (localizations != null)
            {
               // remove the entries that are no longer localizable constant strings
               if (m_falseMessage.ExpectedExpressionType != aaExpressionType.ConstString ||
                  m_animationDataType != aaAnimationDataType.Discrete)
                  localizations.Remove(aaUserInputAnimationLocalizedTypes.FalseMessage);
               if (m_trueMessage.ExpectedExpressionType != aaExpressionType.ConstString ||
                  m_animationDataType != aaAnimationDataType.Discrete)
                  localizations.Remove(aaUserInputAnimationLocalizedTypes.TrueMessage);
               if (m_falsePrompt.ExpectedExpressionType != aaExpressionType.ConstString ||
                  m_animationDataType != aaAnimationDataType.Discrete)
                  localizations.Remove(aaUserInputAnimationLocalizedTypes.FalsePrompt);
               if (m_truePrompt.ExpectedExpressionType != aaExpressionType.ConstString ||
                  m_animationDataType != aaAnimationDataType.Discrete)
                  localizations.Remove(aaUserInputAnimationLocalizedTypes.TruePrompt);
               if (m_message.ExpectedExpressionType != aaExpressionType.ConstString)
                  localizations.Remove(aaUserInputAnimationLocalizedTypes.Message);
            }
         }
      }

      /// <summary>
      /// Reports only expressions whose actual type is Tag or Expression; constants have nothing to
      /// reference. The main value's required type follows the data type: Time and ElapsedTime both
      /// map to TIME, and NotConfigured maps to UNKNOWN.
      /// </summary>
      internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
      {
         if (m_expression != null)
         {
            if (m_expression.ExpressionType == aaExpressionType.Tag ||
                m_expression.ExpressionType == aaExpressionType.Expression)
            {
               switch (AnimationDataType)
               {
                  case aaAnimationDataType.Analog:
                     m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.ANALOG, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
                     break;
                  case aaAnimationDataType.Discrete:
                     m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.DISCRETE, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
                     break;
                  case aaAnimationDataType.String:
                     m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.STRING, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
                     break;
                  case aaAnimationDataType.Time:
                     m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.TIME, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
                     break;
                  case aaAnimationDataType.ElapsedTime:
                     m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.TIME, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
                     break;
                  case aaAnimationDataType.NotConfigured:
                     m_expression.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
                     break;
                  default:
                     break;
               }
            }
         }

         // The message and prompts are reported with UNKNOWN, and the limits with ANALOG, whatever
         // the data type.
         if (m_message != null)
         {
            if (m_message.ExpressionType == aaExpressionType.Tag ||
                m_message.ExpressionType == aaExpressionType.Expression)
            {
               m_message.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
            }
         }

         if (m_truePrompt != null)
         {
            if (m_truePrompt.ExpressionType == aaExpressionType.Tag ||
                m_truePrompt.ExpressionType == aaExpressionType.Expression)
            {
               m_truePrompt.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
            }
         }

         if (m_falsePrompt != null)
         {
            if (m_falsePrompt.ExpressionType == aaExpressionType.Tag ||
                m_falsePrompt.ExpressionType == aaExpressionType.Expression)
            {
               m_falsePrompt.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
            }
         }

         if (m_minValue != null)
         {
            if (m_minValue.ExpressionType == aaExpressionType.Tag ||
                m_minValue.ExpressionType == aaExpressionType.Expression)
            {
               m_minValue.GetConfiguredReferences(ref ReferenceList, RequiredType.ANALOG, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
            }
         }

         if (m_maxValue != null)
         {
            if (m_maxValue.ExpressionType == aaExpressionType.Tag ||
                m_maxValue.ExpressionType == aaExpressionType.Expression)
            {
               m_maxValue.GetConfiguredReferences(ref ReferenceList, RequiredType.ANALOG, OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
            }
         }

         // Discrete state customization.
         if (this.AnimationDataType == aaAnimationDataType.Discrete)
         {
            if (m_trueMessage != null)
            {
               // The per-state messages are reported only for Discrete, matching where they are
               // used.
               if (m_trueMessage.ExpressionType == aaExpressionType.Tag || 
                     m_trueMessage.ExpressionType == aaExpressionType.Expression)
               {
                  m_trueMessage.GetConfiguredReferences(ref ReferenceList, RequiredType.STRING, 
                     OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
               }
            }

            if (m_falseMessage != null)
            {
               if (m_falseMessage.ExpressionType == aaExpressionType.Tag || 
                     m_falseMessage.ExpressionType == aaExpressionType.Expression)
               {
                  m_falseMessage.GetConfiguredReferences(ref ReferenceList, RequiredType.ANALOG, 
                     OwningElement, DisplayName, string.Empty, string.Empty, string.Empty);
               }
            }
         }
      }

      /// <summary>
      /// The order matters. The owned expressions are disposed and rebuilt with defaults before the
      /// base reset. The main expression's Tag expectation is set again afterwards, so it holds
      /// whatever the base reset left.
      /// </summary>
      public override void ClearConfigurationAndResetDefaultValues()
      {
         InternalDispose();
         SetDefaultValues();
         base.ClearConfigurationAndResetDefaultValues();
         if (m_expression != null)
         {
            m_expression.ExpectedExpressionType = aaExpressionType.Tag;
         }
      }

      /// <summary>
      /// Mirrors the constructor and also resets every flag. Unlike the constructor, it reads
      /// m_graphicElement.SharedAmbientData without null checks, so both must be set when this
      /// runs.
      /// </summary>
      private void SetDefaultValues()
      {
         m_message = new aaExpression();
         m_truePrompt = new aaExpression();
         m_falsePrompt = new aaExpression();
         m_minValue = new aaExpression();
         m_maxValue = new aaExpression();

         m_message.ExpectedExpressionType = aaExpressionType.ConstString;
         m_message.AllowEmpty = true;
         m_truePrompt.ExpectedExpressionType = aaExpressionType.ConstString;
         m_falsePrompt.ExpectedExpressionType = aaExpressionType.ConstString;
         m_minValue.ExpectedExpressionType = aaExpressionType.Expression;
         m_maxValue.ExpectedExpressionType = aaExpressionType.Expression;

         m_truePrompt.ExpressionString = m_graphicElement.SharedAmbientData.ValueDisplayTrueDefaultMsg;
         m_falsePrompt.ExpressionString = m_graphicElement.SharedAmbientData.ValueDisplayFalseDefaultMsg;

         m_useReplacementCharacter = false;
         m_replacementCharacter = '*';
         m_echoCharacterType = eEchoCharacterType.Yes;
         m_encrypt = false;
         m_useKeypad = true;
         m_restrictInputValues = true;
         m_inputOnly = false;
         m_dateTimeDisplayType = eDateTimeDisplayType.DateAndTime;
         m_showDays = true;
         m_showSeconds = true;
         m_showMilliseconds = true;
         m_currentTimeAsDefault = true;
      }

      public override void Save(XmlDocument doc, XmlNode rootnode, aaXMLFormat eFormat)
      {
         if (doc == null || rootnode == null)
         {
            return;
         }
         // Should set expected expression type to Tag in case of Save after Importing Graphic where Type is Const.
         m_expression.ExpectedExpressionType = aaExpressionType.Tag;

         // Every setting below hangs under this animation node, except the message and the
         // shortcut, which are appended to rootnode at the end.
         XmlNode xnAnimation = SaveAnimationType(doc, rootnode, eFormat);
         XmlAttribute xa = null;
         XmlNode xn = null;

         // Save the user input information

         XmlNode xnInteraction = xnAnimation.AppendChild(doc.CreateElement(m_xmlElement_Interaction));
         // InputOnly is always written because Load reads it first and uses it to decide whether
         // to look for the ValueDisplay configuration.
         xa = doc.CreateAttribute(m_xmlAttr_InputOnly);
         xa.Value = XmlConvert.ToString(InputOnly);
         xnInteraction.Attributes.SetNamedItem(xa);

         // The value-display configuration is saved only when the value is also shown and the type
         // is Discrete, Analog or Time, the same condition Load uses.
         if (InputOnly == false)
         {
            if (AnimationDataType == aaAnimationDataType.Discrete ||
                AnimationDataType == aaAnimationDataType.Analog ||
                AnimationDataType == aaAnimationDataType.Time)
            {
               xn = xnInteraction.AppendChild(doc.CreateElement(m_xmlElement_ValueDisplay));
               SaveConfiguration(doc, xn, eFormat);
            }
         }

         if (AnimationDataType == aaAnimationDataType.Discrete)
         {
            // Save true & false prompt
            xn = xnAnimation.AppendChild(doc.CreateElement(m_xmlElement_Prompt));
            // The prompts are stored in TrueMessage and FalseMessage elements under Prompt. These
            // element names differ from the value-display messages, which live inside
            // ValueDisplay.
            XmlNode xnTruePrompt = xn.AppendChild(doc.CreateElement(m_xmlElement_TrueMessage));
            TruePrompt.Save(doc, xnTruePrompt, eFormat);
            XmlNode xnFalsePrompt = xn.AppendChild(doc.CreateElement(m_xmlElement_FalseMessage));
            FalsePrompt.Save(doc, xnFalsePrompt, eFormat);
         }
         else if (AnimationDataType == aaAnimationDataType.Analog)
         {
            // For Analog, UseKeypad is stored as an attribute of the Interaction element.
            xa = doc.CreateAttribute(m_xmlAttr_UseKeypad);
            xa.Value = XmlConvert.ToString(UseKeypad);
            xnInteraction.Attributes.SetNamedItem(xa);

            if (RestrictInputValues)
            {
               // Save the validation text box.
               xn = xnAnimation.AppendChild(doc.CreateElement(m_xmlElement_ValueLimits));
               // The ValueLimits element is written only when input is restricted. Load sets
               // RestrictInputValues from whether it exists, so unrestricted configurations carry
               // no limits.
               XmlNode xnValidationMin = xn.AppendChild(doc.CreateElement(m_xmlElement_Minimum));
               MinValue.Save(doc, xnValidationMin, eFormat);
               XmlNode xnValidationMax = xn.AppendChild(doc.CreateElement(m_xmlElement_Maximum));
               MaxValue.Save(doc, xnValidationMax, eFormat);
            }
         }
         else if (AnimationDataType == aaAnimationDataType.String)
         {
            // For String, UseKeypad also goes on the Interaction element.
            xa = doc.CreateAttribute(m_xmlAttr_UseKeypad);
            xa.Value = XmlConvert.ToString(UseKeypad);
            xnInteraction.Attributes.SetNamedItem(xa);

            // Echo settings are saved only for input-only strings. EchoChars is true for both Yes
            // and Password; the Password child element is what tells them apart and carries the
            // character and the encrypt flag.
            if (InputOnly)
            {
               xa = doc.CreateAttribute(m_xmlAttr_EchoChars);
               xa.Value = XmlConvert.ToString(!(EchoCharacterType == eEchoCharacterType.No));
               xnInteraction.Attributes.SetNamedItem(xa);

               if (EchoCharacterType == eEchoCharacterType.Password)
               {
                  xn = xnInteraction.AppendChild(doc.CreateElement(m_xmlElement_Password));
                  xa = doc.CreateAttribute(m_xmlAttr_ReplacementChar);
                  xa.Value = XmlConvert.ToString(ReplacementCharacter);
                  xn.Attributes.SetNamedItem(xa);
                  xa = doc.CreateAttribute(m_xmlAttr_Encrypt);
                  xa.Value = XmlConvert.ToString(Encrypt);
                  xn.Attributes.SetNamedItem(xa);
               }
            }
         }
         else if (AnimationDataType == aaAnimationDataType.Time)
         {
            // For Time, CurrentAsDefault sits on the animation node, and the UI choice is stored
            // as "Dialog" or "Calendar" from UseKeypad.
            xa = doc.CreateAttribute(m_xmlAttr_CurrentAsDefault);
            xa.Value = XmlConvert.ToString(CurrentTimeAsDefault);
            xnAnimation.Attributes.SetNamedItem(xa);

            xn = xnAnimation.AppendChild(doc.CreateElement(m_xmlElement_Input));
            xa = doc.CreateAttribute(m_xmlAttr_InputUI);
            xa.Value = UseKeypad ? m_xmlValue_Dialog : m_xmlValue_Calendar;
            xn.Attributes.SetNamedItem(xa);
            if (UseKeypad)
            {
               XmlNode xnDialog = xn.AppendChild(doc.CreateElement(m_xmlElement_Dialog));
               xa = doc.CreateAttribute(m_xmlAttr_Display);
               xa.Value = DateTimeDisplayType.ToString();
               xnDialog.Attributes.SetNamedItem(xa);
               // ShowSeconds is left out for DateOnly, since no time part is shown. Load also
               // skips it in that case.
               if (DateTimeDisplayType != eDateTimeDisplayType.DateOnly)
               {
                  xa = doc.CreateAttribute(m_xmlAttr_ShowSeconds);
                  xa.Value = XmlConvert.ToString(ShowSeconds);
                  xnDialog.Attributes.SetNamedItem(xa);
               }

            }
         }
         else if (AnimationDataType == aaAnimationDataType.ElapsedTime)
         {
            // For ElapsedTime, UseKeypad is stored under the attribute name UseDialog. The Dialog
            // child holding ShowDays and ShowMilliseconds is written only when the dialog is used.
            xa = doc.CreateAttribute(m_xmlAttr_UseDialog);
            xa.Value = XmlConvert.ToString(UseKeypad);
            xnAnimation.Attributes.SetNamedItem(xa);
            if (UseKeypad)
            {
               XmlNode xnDialog = xnAnimation.AppendChild(doc.CreateElement(m_xmlElement_Dialog));
               xa = doc.CreateAttribute(m_xmlAttr_ShowDays);
               xa.Value = XmlConvert.ToString(ShowDays);
               xnDialog.Attributes.SetNamedItem(xa);

               xa = doc.CreateAttribute(m_xmlAttr_ShowMilliseconds);
               xa.Value = XmlConvert.ToString(ShowMilliseconds);
               xnDialog.Attributes.SetNamedItem(xa);
            }
         }

         // Save message
         XmlNode xnMessage = rootnode.AppendChild(doc.CreateElement(m_xmlElement_MessageToUser));
         // The message is saved under rootnode rather than the animation node, and the shortcut
         // follows it.
         Message.Save(doc, xnMessage, eFormat);

         SaveShortcut(doc, rootnode);
      }

      /// <summary>
      /// Only version 1 and above is read; version 0 XML leaves the current configuration
      /// unchanged.
      /// </summary>
      public override void Load(XmlNode node, uint graphicVersion)
      {
         if (graphicVersion >= 1u)
         {
            LoadLatestVersion(node, graphicVersion);
         }
      }

      /// <summary>
      /// Mirrors the XML Save layout. Each setting is assigned only when its node or attribute
      /// exists, so anything missing keeps its current value. Assignment goes through the
      /// properties, which mark the container modified.
      /// </summary>
      private void LoadLatestVersion(XmlNode rootnode, uint graphicVersion)
      {
         if (rootnode == null)
         {
            return;
         }

         XmlNode xn;

         // Load the message
         xn = rootnode.SelectSingleNode(m_xmlElement_MessageToUser);
         // The message is read from rootnode before the animation type, matching where Save places
         // it.
         if (xn != null)
         {
            Message.Load(xn, graphicVersion);
         }

         // The data-type branches below test AnimationDataType after this call, and they read from
         // the node it returns.
         XmlNode xnAnimation = LoadAnimationType(rootnode, graphicVersion);

         XmlNode xnInteraction = xnAnimation.SelectSingleNode(m_xmlElement_Interaction);
         if (xnInteraction != null)
         {
            XmlNode xa = xnInteraction.Attributes.GetNamedItem(m_xmlAttr_InputOnly);
            if (xa != null)
            {
               InputOnly = XmlConvert.ToBoolean(xa.Value);
            }
         }

         if (InputOnly == false)
         {
            if (AnimationDataType == aaAnimationDataType.Discrete ||
                AnimationDataType == aaAnimationDataType.Analog ||
                AnimationDataType == aaAnimationDataType.Time)
            {
               // Loaded only under the same conditions Save uses to write the ValueDisplay
               // element.
               xn = xnInteraction.SelectSingleNode(m_xmlElement_ValueDisplay);
               if (xn != null)
               {
                  LoadConfiguration(xn, graphicVersion);
               }
            }
         }

         if (AnimationDataType == aaAnimationDataType.Discrete)
         {

            xn = xnAnimation.SelectSingleNode(m_xmlElement_Prompt);
            if (xn != null)
            {
               XmlNode xnTruePrompt = xn.SelectSingleNode(m_xmlElement_TrueMessage);
               if (xnTruePrompt != null)
               {
                  TruePrompt.Load(xnTruePrompt, graphicVersion);
               }
               XmlNode xnFalsePrompt = xn.SelectSingleNode(m_xmlElement_FalseMessage);
               if (xnFalsePrompt != null)
               {
                  FalsePrompt.Load(xnFalsePrompt, graphicVersion);
               }
            }
         }
         else if (AnimationDataType == aaAnimationDataType.Analog)
         {
            // The Analog keypad flag is read from the Interaction element, where Save wrote it.
            XmlNode xa = xnInteraction.Attributes.GetNamedItem(m_xmlAttr_UseKeypad);
            if (xa != null)
            {
               UseKeypad = XmlConvert.ToBoolean(xa.Value);
            }

            // The presence of ValueLimits sets restriction on; its absence sets it off. Each limit
            // is loaded only if its own child element exists.
            xn = xnAnimation.SelectSingleNode(m_xmlElement_ValueLimits);
            if (xn != null)
            {
               RestrictInputValues = true;
               XmlNode xnValidationMin = xn.SelectSingleNode(m_xmlElement_Minimum);
               if (xnValidationMin != null)
               {
                  MinValue.Load(xnValidationMin, graphicVersion);
               }
               XmlNode xnValidationMax = xn.SelectSingleNode(m_xmlElement_Maximum);
               if (xnValidationMax != null)
               {
                  MaxValue.Load(xnValidationMax, graphicVersion);
               }
            }
            else
            {
               RestrictInputValues = false;
            }
         }
         else if (AnimationDataType == aaAnimationDataType.String)
         {
            XmlNode xa = xnInteraction.Attributes.GetNamedItem(m_xmlAttr_UseKeypad);
            if (xa != null)
            {
               UseKeypad = XmlConvert.ToBoolean(xa.Value);
            }

            if (InputOnly)
            {
               // EchoChars gives only Yes or No. A Password element then upgrades Yes to Password.
               // The replacement character is the first character of its attribute, so "#*" loads
               // as '#', and an empty attribute keeps the current character.
               xa = xnInteraction.Attributes.GetNamedItem(m_xmlAttr_EchoChars);
               if (xa != null)
               {
                  EchoCharacterType = XmlConvert.ToBoolean(xa.Value) == true ? eEchoCharacterType.Yes : eEchoCharacterType.No;
               }
               // Overwrite the setting if Password character type
               if (EchoCharacterType == eEchoCharacterType.Yes)
               {
                  // Check the settings
                  xn = xnInteraction.SelectSingleNode(m_xmlElement_Password);
                  if (xn != null)
                  {
                     EchoCharacterType = eEchoCharacterType.Password;
                     xa = xn.Attributes.GetNamedItem(m_xmlAttr_ReplacementChar);
                     if (xa != null && xa.Value != null && xa.Value.Length > 0)
                     {
                        ReplacementCharacter = xa.Value[0];
                     }
                     xa = xn.Attributes.GetNamedItem(m_xmlAttr_Encrypt);
                     if (xa != null)
                     {
                        Encrypt = XmlConvert.ToBoolean(xa.Value);
                     }
                  }
               }
            }
         }
         else if (AnimationDataType == aaAnimationDataType.Time)
         {
            XmlNode xa = xnAnimation.Attributes.GetNamedItem(m_xmlAttr_CurrentAsDefault);
            if (xa != null)
            {
               CurrentTimeAsDefault = XmlConvert.ToBoolean(xa.Value);
            }

            xn = xnAnimation.SelectSingleNode(m_xmlElement_Input);
            if (xn != null)
            {
               xa = xn.Attributes.GetNamedItem(m_xmlAttr_InputUI);
               // Only the exact value "Dialog" selects the dialog. Any other UI value, or a
               // missing attribute, means the calendar. A missing Input element leaves UseKeypad
               // unchanged.
               if (xa != null && xa.Value == m_xmlValue_Dialog)
               {
                  UseKeypad = true;
                  XmlNode xnDialog = xn.SelectSingleNode(m_xmlElement_Dialog);
                  if (xnDialog != null)
                  {
                     xa = xnDialog.Attributes.GetNamedItem(m_xmlAttr_Display);
                     if (xa != null)
                     {
                        // Enum.Parse expects one of the eDateTimeDisplayType names as Save wrote
                        // them. An unknown name throws.
                        DateTimeDisplayType = (eDateTimeDisplayType)System.Enum.Parse(typeof(eDateTimeDisplayType), xa.Value);
                     }
                     if (DateTimeDisplayType != eDateTimeDisplayType.DateOnly)
                     {
                        xa = xnDialog.Attributes.GetNamedItem(m_xmlAttr_ShowSeconds);
                        if (xa != null)
                        {
                           ShowSeconds = XmlConvert.ToBoolean(xa.Value);
                        }
                     }
                  }
               }
               else
               {
                  UseKeypad = false;
               }
            }
         }
         else if (AnimationDataType == aaAnimationDataType.ElapsedTime)
         {
            // UseDialog maps back onto UseKeypad, and the dialog options are read only when it is
            // true.
            XmlNode xa = xnAnimation.Attributes.GetNamedItem(m_xmlAttr_UseDialog);
            if (xa != null)
            {
               UseKeypad = XmlConvert.ToBoolean(xa.Value);
            }

            if (UseKeypad)
            {
               XmlNode xnDialog = xnAnimation.SelectSingleNode(m_xmlElement_Dialog);
               if (xnDialog != null)
               {
                  xa = xnDialog.Attributes.GetNamedItem(m_xmlAttr_ShowDays);
                  if (xa != null)
                  {
                     ShowDays = XmlConvert.ToBoolean(xa.Value);
                  }

                  xa = xnDialog.Attributes.GetNamedItem(m_xmlAttr_ShowMilliseconds);
                  if (xa != null)
                  {
                     ShowMilliseconds = XmlConvert.ToBoolean(xa.Value);
                  }
               }
            }
         }

         // Load the shortcut
         LoadShortcut(rootnode, graphicVersion);
      }

      /// <summary>
      /// Runs after the base startup and only for an active animation. The message always expects
      /// String; the prompts start only for Discrete, and the limits only for Analog, with a Double
      /// expectation even when input is unrestricted. Each started expression is subscribed only
      /// when it is a tag or an expression and a subscription manager was supplied. The shortcut
      /// key is registered last.
      /// </summary>
      internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager,
                                    aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer, aaGraphicElement p_aaOwningElement, string p_owningObject)
      {
         base.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
         if (IsActive)
         {
            if (m_message != null)
            {
               m_message.m_expectedDataType = aaDataType.String;
               m_message.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
               if (p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_message.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.SubscribeExpression(m_message, p_aaOwningElement, this, this, p_owningObject);
                  }
               }
            }

            // The prompts are started only for Discrete. Shutdown and OnHide use the same
            // condition so that every subscription is undone.
            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               if (m_truePrompt != null)
               {
                  m_truePrompt.m_expectedDataType = aaDataType.String;
                  m_truePrompt.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
                  if (p_aaSubscriptionManager != null)
                  {
                     aaExpressionType eType = m_truePrompt.ExpressionType;
                     if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                     {
                        p_aaSubscriptionManager.SubscribeExpression(m_truePrompt, p_aaOwningElement, this, this, p_owningObject);
                     }
                  }
               }
               if (m_falsePrompt != null)
               {
                  m_falsePrompt.m_expectedDataType = aaDataType.String;
                  m_falsePrompt.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
                  if (p_aaSubscriptionManager != null)
                  {
                     aaExpressionType eType = m_falsePrompt.ExpressionType;
                     if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                     {
                        p_aaSubscriptionManager.SubscribeExpression(m_falsePrompt, p_aaOwningElement, this, this, p_owningObject);
                     }
                  }
               }
            }
            // The limits are started for any Analog animation, regardless of
            // m_restrictInputValues.
            if (m_animationDataType == aaAnimationDataType.Analog)
            {
               if (m_minValue != null)
               {
                  m_minValue.m_expectedDataType = aaDataType.Double;
                  m_minValue.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
                  if (p_aaSubscriptionManager != null)
                  {
                     aaExpressionType eType = m_minValue.ExpressionType;
                     if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                     {
                        p_aaSubscriptionManager.SubscribeExpression(m_minValue, p_aaOwningElement, this, this, p_owningObject);
                     }
                  }
               }
               if (m_maxValue != null)
               {
                  m_maxValue.m_expectedDataType = aaDataType.Double;
                  m_maxValue.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
                  if (p_aaSubscriptionManager != null)
                  {
                     aaExpressionType eType = m_maxValue.ExpressionType;
                     if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                     {
                        p_aaSubscriptionManager.SubscribeExpression(m_maxValue, p_aaOwningElement, this, this, p_owningObject);
                     }
                  }
               }
            }
            // register the shortcut key
            if (m_shortcutKey != 0)
            {
               // A non-zero shortcut is added to the owning element so it can route that key here.
               // Shutdown removes it under the same conditions.
               if (null != m_graphicElement)
               {
                  m_graphicElement.AddShortcut(m_shortcutKey);
               }
            }
         }

      }

      /// <summary>
      /// Undoes Startup in roughly reverse order: the shortcut is removed first, then the limits,
      /// the prompts and the message are unsubscribed. Each uses the same data-type and
      /// expression-type tests that Startup used to subscribe it.
      /// </summary>
      internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicElement p_aaOwningElement)
      {
         base.Shutdown(p_aaSubscriptionManager, p_aaOwningElement);
         if (IsActive)
         {
            if (m_shortcutKey != 0)
            {
               if (null != m_graphicElement)
               {
                  m_graphicElement.RemoveShortcut(m_shortcutKey);
               }
            }

            if (m_animationDataType == aaAnimationDataType.Analog)
            {
               if (m_maxValue != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_maxValue.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnsubscribeExpression(m_maxValue, p_aaOwningElement, this);
                  }
               }
               if (m_minValue != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_minValue.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnsubscribeExpression(m_minValue, p_aaOwningElement, this);
                  }
               }
            }
            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               if (m_falsePrompt != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_falsePrompt.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnsubscribeExpression(m_falsePrompt, p_aaOwningElement, this);
                  }
               }

               if (m_truePrompt != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_truePrompt.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnsubscribeExpression(m_truePrompt, p_aaOwningElement, this);
                  }
               }
            }

            if (m_message != null && p_aaSubscriptionManager != null)
            {
               aaExpressionType eType = m_message.ExpressionType;
               if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
               {
                  p_aaSubscriptionManager.UnsubscribeExpression(m_message, p_aaOwningElement, this);
               }
            }
         }
      }

      /// <summary>
      /// Registers with the subscription manager the same set of expressions Startup subscribed,
      /// chosen by the same data-type and Tag/Expression rules.
      /// </summary>
      internal override void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
      {
         base.OnShow(p_aaSubscriptionManager);
         if (IsActive)
         {
            if (m_message != null && p_aaSubscriptionManager != null)
            {
               aaExpressionType eType = m_message.ExpressionType;
               if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
               {
                  p_aaSubscriptionManager.RegisterExpression(m_message);
               }
            }

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               if (m_truePrompt != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_truePrompt.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.RegisterExpression(m_truePrompt);
                  }
               }
               if (m_falsePrompt != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_falsePrompt.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.RegisterExpression(m_falsePrompt);
                  }
               }
            }
            if (m_animationDataType == aaAnimationDataType.Analog)
            {
               if (m_minValue != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_minValue.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.RegisterExpression(m_minValue);
                  }
               }
               if (m_maxValue != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_maxValue.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.RegisterExpression(m_maxValue);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Unregisters, in reverse order, exactly what OnShow registered.
      /// </summary>
      internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
      {
         base.OnHide(p_aaSubscriptionManager);
         if (IsActive)
         {
            if (m_animationDataType == aaAnimationDataType.Analog)
            {
               if (m_maxValue != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_maxValue.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnregisterExpression(m_maxValue);
                  }
               }
               if (m_minValue != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_minValue.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnregisterExpression(m_minValue);
                  }
               }
            }
            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               if (m_falsePrompt != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_falsePrompt.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnregisterExpression(m_falsePrompt);
                  }
               }
               if (m_truePrompt != null && p_aaSubscriptionManager != null)
               {
                  aaExpressionType eType = m_truePrompt.ExpressionType;
                  if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
                  {
                     p_aaSubscriptionManager.UnregisterExpression(m_truePrompt);
                  }
               }
            }

            if (m_message != null && p_aaSubscriptionManager != null)
            {
               aaExpressionType eType = m_message.ExpressionType;
               if (aaExpressionType.Tag == eType || aaExpressionType.Expression == eType)
               {
                  p_aaSubscriptionManager.UnregisterExpression(m_message);
               }
            }
         }
      }

      /// <summary>
      /// For an input-only animation the displayed value never changes, even if the value
      /// expression is subscribed, so the base evaluation is skipped entirely.
      /// </summary>
      public override aaDataValueUpdateStatus Evaluate()
      {
         if (false == m_inputOnly)
         {
            return base.Evaluate();
         }
         else
         {
            // don't want to update the value even if subscription was there,
            // just return no change
            return aaDataValueUpdateStatus.NoChange;
         }
      }

      #region Input Animation Mouse and Keyboard Event Handlers

      /// <summary>
      /// Only the left button starts input; other buttons return false. The press point is the
      /// element's centre, from the bounding-rectangle origin plus half the base size. For example,
      /// X 100, Y 50 with a 40×20 base gives (120, 60). If the element has no container, the
      /// previous m_inputLinkData stays in place.
      /// </summary>
      internal override bool OnMouseDown(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left)
         {
            if (null != ge.m_container)
            {
               m_inputLinkData = new InputLinkData();
               m_inputLinkData.ParentHandle = ge.m_container.HostHwnd;
               m_inputLinkData.MosueDownPt = new Point((int)(ge.m_boundingRect.X + ge.m_baseRect.Width / 2), (int)(ge.m_boundingRect.Y + ge.m_baseRect.Height / 2));
               m_inputLinkData.MouseBtnPressed = true;
               m_inputLinkData.HasParentForm = (parentForm != null);
            }

            return Execute(ge, parentForm, string.Empty);
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// Never consumes the event. It only lets the non-modal elapsed-time text box start watching
      /// for deactivation once it is visible.
      /// </summary>
      internal override bool OnMouseUp(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, MouseEventArgs e)
      {
         if (e.Button == MouseButtons.Left)
         {
            if (m_userInputTextBoxDlg != null)
            {
               if (m_userInputTextBoxDlg.Visible)
               {
                  m_userInputTextBoxDlg.AttachDeactivateEvent();
               }
            }
         }

         return false;
      }

      /// <summary>
      /// Decides whether a plain key press may open input. Analog accepts row and numpad digits
      /// plus Add, Subtract, Decimal, OemMinus and OemPeriod. String accepts A–Z and row or numpad
      /// digits. Any other data type returns false, so for Time only the shortcut or Return opens
      /// input.
      /// </summary>
      internal bool ValidateKeyInput(KeyEventArgs e, aaAnimationDataType animationDataType)
      {
         bool Result = false;
         switch (animationDataType)
         {
            case aaAnimationDataType.Analog:
               {
                  if (((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9))
                     ||
                     ((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9))
                     ||
                     (e.KeyCode == Keys.Add || e.KeyCode == Keys.Subtract || e.KeyCode == Keys.Decimal || e.KeyCode == Keys.OemMinus || e.KeyCode == Keys.OemPeriod))
                  {
                     Result = true;
                  }
                  break;
               }
            case aaAnimationDataType.String:
               {
                  //NOTE: Space key is not included because the Alarm Viewer does not respond to Space key, during filter editing, there is a problem in filtering the alarms.
                  if (((e.KeyCode >= Keys.A) && (e.KeyCode <= Keys.Z))
                     ||
                     ((e.KeyCode >= Keys.D0) && (e.KeyCode <= Keys.D9))
                     ||
                     (((e.KeyCode >= Keys.NumPad0) && (e.KeyCode <= Keys.NumPad9))))
                  {
                     Result = true;
                  }
                  break;
               }
         }
         return Result;
      }

      /// <summary>
      /// Records the host window and the shortcut key for Execute's later key-up post. The pressed
      /// key is stored as KeyPressed only when it is not the shortcut; for example, pressing D5 on
      /// an analog animation stores Keys.D5, which PrepareUserInput copies onto the link.
      /// </summary>
      internal override bool OnKeyDown(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, KeyEventArgs e)
      {
         if (null != ge.m_container)
         {
            m_inputLinkData = new InputLinkData();
            m_inputLinkData.ParentHandle = ge.m_container.HostHwnd;
            m_inputLinkData.KeyData = m_shortcutKey;
            m_inputLinkData.MouseBtnPressed = false;
            m_inputLinkData.HasParentForm = (parentForm != null);

            if (e.KeyData != m_shortcutKey)
            {
               m_inputLinkData.KeyPressed = (Keys)e.KeyValue;
            }
            else
            {
               m_shortcutKeyMatched = true;
            }
         }

         // The short-circuit means Execute runs only for the shortcut, Return, or a key that
         // ValidateKeyInput accepts for the current data type. Anything else returns false without
         // any input UI.
         return (m_shortcutKeyMatched || e.KeyCode == Keys.Return || ValidateKeyInput(e, m_animationDataType)) && Execute(ge, parentForm, string.Empty);
      }

      /// <summary>
      /// Never consumes the event. Like OnMouseUp, it only hooks deactivation on a visible
      /// elapsed-time text box.
      /// </summary>
      internal override bool OnKeyUp(aaGraphicContainer p_container, aaGraphicElement ge, Form parentForm, KeyEventArgs e)
      {
         if (m_userInputTextBoxDlg != null)
         {
            if (m_userInputTextBoxDlg.Visible)
            {
               m_userInputTextBoxDlg.AttachDeactivateEvent();
            }
         }

         return false;
      }

      /// <summary>
      /// Returns true when input was handed off or a dialog was shown or bypassed. It returns false
      /// when PrepareUserInput gives null or anything throws, since the catch below swallows every
      /// exception. sBypassValue set to string.Empty means show the real dialog.
      /// </summary>
      protected bool Execute(aaGraphicElement ge, Form parentForm, string sBypassValue)
      {
         bool bRC = false;
         try
         {
            aaGraphicContainer container;
            Form frmUserInput = null;

            // Instantiate the user input link
            aaUserInputLink pUserInputLink = PrepareUserInput();
            // Cleared once the link has been built, whether or not it is null, so the next key
            // must match the shortcut again.
            m_shortcutKeyMatched = false;
            if (pUserInputLink != null)
            {
               // Time and ElapsedTime are never handed to the container; for the other types, the
               // check below decides whether the container runs the link itself.
               container = m_graphicElement.RootContainer;

               // Determine whether object is hosted by InTouchViewApp,
               // then let the container execute the user input link.
               if (container != null && m_animationDataType != aaAnimationDataType.Time && m_animationDataType != aaAnimationDataType.ElapsedTime)
               {
                  // When the root container reports this hosting assembly, it executes the link
                  // itself and no dialog is shown here. Execute returns true straight away, after
                  // clearing the key-mouse status of a symbol dialog parent.
                  if (container.HostingAssembly == aaHostingAssembly.InTouch)
                  {
                     container.OnExecuteUserInputLink(pUserInputLink);

                     // reset the key-mouse status since the window hosting this link is about to go away.
                     aaShowSymbolAnimationDialog showSymbolAnimationDlg = parentForm as aaShowSymbolAnimationDialog;
                     if (showSymbolAnimationDlg != null)
                     {
                        if (showSymbolAnimationDlg.m_keymouseStatus != null)
                        {
                           showSymbolAnimationDlg.m_keymouseStatus.ClearStatus();
                        }
                     }
                     return true;
                  }
               }

               // The dialog class is chosen from the link's concrete type. The Discrete dialog
               // also gets the current true/false value strings and prompts when their values
               // exist.
               if (pUserInputLink is aaDiscreteUserInputLink)
               {
                  frmUserInput = new DiscreteUserInput();
                  (frmUserInput as DiscreteUserInput).Initialize(m_graphicElement.ParentContainer, (pUserInputLink as aaDiscreteUserInputLink));
                  if (m_trueMessage != null)
                  {
                     if (m_trueMessage.m_expressionValue != null)
                     {
                        (frmUserInput as DiscreteUserInput).TrueValueString = m_trueMessage.m_expressionValue.String;
                     }
                  }
                  if (m_falseMessage != null)
                  {
                     if (m_falseMessage.m_expressionValue != null)
                     {
                        (frmUserInput as DiscreteUserInput).FalseValueString = m_falseMessage.m_expressionValue.String;
                     }
                  }
                  if (m_truePrompt != null)
                  {
                     if (m_truePrompt.m_expressionValue != null)
                     {
                        (frmUserInput as DiscreteUserInput).TruePromptMessage = m_truePrompt.m_expressionValue.String;
                     }
                  }
                  if (m_falsePrompt != null)
                  {
                     if (m_falsePrompt.m_expressionValue != null)
                     {
                        (frmUserInput as DiscreteUserInput).FalsePromptMessage = m_falsePrompt.m_expressionValue.String;
                     }
                  }
               }
               else if (pUserInputLink is aaAnalogUserInputLink)
               {
                  frmUserInput = new AnalogUserInput();
                  (frmUserInput as AnalogUserInput).Initialize(m_graphicElement.ParentContainer, pUserInputLink as aaAnalogUserInputLink);
               }
               else if (pUserInputLink is aaStringUserInputLink)
               {
                  frmUserInput = new StringUserInput();
                  (frmUserInput as StringUserInput).Initialize(m_graphicElement.ParentContainer, (pUserInputLink as aaStringUserInputLink));
               }
               else if (pUserInputLink is aaTimeUserInputLink)
               {
                  frmUserInput = new TimeUserInput();

                  (frmUserInput as TimeUserInput).Initialize(m_graphicElement.ParentContainer, pUserInputLink as aaTimeUserInputLink, aaGlobalGraphicData.TimeInputStrings);
               }
               else if (pUserInputLink is aaElapsedTimeUserInputLink)
               {
                  // With a keypad, ElapsedTime uses a modal dialog like the other types. Without
                  // one, it places the reusable text box at the screen position of the element's
                  // top-left corner, shows it without blocking, and returns at once, with no
                  // release message and no state reset.
                  if (m_useKeypad)
                  {
                     frmUserInput = new ElapsedTimeUserInput();
                     (frmUserInput as ElapsedTimeUserInput).Initialize(m_graphicElement.ParentContainer, pUserInputLink as aaElapsedTimeUserInputLink, aaGlobalGraphicData.TimeInputStrings);
                  }
                  else
                  {
                     // Not to hold the window to wait for response
                     if (m_userInputTextBoxDlg == null)
                     {
                        m_userInputTextBoxDlg = new UserInputTextBox();
                     }
                     m_userInputTextBoxDlg.Initialize(m_graphicElement, pUserInputLink as aaElapsedTimeUserInputLink);

                     Point userInputTextBoxLocation = new Point(0, 0);
                     // ConvertToScreen returns the unconverted point if mapping fails, so the box
                     // may then appear at the element's client coordinates.
                     userInputTextBoxLocation = ConvertToScreen(new Point((int)ge.m_boundingRect.X, (int)ge.m_boundingRect.Y), ge.ParentContainer);

                     m_userInputTextBoxDlg.Location = userInputTextBoxLocation;
                     m_userInputTextBoxDlg.Show();

                     return true;
                  }
               }
               // A dialog exists here for every link type except ElapsedTime without a keypad.
               // Time and ElapsedTime dialogs have no bypass handling, so a non-empty bypass value
               // leaves them unchanged.
               if (frmUserInput != null)
               {
                  if (sBypassValue.Length == 0)
                  {
                     // Get the Mouse Button info for sending Mouse-UP Event
                     MouseButtons btnState = System.Windows.Forms.Control.MouseButtons;

                     // The button state was read before this blocking call, so it reflects the
                     // moment of the click rather than the state after the dialog closes.
                     frmUserInput.ShowDialog(parentForm);

                     // send the release event to the parent window
                     if (m_inputLinkData.HasParentForm == false && (IntPtr.Zero != m_inputLinkData.ParentHandle))
                     {
                        // A release is posted only when there is no parent form and a host handle
                        // is known. For a mouse-started input with a button still held, this posts
                        // a left button-up; with no button held, it posts a Return key-up. A
                        // key-started input gets a key-up for the shortcut key recorded as
                        // KeyData.
                        if (m_inputLinkData.MouseBtnPressed)
                        {
                           // The lParam packs Y into the high 16 bits and X into the low bits. For
                           // the centre (120, 60) that is (60 << 16) + 120 = 3932280.
                           if (btnState != 0)
                           {
                              // Send Left Mouse Up 
                              PostMessage(m_inputLinkData.ParentHandle, WM_LBUTTONUP, 0,
                                           new IntPtr((m_inputLinkData.MosueDownPt.Y) << 16)
                                            + m_inputLinkData.MosueDownPt.X);
                           }
                           else
                           {
                              // Send RETURN key UP since IO should block this notification from enter
                              PostMessage(m_inputLinkData.ParentHandle, WM_KEYUP, (int)Keys.Return, IntPtr.Zero);
                           }
                        }
                        else
                        {
                           PostMessage(m_inputLinkData.ParentHandle, WM_KEYUP, (int)m_inputLinkData.KeyData, IntPtr.Zero);
                        }

                     }
                     else
                     {
                        // When there is a parent form, only keyboard-started input clears the
                        // symbol dialog's key-mouse status.
                        if (m_inputLinkData.MouseBtnPressed == false)
                        {
                           // reset the key-mouse status since the window hosting this link is about to go away
                           aaShowSymbolAnimationDialog showSymbolAnimationDlg = parentForm as aaShowSymbolAnimationDialog;
                           if (showSymbolAnimationDlg != null)
                           {
                              if (showSymbolAnimationDlg.m_keymouseStatus != null)
                              {
                                 showSymbolAnimationDlg.m_keymouseStatus.ClearStatus();
                              }
                           }
                        }
                     }

                     // Puts the element back in the Up state and repaints it once the modal dialog
                     // has closed.
                     ge.m_state = aaState.Up;
                     ge.Invalidate();
                  }
                  else
                  {
                     // The value goes straight into the dialog without showing it. No release
                     // message is posted and the element state is left alone.
                     BypassDialog(frmUserInput, sBypassValue);
                  }
                  // The dialog is disposed on both the shown and the bypassed path before success
                  // is reported.
                  frmUserInput.Dispose();
                  bRC = true;
               }
            }
         }
         catch
         {
            // Any failure while preparing or showing input is reported only as false.
            bRC = false;
         }
         return bRC;
      }

      /// <summary>
      /// Maps a point in the container's host window client coordinates to screen coordinates. It
      /// marshals a POINT into unmanaged memory, lets MapWindowPoints rewrite it with the desktop
      /// as target, and reads it back. On a SystemException it logs a warning and returns the input
      /// point unchanged.
      /// </summary>
      protected Point ConvertToScreen(Point pt, aaGraphicContainer container)
      {
         Point location = new Point(pt.X, pt.Y);
         try
         {
            POINT ptParent; //  this.PointToScreen(pt); We cannt not use Parent control's method   again due to expanding of the Parent container
            ptParent = new POINT();
            ptParent.X = pt.X;
            ptParent.Y = pt.Y;

            // The buffer is sized to the marshalled POINT and freed right after the result is
            // copied back.
            IntPtr __pPtr = Marshal.AllocHGlobal(Marshal.SizeOf(ptParent));
            Marshal.StructureToPtr(ptParent, __pPtr, false);

            // Converts exactly one point, from the host window to the screen.
            MapWindowPoints(container.HostHwnd, /*desktop window*/ IntPtr.Zero, __pPtr, 1); //newer interop method

            ptParent = (POINT)Marshal.PtrToStructure(__pPtr, typeof(POINT));
            Marshal.FreeHGlobal(__pPtr);

            location.X = ptParent.X;
            location.Y = ptParent.Y;
         }
         catch (SystemException e)
         {
            ElleLix.Diagnostics.Logger.LogWarning(string.Format(" Elapsed Time UserInput Animation -{0}", e.Message));
         }
         return location;
      }

      /// <summary>
      /// This function bypasses the User Input dialog for testing purpose, and sets the
      /// return value to the value entered in the bypass textbox/checkbox, based on the animation data type.
      /// </summary>
      /// <param name="frmUserInput">Instance of the User Input dialog</param>
      /// <param name="sBypassValue">Value to be set when user input dialog is bypassed</param>
      private void BypassDialog(Form frmUserInput, string sBypassValue)
      {
         // Tries the dialog types in turn, and the first match receives the value.
         if (frmUserInput is AnalogUserInput)
         {
            (frmUserInput as AnalogUserInput).BypassDialog(sBypassValue);
            return;
         }
         if (frmUserInput is DiscreteUserInput)
         {
            (frmUserInput as DiscreteUserInput).BypassDialog(sBypassValue);
            return;
         }
         if (frmUserInput is StringUserInput)
         {
            (frmUserInput as StringUserInput).BypassDialog(sBypassValue);
         }
      }

      /// <summary>
      /// Builds the link the dialogs or the container will use. It returns null unless the
      /// animation is active, the value expression is a Tag with a non-null data source list, the
      /// element has a parent container, and the first entry is an aaDataSource. It also returns
      /// null for NotConfigured or when an analog minimum is not below its maximum. Each link gets
      /// the current value, the data source id and, when available, the message text.
      /// </summary>
      public aaUserInputLink PrepareUserInput()
      {
         if (IsActive && m_expression != null && m_expression.ExpressionType == aaExpressionType.Tag
             && m_graphicElement.ParentContainer != null && m_expression.m_dataSourceList != null)
         {
            aaDataSource dataSource = m_expression.m_dataSourceList[0] as aaDataSource;
            if (dataSource != null)
            {

               if (m_animationDataType == aaAnimationDataType.Analog)
               {
                  aaAnalogUserInputLink aaInput = new aaAnalogUserInputLink();
                  // The key that opened input is set before Initialize, and the String branch
                  // passes it the same way.
                  aaInput.KeyPressed = (int)m_inputLinkData.KeyPressed;
                  if (aaInput != null)
                  {
                     aaInput.Initialize(m_graphicElement.ParentContainer, m_expression.m_expressionValue, dataSource.m_dataSourceID, m_graphicElement);
                     if (m_message != null)
                     {
                        if (m_message.m_expressionValue != null)
                        {
                           aaInput.UserMessage = m_message.m_expressionValue.String;
                        }
                     }
                     // Limits are read only when input is restricted. A value that cannot convert
                     // to Double becomes NaN and is logged, and the nested try keeps a logging
                     // failure from escaping.
                     if (m_restrictInputValues)
                     {
                        if (this.m_maxValue != null)
                        {
                           if (this.m_maxValue.m_expressionValue != null)
                           {
                              try
                              {
                                 aaInput.MaxValue = m_maxValue.m_expressionValue.Double;
                              }
                              catch (Exception ex)
                              {
                                 aaInput.MaxValue = double.NaN;
                                 try
                                 {
                                    if (m_graphicElement != null)
                                    {
                                       ElleLix.Diagnostics.Logger.LogError(string.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, GetType().FullName, ex.ToString()));
                                    }
                                    else
                                    {
                                       ElleLix.Diagnostics.Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, ex.ToString()));
                                    }
                                 }
                                 catch
                                 {
                                 }
                              }
                           }
                        }
                        if (this.m_minValue != null)
                        {
                           if (this.m_minValue.m_expressionValue != null)
                           {
                              try
                              {
                                 aaInput.MinValue = m_minValue.m_expressionValue.Double;
                              }
                              catch (Exception ex)
                              {
                                 aaInput.MinValue = double.NaN;
                                 try
                                 {
                                    if (m_graphicElement != null)
                                    {
                                       ElleLix.Diagnostics.Logger.LogError(string.Format("Error: '{0}.{1}' failed for the following reason: '{2}'", m_graphicElement.Name, GetType().FullName, ex.ToString()));
                                    }
                                    else
                                    {
                                       ElleLix.Diagnostics.Logger.LogError(string.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, ex.ToString()));
                                    }
                                 }
                                 catch
                                 {
                                 }
                              }
                           }
                        }
                        // A NaN limit fails the >= comparison, so it never triggers this. For
                        // example, min 50 and max 50 shows a warning box and returns null, so
                        // Execute shows nothing and returns false.
                        if (aaInput.MinValue != double.NaN && aaInput.MaxValue != double.NaN && aaInput.MinValue >= aaInput.MaxValue)
                        {
                           string sError = aaGraphicLibraryResource.GetString("Animation.MinMaxValueEqual");
                           MessageBox.Show(sError, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                           return null;
                        }
                     }
                     if (m_expression.m_expressionValue != null)
                     {
                        aaDataType expType = m_expression.m_expressionValue.DataType;
                        // Limits are then clamped to the range of the value's data type, and NaN
                        // widens to the full range. For example, an Integer value with min -3e9
                        // gets -2147483648, and a NaN max gets 2147483647.
                        if (expType == aaDataType.Integer)
                        {
                           //These values equivalent to Integer.MINVALUE and Integer.MAXVALUE
                           if (double.IsNaN(aaInput.MinValue) || aaInput.MinValue < -2147483648)        //GR-274-25525: check if Minvalue is integer
                              aaInput.MinValue = -2147483648;
                           if (double.IsNaN(aaInput.MaxValue) || aaInput.MaxValue > 2147483647)        //GR-274-25525: check if Maxvalue in integer
                              aaInput.MaxValue = 2147483647;

                        }
                        else if (expType == aaDataType.Float)
                        {
                           //These values equivalent to Single.MINVALUE and Single.MAXVALUE
                           if (double.IsNaN(aaInput.MinValue) || aaInput.MinValue < (float.MinValue))
                              aaInput.MinValue = (float.MinValue);
                           // For Float values, anything beyond float.MaxValue, or NaN, becomes
                           // float.MaxValue; the minimum is clamped to float.MinValue the same
                           // way.
                           if (double.IsNaN(aaInput.MaxValue) || aaInput.MaxValue > (float.MaxValue))
                              aaInput.MaxValue = (float.MaxValue);
                        }
                        else
                        {
                           // Other data types get the full double range in place of NaN.
                           if (double.IsNaN(aaInput.MinValue) || aaInput.MinValue < Double.MinValue)
                              aaInput.MinValue = Double.MinValue;
                           if (double.IsNaN(aaInput.MaxValue) || aaInput.MaxValue > Double.MaxValue)
                              aaInput.MaxValue = Double.MaxValue;
                        }
                     }
                     aaInput.UseKeypad = m_useKeypad;
                  }
                  return aaInput;
               }
               else if (m_animationDataType == aaAnimationDataType.Discrete)
               {
                  // The Discrete link carries the current true and false prompt strings when their
                  // expressions have values.
                  aaDiscreteUserInputLink aaInput = new aaDiscreteUserInputLink();
                  if (aaInput != null)
                  {
                     aaInput.Initialize(m_graphicElement.ParentContainer, m_expression.m_expressionValue, dataSource.m_dataSourceID, m_graphicElement);
                     if (m_message != null)
                     {
                        if (m_message.m_expressionValue != null)
                        {
                           aaInput.UserMessage = m_message.m_expressionValue.String;
                        }
                     }


                     if (m_truePrompt != null)
                     {
                        if (m_truePrompt.m_expressionValue != null)
                        {
                           aaInput.TruePromptMessage = m_truePrompt.m_expressionValue.String;
                        }
                     }
                     if (m_falsePrompt != null)
                     {
                        if (m_falsePrompt.m_expressionValue != null)
                        {
                           aaInput.FalsePromptMessage = m_falsePrompt.m_expressionValue.String;
                        }
                     }
                     aaInput.UseKeypad = m_useKeypad;
                  }
                  return aaInput;
               }
               else if (m_animationDataType == aaAnimationDataType.String)
               {
                  // The String link carries the echo mode, the password character, the encrypt
                  // flag, the keypad choice and the key that opened input.
                  aaStringUserInputLink aaInput = new aaStringUserInputLink();
                  if (aaInput != null)
                  {
                     aaInput.Initialize(m_graphicElement.ParentContainer, m_expression.m_expressionValue, dataSource.m_dataSourceID, m_graphicElement);
                     if (m_message != null)
                     {
                        if (m_message.m_expressionValue != null)
                        {
                           aaInput.UserMessage = m_message.m_expressionValue.String;
                        }
                     }
                     aaInput.EchoCharacterType = m_echoCharacterType;
                     aaInput.PasswordChar = m_replacementCharacter;
                     aaInput.Encrypt = m_encrypt;
                     aaInput.UseKeypad = m_useKeypad;
                     aaInput.KeyPressed = (int)m_inputLinkData.KeyPressed;
                  }
                  return aaInput;
               }
               else if (m_animationDataType == aaAnimationDataType.Time)
               {
                  // The Time link carries the keypad/calendar choice and the display settings,
                  // without any limits.
                  aaTimeUserInputLink aaInput = new aaTimeUserInputLink();
                  if (aaInput != null)
                  {
                     aaInput.Initialize(m_graphicElement.ParentContainer, m_expression.m_expressionValue, dataSource.m_dataSourceID, m_graphicElement);
                     if (m_message != null)
                     {
                        if (m_message.m_expressionValue != null)
                        {
                           aaInput.UserMessage = m_message.m_expressionValue.String;
                        }
                     }
                     aaInput.UseKeypad = m_useKeypad;
                     aaInput.DateTimeDisplayType = m_dateTimeDisplayType;
                     aaInput.ShowSeconds = m_showSeconds;
                     aaInput.CurrentTimeAsDefault = m_currentTimeAsDefault;
                  }
                  return aaInput;
               }
               else if (m_animationDataType == aaAnimationDataType.ElapsedTime)
               {
                  // The ElapsedTime link carries the keypad choice and whether days and
                  // milliseconds are shown.
                  aaElapsedTimeUserInputLink aaInput = new aaElapsedTimeUserInputLink();
                  if (aaInput != null)
                  {
                     aaInput.Initialize(m_graphicElement.ParentContainer, m_expression.m_expressionValue, dataSource.m_dataSourceID, m_graphicElement);
                     if (m_message != null)
                     {
                        if (m_message.m_expressionValue != null)
                        {
                           aaInput.UserMessage = m_message.m_expressionValue.String;
                        }
                     }
                     aaInput.UseKeypad = m_useKeypad;
                     aaInput.ShowDays = m_showDays;
                     aaInput.ShowMilliSeconds = m_showMilliseconds;
                  }
                  return aaInput;
               }
            }
         }
         return null;
      }

      /// <summary>
      /// After the base setup, replaces the configured expressions with fixed compiled constants
      /// that suit the data type. String and Time get a message; Analog gets a message plus limits
      /// 0 and 100; Discrete gets a message plus "True"/"False" prompts. ElapsedTime gets no
      /// constants here, and any missing expression is created first.
      /// </summary>
      public override void SetupTestCode(string p_tagString)
      {
         base.SetupTestCode(p_tagString);


         // Set the expressions to constants since we do not expect them to be there.
         if (m_animationDataType == aaAnimationDataType.String)
         {
            if (m_message == null)
            {
               m_message = new aaExpression();
            }
            if (m_message != null)
            {
               m_message.SetCompiledConstant("User Input Animation String");
            }
         }
         else if (m_animationDataType == aaAnimationDataType.Analog)
         {
            if (m_message == null)
            {
               m_message = new aaExpression();
            }
            if (m_message != null)
            {
               m_message.SetCompiledConstant("User Input Animation Analog");
            }
            if (m_minValue == null)
            {
               m_minValue = new aaExpression();
            }
            if (m_minValue != null)
            {
               m_minValue.SetCompiledConstant("0");
            }
            if (m_maxValue == null)
            {
               m_maxValue = new aaExpression();
            }
            if (m_maxValue != null)
            {
               m_maxValue.SetCompiledConstant("100");
            }
         }
         else if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_message == null)
            {
               m_message = new aaExpression();
            }
            if (m_message != null)
            {
               m_message.SetCompiledConstant("User Input Animation Discrete");
            }
            if (m_truePrompt == null)
            {
               m_truePrompt = new aaExpression();
            }
            if (m_truePrompt != null)
            {
               m_truePrompt.SetCompiledConstant("True");
            }
            if (m_falsePrompt == null)
            {
               m_falsePrompt = new aaExpression();
            }
            if (m_falsePrompt != null)
            {
               m_falsePrompt.SetCompiledConstant("False");
            }
         }
         else if (m_animationDataType == aaAnimationDataType.Time)
         {
            if (m_message == null)
            {
               m_message = new aaExpression();
            }
            if (m_message != null)
            {
               m_message.SetCompiledConstant("User Input Animation String");
            }
         }
      }
      #endregion
   }
}
