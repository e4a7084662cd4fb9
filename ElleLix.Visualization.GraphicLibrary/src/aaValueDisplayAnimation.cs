/*
 * Shows a value on a graphic element's text by writing the result of an expression into the
 * element's text style. The animation data type chooses the form: string, number, a true/false
 * message picked by a boolean, date/time, elapsed time, or an object name. Binary or XML loading
 * fills the main expression and, for Discrete, two message expressions. Startup captures the
 * element's text style and subscribes expressions that have data sources, and Evaluate then gates
 * Apply, which formats and writes the text. OnShow/OnHide register and unregister the same
 * expressions, Shutdown unsubscribes them and drops the text style, and the animation disposes the
 * three expressions it holds.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Xml;
   using ElleLix.Visualization.GraphicLibrary.Common;
   using ElleLix.Visualization.GraphicLibraryInternal;
   using ElleLix.Visualization.GraphicLibraryPublic;
   using ElleLix.Visualization.GraphicScriptTypes;
   using ElleLix.Visualization.TextFormatter;
   using Diagnostics;
   
   /// <summary>
   /// Each instance is bound to one graphic element through the base class's m_graphicElement, and
   /// most members read that element, its container or its text style data.
   /// </summary>
   public class aaValueDisplayAnimation : aaAnimation
   {
      /// <summary>
      /// Main expression. Its m_expressionValueChanged flag decides whether Apply rewrites the
      /// text, and Apply clears that flag at the end of each full pass.
      /// </summary>
      protected aaExpression m_expression;
      /// <summary>
      /// True and false message expressions are typed as strings. They are only evaluated,
      /// subscribed, saved and localized when the data type is Discrete, but they are kept for the
      /// other data types as well.
      /// </summary>
      protected aaExpression m_trueMessage;
      protected aaExpression m_falseMessage;
      /// <summary>
      /// Text style of the element, captured in Startup only while the animation is active and set
      /// back to null in Shutdown. Evaluate reports NoChange and Apply does nothing while it is
      /// null.
      /// </summary>
      protected aaTextStyleData m_itextStyle;
      /// <summary>
      /// Which kind of name a Name animation displays. It is Unknown by default and is persisted
      /// only when the data type is Name.
      /// </summary>
      internal aaValueAnimationNameType m_valueAnimationNameType;

      /// <summary>
      /// Latches for ProcessQualityNumreicFormatting, so that the bad or initializing placeholder
      /// text is written once rather than on every pass. This class only ever sets them to true.
      /// </summary>
      private bool bBadQualityNumreicFormatted;
      private bool bInitializingNumreicFormatted;

      /// <summary>
      /// Element and attribute names used by the XML save and load methods; the save and load sides
      /// must use the same names.
      /// </summary>
      private const string m_xmlElement_TrueMessage = "TrueMessage";
      private const string m_xmlElement_FalseMessage = "FalseMessage";
      private const string m_xmlAttr_TextFormat = "TextFormat";
      private const string m_xmlAttr_NameType = "Type";

      /// <summary>
      /// Base date for the Time display when the value is a string in TimeSpan form: the parsed
      /// span is added to this date, so "02:15:00" becomes this date at 02:15.
      /// </summary>
      protected static readonly DateTime MIN_DATETIME = new DateTime(1899, 12, 30, 0, 0, 0);

      /// <summary>
      /// The main expression may hold either an expression or a plain reference. The messages
      /// default to the ambient default true/false texts when the element and its shared ambient
      /// data are both available, and otherwise keep whatever a new aaExpression holds.
      /// </summary>
      public aaValueDisplayAnimation(aaGraphicElement graphicElement)
         : base(graphicElement)
      {
         m_expression = new aaExpression();

         m_trueMessage = new aaExpression();
         m_falseMessage = new aaExpression();
         m_trueMessage.ExpectedExpressionType = aaExpressionType.String;
         m_falseMessage.ExpectedExpressionType = aaExpressionType.String;

         // A null element is allowed here, but most other members dereference m_graphicElement
         // without checking it.
         if (graphicElement != null)
         {
            if (graphicElement.SharedAmbientData != null)
            {
               m_trueMessage.ExpressionString = graphicElement.SharedAmbientData.ValueDisplayTrueDefaultMsg;
               m_falseMessage.ExpressionString = graphicElement.SharedAmbientData.ValueDisplayFalseDefaultMsg;
            }
         }
         if (m_expression != null)
         {
            // SetDefaultValues does not set this flag, so ClearConfigurationAndResetDefaultValues
            // sets it again after the reset.
            m_expression.ExpectedExpressionOrReference = true;
         }

         // Unknown means no name type has been chosen; Save and the loaders write or read a real
         // value only for the Name data type.
         m_valueAnimationNameType = aaValueAnimationNameType.Unknown;
      }

      #region  SetDefaultvalues
      /// <summary>
      /// Disposes and recreates all three expressions and resets the name type. Unlike the
      /// constructor, it reads SharedAmbientData without null checks, so it needs a bound element
      /// that has ambient data. It leaves the ExpectedExpressionOrReference flag unset on the new
      /// expression.
      /// </summary>
      private void SetDefaultValues()
      {
         // Delete existing contents first
         if (m_expression != null)
         {
            // Each field is set to null right after it is disposed, so a later dispose pass skips
            // it instead of disposing it twice.
            m_expression.Dispose();
            m_expression = null;
         }

         if (m_trueMessage != null)
         {
            m_trueMessage.Dispose();
            m_trueMessage = null;
         }

         if (m_falseMessage != null)
         {
            m_falseMessage.Dispose();
            m_falseMessage = null;
         }

         // Reinitialize values.
         m_expression = new aaExpression();

         m_trueMessage = new aaExpression();
         m_falseMessage = new aaExpression();
         m_trueMessage.ExpectedExpressionType = aaExpressionType.String;
         m_falseMessage.ExpectedExpressionType = aaExpressionType.String;

         // These lines throw if m_graphicElement or its SharedAmbientData is null.
         m_trueMessage.ExpressionString = m_graphicElement.SharedAmbientData.ValueDisplayTrueDefaultMsg;
         m_falseMessage.ExpressionString = m_graphicElement.SharedAmbientData.ValueDisplayFalseDefaultMsg;

         m_valueAnimationNameType = aaValueAnimationNameType.Unknown;
      }
      #endregion


      /// <summary>
      /// Returns a new instance bound to the same element, with constructor defaults and none of
      /// this instance's configuration.
      /// </summary>
      protected override aaAnimation CreateAnimation()
      {
         return new aaValueDisplayAnimation(m_graphicElement);
      }

      /// <summary>
      /// Dispose suppresses finalization, so this runs only for instances that were never disposed,
      /// and it just logs the type.
      /// </summary>
      ~aaValueDisplayAnimation()
      {
         aaVisLogger.LogDisposeError(GetType());
      }

      #region Dispose
      /// <summary>
      /// dispose of the elements resources
      /// </summary>
      public override void Dispose()
      {
         // The base resources are released first, then this animation's own expressions.
         base.Dispose();

         // Clean up any unmanaged resources
         //
         InternalDispose();

         // Stops the finalizer from logging a dispose error for an instance that has been disposed
         // properly.
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// internally manage disposing of utilized resources.
      /// </summary>
      private void InternalDispose()
      {
         // After this runs, the Expression, TrueMessage and FalseMessage getters return null until
         // SetDefaultValues or a setter supplies new expressions.
         if (m_expression != null)
         {
            m_expression.Dispose();
            m_expression = null;
         }

         if (m_trueMessage != null)
         {
            m_trueMessage.Dispose();
            m_trueMessage = null;
         }

         if (m_falseMessage != null)
         {
            m_falseMessage.Dispose();
            m_falseMessage = null;
         }
      }
      #endregion

      public override string DescriptionText
      {
         get
         {
            // Builds the text from localized resource pieces: the base text, a space, then either
            // the phrase for a configured expression with the expression string quoted, or the
            // phrase for no expression. Both endings close with a dot and a space.
            string descText = base.DescriptionText + aaGraphicLibraryResource.GetString("Animation.Space");
            // Assumes a non-null ExpressionString. An empty string counts as not configured.
            if (Expression != null && Expression.ExpressionString.Length > 0)
            {
               descText += aaGraphicLibraryResource.GetString("Animation.ConfgFor");
               descText += " " + "\"" + Expression.ExpressionString + "\"" + aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Space");
            }
            else
            {
               descText += aaGraphicLibraryResource.GetString("Animation.NoExpression") + aaGraphicLibraryResource.GetString("Animation.Dot") + aaGraphicLibraryResource.GetString("Animation.Space");
            }

            // Add for Text Format info
            if (TextFormat != string.Empty)
            {
               if (this.AnimationDataType == aaAnimationDataType.Analog ||
                   this.AnimationDataType == aaAnimationDataType.Time)
               {
                  descText += aaGraphicLibraryResource.GetString("Animation.TextFormatString") + " " + TextFormat + aaGraphicLibraryResource.GetString("Animation.Dot");
               }
            }

            return descText;
         }
      }

      /// <summary>
      /// get/set Expression
      /// </summary>
      internal aaExpression Expression
      {
         get
         {
            return m_expression;
         }
         // Marks the owning container as modified, then disposes the previous expression before
         // storing the new one, so no caller should keep using the old instance.
         set
         {
            if (m_graphicElement != null)
            {
               if (m_graphicElement.m_container != null)
               {
                  m_graphicElement.m_container.IsModified = true;
               }
            }

            if (m_expression != null)
            {
               m_expression.Dispose();
            }
            m_expression = value;
         }
      }

      /// <summary>
      /// get/set True Message expression ( a string )
      /// </summary>
      internal aaExpression TrueMessage
      {
         get
         {
            return m_trueMessage;
         }
         // Marks the container as modified and stores the value. Unlike the Expression setter, it
         // does not dispose the previous expression.
         set
         {
            if (m_graphicElement != null)
            {
               if (m_graphicElement.m_container != null)
               {
                  m_graphicElement.m_container.IsModified = true;
               }
            }
            m_trueMessage = value;
         }
      }

      /// <summary>
      /// get/set False Message expression ( a string )
      /// </summary>
      internal aaExpression FalseMessage
      {
         get
         {
            return m_falseMessage;
         }
         set
         {
            if (m_graphicElement != null)
            {
               if (m_graphicElement.m_container != null)
               {
                  m_graphicElement.m_container.IsModified = true;
               }
            }
            m_falseMessage = value;
         }
      }

      /// <summary>
      /// the list of expressions associated with this animation
      /// </summary>
      public override aaExpression[] Expressions
      {
         // Returns a new array on each call: three entries (main, true, false) for Discrete,
         // otherwise only the main expression, matching what Compile and the subscription code
         // treat as active.
         get
         {
            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               return new aaExpression[] { m_expression, m_trueMessage, m_falseMessage };
            }
            
            return new aaExpression[] { m_expression };
            
         }
      }

      public override string DisplayName
      {
         get
         {
            return aaGraphicLibraryResource.GetString("ValueDisplayAnimation");
         }
      }

      public override aaAnimationType Type
      {
         get { return aaAnimationType.ValueDisplay; }
      }

      internal override bool HasLocalizableText
      {
         get
         {
            // For Discrete, either message or the main expression makes the text localizable; for
            // other types only the main expression counts.
            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               return m_trueMessage.IsLocalizable || m_falseMessage.IsLocalizable || m_expression.IsLocalizable;
            }
            
            return m_expression.IsLocalizable;
         }
      }

      /// <summary>
      /// Get/Set Text format for the element
      /// </summary>
      public String TextFormat
      {
         get
         {
            // The first matching element kind wins: aaText supplies its Text, aaTextBox its
            // TextFormat, and an aaGroup that is not an aaPath its TextFormat. A null element or
            // any other kind yields an empty string.
            String textFormatStr = String.Empty;
            if (m_graphicElement != null)
            {
               if (m_graphicElement is aaText)
               {
                  textFormatStr = (m_graphicElement as aaText).Text;
               }
               else if (m_graphicElement is aaTextBox)
               {
                  textFormatStr = (m_graphicElement as aaTextBox).TextFormat;
               }
               else if (m_graphicElement is aaGroup && !(m_graphicElement is aaPath))
               {
                  textFormatStr = (m_graphicElement as aaGroup).TextFormat;
               }
            }
            return textFormatStr;
         }
         set
         {
            // Checks the element kinds in the same order as the getter. For aaText, the TextFormat
            // is cleared and the format is stored in Text. Element kinds that the getter does not
            // handle ignore the value.
            if (m_graphicElement is aaText)
            {
               (m_graphicElement as aaTextBox).TextFormat = String.Empty;
               (m_graphicElement as aaText).Text = value;
            }
            else if (m_graphicElement is aaTextBox)
            {
               (m_graphicElement as aaTextBox).TextFormat = value;
            }
            else if (m_graphicElement is aaGroup && !(m_graphicElement is aaPath))
            {
               (m_graphicElement as aaGroup).TextFormat = value;
            }
         }
      }

      /// <summary>
      /// Get/Set the value animation name type
      /// </summary>
      public aaValueAnimationNameType ValueAnimationNameType
      {
         get
         {
            return m_valueAnimationNameType;
         }
         set
         {
            // Marks the container modified only on an actual change, so assigning the current
            // value again, for example during XML load, does not dirty the document.
            if (m_valueAnimationNameType != value)
            {
               MarkContainerAsModified();
               m_valueAnimationNameType = value;
            }
         }
      }

      public override void ClearConfigurationAndResetDefaultValues()
      {
         // Runs in this order: release the expressions, rebuild the defaults, reset the base, then
         // restore ExpectedExpressionOrReference on the new main expression. SetDefaultValues
         // finds the fields already null, so nothing is disposed twice.
         InternalDispose();

         // reset back to defaults
         SetDefaultValues();

         // Call the base
         base.ClearConfigurationAndResetDefaultValues();

         if (m_expression != null)
         {
            m_expression.ExpectedExpressionOrReference = true;
         }

      }

      #region support for compiling
      public override bool Compile(aaExpressionClientScriptCompiler compiler, aaGraphicElement hostingElement,
                                   bool ignoreConstants, aaCompiledData compiledData)
      {
         // An Undefined animation does not throw. It adds a formatted "not configured" message
         // when an error list exists, sets m_hasErrors and returns false so the caller can go on
         // compiling other animations.
         if (m_animationDataType == aaAnimationDataType.Undefined)
         {
            if (compiledData.Errors != null)
            {
               string sErrMsg = System.String.Format(aaGraphicLibraryResource.GetString("Animation.NotConfigured"), Type.ToString());
               compiledData.Errors.Add(FormatErrorMessage(sErrMsg));
            }
            m_hasErrors = true; //we have an error, but instead of throwing a compile error, we'll just return
            return false;
         }
         else if (m_animationDataType == aaAnimationDataType.Name)
         {
            // The same container lookup recurs in Startup, Shutdown, OnShow and OnHide: the parent
            // symbol container if there is one, otherwise the element's own container.
            aaGraphicContainer parentCnt = m_graphicElement.ParentSymbolContainer;
            if (parentCnt == null)
            {
               parentCnt = m_graphicElement.m_container;
            }

            if (parentCnt != null)
            {
               // A Name animation inside a library visual element succeeds with no errors and
               // skips the base compile entirely.
               if (parentCnt.m_isLibraryVisualElement)
               {
                  m_hasErrors = false;
                  return true;
               }
            }
         }

         return base.Compile(compiler, hostingElement, ignoreConstants, compiledData);
      }
      #endregion

      #region support for localization
      /// <summary>
      /// Checks if the existing localization content needs to be modified 
      /// </summary>
      /// <param name="localizedLocale">localization string was need to be updated.</param>
      /// <returns>local localization content or not.</returns>
      internal override bool CheckLocalizedContent(aaLocalizedElementLocale localizedLocale)
      {
         // Returns true only when a Discrete animation has a localizable message and the locale's
         // stored string for it differs from the message's current ExpressionString. For example,
         // stored "Open" against current "Opened" returns true. Any exception is logged as a
         // warning and the method returns false.
         try
         {
            // make sure the we have a discrete animation
            if (localizedLocale.Contains(aaLocalizedElementTypes.ValueDisplayAnimation))
            {
               aaValueDisplayAnimationLocalizations valDispAniLocalized =
                  (localizedLocale[aaLocalizedElementTypes.ValueDisplayAnimation] as
                  aaValueDisplayAnimationLocalizations);

               // Get the localization element. if not found - nothing to compare.
               if (valDispAniLocalized == null)
               {
                  return false;
               }

               aaStringType valueString = null;

               // Check True Message String
               if (m_animationDataType == aaAnimationDataType.Discrete)
               {
                  if (m_trueMessage.IsLocalizable && valDispAniLocalized.Contains(aaValueDisplayAnimationLocalizedTypes.TrueMessage))
                  {
                     valueString = valDispAniLocalized.GetValue(aaValueDisplayAnimationLocalizedTypes.TrueMessage) as aaStringType;
                     // A missing or non-string stored value counts as no difference. The false
                     // message is checked only when the true message matched.
                     if (valueString != null && valueString.Value != m_trueMessage.ExpressionString)
                     {
                        return true;
                     }
                  }

                  if (m_falseMessage.IsLocalizable && valDispAniLocalized.Contains(aaValueDisplayAnimationLocalizedTypes.FalseMessage))
                  {
                     valueString = valDispAniLocalized.GetValue(aaValueDisplayAnimationLocalizedTypes.FalseMessage) as aaStringType;
                     if (valueString != null && valueString.Value != m_falseMessage.ExpressionString)
                     {
                        return true;
                     }
                  }
               }
            }
         }
         catch (Exception ex)
         {
            ElleLix.Diagnostics.Logger.LogWarning(String.Format("Error: '{0}' failed for the following reason: '{1}'", GetType().FullName, ex.ToString()));
         }

         return false;
      }

      /// <summary>
      /// set the localized text
      /// </summary>
      /// <param name="translationItem">map key of the localized string will be sets</param>
      internal override void SetLocalizedText(aaLocalizedElementLocale translationItem)
      {
         // Copies the locale's true and false strings into the matching localizable messages, and
         // only for Discrete animations. A missing entry gives a null value, which
         // SetDiscreteLocalizedText_Internal ignores.
         if (translationItem[aaLocalizedElementTypes.ValueDisplayAnimation] is aaValueDisplayAnimationLocalizations)
         {
            aaValueDisplayAnimationLocalizations valDispAniLocalized =
               (translationItem[aaLocalizedElementTypes.ValueDisplayAnimation] as
               aaValueDisplayAnimationLocalizations);
            if (valDispAniLocalized != null)
            {
               if (m_animationDataType == aaAnimationDataType.Discrete)
               {
                  if (m_trueMessage.IsLocalizable)
                  {
                     aaStringType value = valDispAniLocalized.GetValue(aaValueDisplayAnimationLocalizedTypes.TrueMessage) as aaStringType;
                     SetDiscreteLocalizedText_Internal(value, true);
                  }

                  if (m_falseMessage.IsLocalizable)
                  {
                     aaStringType value = valDispAniLocalized.GetValue(aaValueDisplayAnimationLocalizedTypes.FalseMessage) as aaStringType;
                     SetDiscreteLocalizedText_Internal(value, false);
                  }
               }
            }
         }
      }

      #region support for localization
      /// <summary>
      /// Applies a localized string to one message, with bTrueMsg choosing which. A null value does
      /// nothing, and either message is created if it is null. It needs m_graphicElement, and in
      /// the design-time branch also m_expression, to be non-null.
      /// </summary>
      protected void SetDiscreteLocalizedText_Internal(aaStringType sValue, bool bTrueMsg)
      {
         if (sValue == null)
         {
            return;
         }

         String strValue = sValue.Value;
         if (m_trueMessage == null)
         {
            m_trueMessage = new aaExpression();
         }

         if (m_falseMessage == null)
         {
            m_falseMessage = new aaExpression();
         }

         aaExpression msg = bTrueMsg ? m_trueMessage : m_falseMessage;

         // At runtime both the source string and the compiled constant change. Otherwise only the
         // compiled constant changes, and the display is refreshed at once.
         if (m_graphicElement.m_container != null && m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
         {
            //at run-time
            msg.ExpressionString = strValue;
            msg.SetCompiledConstant(strValue);
         }
         else
         {
            msg.SetCompiledConstant(strValue);

            // Marking the main expression as changed makes the Discrete branch of Apply rewrite
            // the text even though the boolean value itself has not changed.
            m_expression.m_expressionValueChanged = true;
            aaDataValueUpdateStatus l_bvalueChanged = Evaluate();
            if (l_bvalueChanged != aaDataValueUpdateStatus.NoChange && l_bvalueChanged != aaDataValueUpdateStatus.Error)
            {
               Apply();
            }
         }
      }
      #endregion

      /// <summary>
      /// Call this to update the text of the associated element.
      /// This is only used for localized/culture related scenarios
      /// </summary>
      internal void UpdateText()
      {
         // Forces a rewrite with the current values, for example after a culture change. It marks
         // the main expression, and for Discrete both messages, as changed, so Apply does not take
         // its no-change path.
         if (m_expression != null)
         {
            m_expression.m_expressionValueChanged = true;
         }

         if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_trueMessage != null)
            {
               m_trueMessage.m_expressionValueChanged = true;
            }

            if (m_falseMessage != null)
            {
               m_falseMessage.m_expressionValueChanged = true;
            }
         }

         // Apply runs only when Evaluate reports neither NoChange nor Error; Evaluate in this
         // class returns only NoChange or Updated.
         aaDataValueUpdateStatus l_bvalueChanged = Evaluate();
         if (l_bvalueChanged != aaDataValueUpdateStatus.NoChange && l_bvalueChanged != aaDataValueUpdateStatus.Error)
         {
            Apply();
         }
      }

      /// <summary>
      /// Get the localized text constant for the graphic element
      /// </summary>
      /// <param name="translationItem">map key of the localized string of an individual graphic element</param>
      internal override void GetLocalizedText(aaLocalizedElementLocale translationItem)
      {
         // The reverse of SetLocalizedText: writes the current ExpressionString of each
         // localizable message into the locale entry, and only for Discrete animations.
         if (translationItem[aaLocalizedElementTypes.ValueDisplayAnimation] is aaValueDisplayAnimationLocalizations)
         {
            aaValueDisplayAnimationLocalizations valDispAniLocalized =
            (translationItem[aaLocalizedElementTypes.ValueDisplayAnimation] as aaValueDisplayAnimationLocalizations);

            if (valDispAniLocalized != null)
            {
               if (m_animationDataType == aaAnimationDataType.Discrete)
               {
                  if (m_trueMessage.IsLocalizable)
                  {
                     valDispAniLocalized.SetValue(aaValueDisplayAnimationLocalizedTypes.TrueMessage, m_trueMessage.ExpressionString);
                  }

                  if (m_falseMessage.IsLocalizable)
                  {
                     valDispAniLocalized.SetValue(aaValueDisplayAnimationLocalizedTypes.FalseMessage, m_falseMessage.ExpressionString);
                  }
               }
            }
         }
      }
      #endregion

      #region support for save/load
      public override void Save(System.IO.BinaryWriter w)
      {
         // Write order is base data, the main expression, then either both messages (Discrete) or
         // the name type as a 16-bit value (Name). LoadLatestVersion reads in the same order, so
         // changing one side breaks files written by the other.
         base.Save(w);

         if (m_expression != null)
         {
            m_expression.Save(w);
         }

         if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_trueMessage != null)
            {
               m_trueMessage.Save(w);
            }

            if (m_falseMessage != null)
            {
               m_falseMessage.Save(w);
            }
         }
         else if (m_animationDataType == aaAnimationDataType.Name)
         {
            w.Write((short)m_valueAnimationNameType);
         }
      }

      public override void Load(System.IO.BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
      {
         // Dispatches on the graphic version: 69 and above uses the current layout, 2 through 68
         // uses LoadVersion2, and 0 or 1 uses LoadVersion1. For example, version 40 goes to
         // LoadVersion2.
         if (graphicVersion >= 69)
         {
            LoadLatestVersion(r, graphicVersion, compiledBinaries);
         }
         else if (graphicVersion >= 2)
         {
            LoadVersion2(r, graphicVersion);
         }
         else
         {
            LoadVersion1(r, graphicVersion);
         }
      }

      private void LoadLatestVersion(System.IO.BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
      {
         // The branch below tests m_animationDataType, so base.Load must already have restored it
         // from the stream before this point.
         base.Load(r, graphicVersion, compiledBinaries);

         if (m_expression != null)
         {
            m_expression.Load(r, graphicVersion, compiledBinaries);
         }

         if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_trueMessage != null)
            {
               m_trueMessage.Load(r, graphicVersion, compiledBinaries);
            }

            if (m_falseMessage != null)
            {
               m_falseMessage.Load(r, graphicVersion, compiledBinaries);
            }
         }
         else if (m_animationDataType == aaAnimationDataType.Name)
         {
            // Read as Int16 to match the (short) cast in Save, then cast to the enum without range
            // checking.
            m_valueAnimationNameType = (aaValueAnimationNameType)r.ReadInt16();
            // The name text is not driven by a data value on load, so the text style is updated
            // here straight away.
            UpdateTextOnLoad();
         }
      }

      /// <summary>
      /// Applies only to aaTextBox elements that have text style data. At runtime it refreshes the
      /// formatted name text with the stored name type. At design time the result depends on
      /// whether the container is a library visual element.
      /// </summary>
      private void UpdateTextOnLoad()
      {
         if (m_graphicElement != null && m_graphicElement is aaTextBox)
         {
            var element = (aaTextBox)m_graphicElement;
            if (element.m_textStyleData != null)
            {
               if (element.m_container != null && element.m_container.DesignMode == aaDesignMode.Runtime)
               {
                  // Perform a resync of the code the first time
                  // since this data is not persisted.
                  bool performResync = IsActive;
                  if (performResync)
                  {
                     if (m_graphicElement.m_container.m_graphicContainerHost != null && m_graphicElement.m_container.m_graphicContainerHost.Services != null)
                     {
                        performResync = (m_graphicElement.m_container.m_graphicContainerHost.Services[typeof(IaaGalaxyConfiguration)] != null);
                     }
                  }

                  // Only this element's value display animation, or an element with no animations
                  // at all, may drive the name text, so that another animation cannot overwrite
                  // it.
                  if (element.m_animations == null || element.m_animations.Count == 0 || element.m_animations[aaAnimationType.ValueDisplay] == this)
                  {
                     element.m_textStyleData.UpdateFomattedText(m_valueAnimationNameType, performResync);
                  }
               }
               else
               {
                  aaGraphicContainer parentCnt = m_graphicElement.ParentSymbolContainer;
                  if (parentCnt == null)
                  {
                     parentCnt = m_graphicElement.m_container;
                  }

                  if (parentCnt != null)
                  {
                     // A library visual element uses the configured name type, with a resync when
                     // active. Any other container shows the owning object name, and only when
                     // active.
                     if (parentCnt.m_isLibraryVisualElement)
                     {
                        element.m_textStyleData.UpdateFomattedText(m_valueAnimationNameType, IsActive);
                     }
                     else if (IsActive)
                     {
                        element.m_textStyleData.UpdateFomattedText(aaValueAnimationNameType.OwningObjectName, true);
                     }
                  }
               }
            }
         }
      }

      /// <summary>
      /// Older layout: base data with no compiled binaries, then an explicit Int32 type code (1
      /// Analog, 2 Discrete, 3 String, anything else Undefined; code 5, for example, gives
      /// Undefined), then the expressions. No name type is read.
      /// </summary>
      private void LoadVersion2(System.IO.BinaryReader r, uint graphicVersion)
      {
         base.Load(r, graphicVersion, null);
         int animationDataType = r.ReadInt32();
         if (animationDataType == 1)
         {
            m_animationDataType = aaAnimationDataType.Analog;
         }
         else if (animationDataType == 2)
         {
            m_animationDataType = aaAnimationDataType.Discrete;
         }
         else if (animationDataType == 3)
         {
            m_animationDataType = aaAnimationDataType.String;
         }
         else
         {
            m_animationDataType = aaAnimationDataType.Undefined;
         }

         if (m_expression != null)
         {
            m_expression.Load(r, graphicVersion, null);
         }

         if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_trueMessage != null)
            {
               m_trueMessage.Load(r, graphicVersion, null);
            }

            if (m_falseMessage != null)
            {
               m_falseMessage.Load(r, graphicVersion, null);
            }
         }
      }

      private void LoadVersion1(System.IO.BinaryReader r, uint graphicVersion)
      {
         // This layout starts with an Int32 before the base data, and reading it moves the stream
         // to the base data. Apart from that leading value it matches LoadVersion2.
         int version = r.ReadInt32();

         base.Load(r, graphicVersion, null);

         int animationDataType = r.ReadInt32();
         if (animationDataType == 1)
         {
            m_animationDataType = aaAnimationDataType.Analog;
         }
         else if (animationDataType == 2)
         {
            m_animationDataType = aaAnimationDataType.Discrete;
         }
         else if (animationDataType == 3)
         {
            m_animationDataType = aaAnimationDataType.String;
         }
         else
         {
            m_animationDataType = aaAnimationDataType.Undefined;
         }

         if (m_expression != null)
         {
            m_expression.Load(r, graphicVersion, null);
         }

         if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_trueMessage != null)
            {
               m_trueMessage.Load(r, graphicVersion, null);
            }

            if (m_falseMessage != null)
            {
               m_falseMessage.Load(r, graphicVersion, null);
            }
         }
      }

      /// <summary>
      /// removes localized message entries that no longer apply to this animation
      /// </summary>
      /// <param name="element">the localized element holding the locale entries</param>
      internal override void ResyncLocale(aaLocalizedElement element)
      {
         // For every locale, removes the stored true and false message entries whenever a message
         // is no longer string typed or the animation is no longer Discrete, so stale translations
         // are not applied later.
         foreach (KeyValuePair<int, aaLocalizedElementLocale> keyvaluepair in element.Values)
         {
            aaValueDisplayAnimationLocalizations animLocaleList = (keyvaluepair.Value[aaLocalizedElementTypes.ValueDisplayAnimation] as aaValueDisplayAnimationLocalizations);
            if (animLocaleList != null)
            {
               if (m_trueMessage.ExpectedExpressionType != aaExpressionType.String || m_animationDataType != aaAnimationDataType.Discrete)
               {
                  animLocaleList.Remove(aaValueDisplayAnimationLocalizedTypes.TrueMessage);
               }

               if (m_falseMessage.ExpectedExpressionType != aaExpressionType.String || m_animationDataType != aaAnimationDataType.Discrete)
               {
                  animLocaleList.Remove(aaValueDisplayAnimationLocalizedTypes.FalseMessage);
               }
            }
         }
      }

      /// <summary>
      /// gets the references that are owned by elements configured with this animation
      /// </summary>
      /// <param name="ReferenceList">the aaReferenceList to place the found references onto</param>
      /// <param name="OwningElement">the graphicelement this animation is owning</param>
      internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList, aaGraphicElement OwningElement)
      {
         // Collects the references this animation depends on. Name animations contribute none. The
         // main expression is reported with a required type of ANALOG for Analog, TIME for Time,
         // and UNKNOWN for every other data type.
         if (m_animationDataType == aaAnimationDataType.Name)
         {
            // Value name display does not have a reference
            return;
         }

         if (m_expression != null)
         {
            RequiredType typeRequired;

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               typeRequired = RequiredType.UNKNOWN;
            }
            else if (m_animationDataType == aaAnimationDataType.Analog)
            {
               typeRequired = RequiredType.ANALOG;
            }
            else if (m_animationDataType == aaAnimationDataType.String)
            {
               typeRequired = RequiredType.UNKNOWN;
            }
            else if (m_animationDataType == aaAnimationDataType.Time)
            {
               typeRequired = RequiredType.TIME;
            }
            else
            {
               typeRequired = RequiredType.UNKNOWN;
            }
            m_expression.GetConfiguredReferences(ref ReferenceList, typeRequired, OwningElement, DisplayName, "", "", "");
         }

         // Messages are reported only when they are a function or a reference, and this happens
         // whatever the data type, not only for Discrete.
         if (m_trueMessage != null)
         {
            if (m_trueMessage.ExpressionType == aaExpressionType.Function || m_trueMessage.ExpressionType == aaExpressionType.Reference)
            {
               m_trueMessage.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, "", "", "");
            }
         }

         if (m_falseMessage != null)
         {
            if (m_falseMessage.ExpressionType == aaExpressionType.Function || m_falseMessage.ExpressionType == aaExpressionType.Reference)
            {
               m_falseMessage.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN, OwningElement, DisplayName, "", "", "");
            }
         }
      }

      /// <summary>
      /// save the animation
      /// </summary>
      public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
      {
         // A null document or node writes nothing. Otherwise the type element is written first,
         // and the configuration is attached to that element.
         if (doc == null || node == null)
         {
            return;
         }

         XmlNode animationNode = SaveAnimationType(doc, node, eFormat);

         // Save Configuration
         SaveConfiguration(doc, animationNode, eFormat);
      }

      protected XmlNode SaveAnimationType(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
      {
         base.Save(doc, node, eFormat);

         // Appends a child element named after the data type, for example an Analog element.
         // LoadAnimationType later parses that element name back into the enum.
         XmlNode animationNode = node.AppendChild(doc.CreateElement(this.AnimationDataType.ToString()));

         // Name stores only its name type as a Type attribute. Every other type saves the main
         // expression inside the element.
         if (this.AnimationDataType == aaAnimationDataType.Name)
         {
            XmlAttribute xmlAttribute = doc.CreateAttribute(m_xmlAttr_NameType);
            xmlAttribute.Value = this.ValueAnimationNameType.ToString();
            animationNode.Attributes.SetNamedItem(xmlAttribute);
         }
         else
         {
            this.Expression.Save(doc, animationNode, eFormat);
         }

         return animationNode;
      }

      protected void SaveConfiguration(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
      {
         // Discrete writes TrueMessage and FalseMessage child elements. Time writes the element's
         // TextFormat as an attribute. The other data types add nothing here.
         if (this.AnimationDataType == aaAnimationDataType.Discrete)
         {
            XmlNode trueMessageNode = node.AppendChild(doc.CreateElement(m_xmlElement_TrueMessage));
            this.TrueMessage.Save(doc, trueMessageNode, eFormat);

            XmlNode falseMessageNode = node.AppendChild(doc.CreateElement(m_xmlElement_FalseMessage));
            this.FalseMessage.Save(doc, falseMessageNode, eFormat);
         }
         else if (this.AnimationDataType == aaAnimationDataType.Time)
         {
            XmlAttribute xmlAttribute = doc.CreateAttribute(m_xmlAttr_TextFormat);
            xmlAttribute.Value = this.TextFormat;
            node.Attributes.SetNamedItem(xmlAttribute);
         }
      }
      /// <summary>
      /// load the animation
      /// </summary>
      /// <param name="node"></param>
      /// <param name="graphicVersion"></param>
      public override void Load(XmlNode node, uint graphicVersion)
      {
         // XML version 0 loads nothing and leaves the current configuration in place.
         if (graphicVersion >= 1)
         {
            LoadLatestVersion(node, graphicVersion);
         }
      }

      private void LoadLatestVersion(XmlNode node, uint graphicVersion)
      {
         if (node == null)
         {
            return;
         }

         // The type element returned by LoadAnimationType is where LoadConfiguration reads the
         // messages or the format attribute.
         XmlNode animationNode = LoadAnimationType(node, graphicVersion);
         LoadConfiguration(animationNode, graphicVersion);
      }

      protected XmlNode LoadAnimationType(XmlNode node, uint graphicVersion)
      {
         base.Load(node, graphicVersion);

         // The first child must be the type element. Enum.Parse throws ArgumentException if its
         // name is not an aaAnimationDataType member.
         XmlNode animationNode = node.FirstChild;
         this.AnimationDataType = (aaAnimationDataType)Enum.Parse(typeof(aaAnimationDataType), animationNode.Name);

         if (this.AnimationDataType == aaAnimationDataType.Name)
         {
            // A missing Type attribute keeps the current name type. Setting it through the
            // property marks the container modified only when the value changes.
            XmlNode animationNameTypeNode = animationNode.Attributes.GetNamedItem(m_xmlAttr_NameType);
            if (animationNameTypeNode != null)
            {
               this.ValueAnimationNameType = (aaValueAnimationNameType)Enum.Parse(typeof(aaValueAnimationNameType), animationNameTypeNode.Value);
            }

            // This will allow the value name display to display correctly in version's prior to v2.0 SP1
            // where the intial connection was missing
            if (this.ValueAnimationNameType == aaValueAnimationNameType.Tagname)
            {
               // Tagname, HierarchicalName and ContainedName each get a matching "me." expression.
               // Other name types leave the expression string as it was.
               Expression.ExpressionString = "me.Tagname";
            }
            else if (this.ValueAnimationNameType == aaValueAnimationNameType.HierarchicalName)
            {
               Expression.ExpressionString = "me.HierarchicalName";
            }
            else if (this.ValueAnimationNameType == aaValueAnimationNameType.ContainedName)
            {
               Expression.ExpressionString = "me.ContainedName";
            }

            UpdateTextOnLoad();
         }
         else
         {
            // Non-Name types restore the main expression from inside the type element.
            this.Expression.Load(animationNode, graphicVersion);
         }

         return animationNode;
      }

      protected void LoadConfiguration(XmlNode node, uint graphicVersion)
      {
         // Discrete loads each message only if its child element exists, so an absent message
         // keeps its current (default) text.
         if (AnimationDataType == aaAnimationDataType.Discrete)
         {
            // load True Message
            XmlNode trueNode = node.SelectSingleNode(m_xmlElement_TrueMessage);
            if (trueNode != null)
            {
               this.TrueMessage.Load(trueNode, graphicVersion);
            }

            // load False Message
            XmlNode falseNode = node.SelectSingleNode(m_xmlElement_FalseMessage);
            if (falseNode != null)
            {
               this.FalseMessage.Load(falseNode, graphicVersion);
            }
         }
         else if (AnimationDataType == aaAnimationDataType.Analog || AnimationDataType == aaAnimationDataType.Time)
         {
            // Analog and Time read the TextFormat attribute if present. For an aaText element, the
            // base auto-scale is recalculated before the format, which is stored in its Text, is
            // changed.
            XmlNode textList = node.Attributes.GetNamedItem(m_xmlAttr_TextFormat);
            if (textList != null)
            {
               var textElement = m_graphicElement as aaText;

               if (textElement != null)
               {
                  textElement.RecalculateBaseAutoScaleX();
               }

               this.TextFormat = textList.Value;
            }
         }
      }

      #endregion

      #region animation default implementation
      internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer p_aaParentContainer,
                                     aaGraphicContainer p_aaOwningContainer, aaGraphicElement p_aaOwningElement, String p_owningObject)
      {
         // Nothing happens for an inactive animation, so m_itextStyle stays null and Evaluate and
         // Apply stay inert.
         if (IsActive)
         {
            m_itextStyle = m_graphicElement.m_textStyleData;

            // Only Analog and Time use a format string, so every other type turns that flag off on
            // the text style.
            if (m_animationDataType != aaAnimationDataType.Analog && m_animationDataType != aaAnimationDataType.Time
               && m_itextStyle != null)
            {
               m_itextStyle.m_bFormatString = false;
            }

            if (m_animationDataType == aaAnimationDataType.Name)
            {
               aaGraphicContainer parentCnt = m_graphicElement.ParentSymbolContainer;
               if (parentCnt == null)
               {
                  parentCnt = m_graphicElement.m_container;
               }

               if (parentCnt != null)
               {
                  // A Name animation in a library visual element with no owning object returns
                  // early, after the text style is captured but before any expression is started
                  // or subscribed.
                  if (parentCnt.m_isLibraryVisualElement && String.IsNullOrEmpty(p_owningObject))
                  {
                     return;
                  }
               }
            }

            // perform resync
            if (m_expression != null)
            {
                  // setup expected type
                  if (m_animationDataType == aaAnimationDataType.Analog)
                  {
                     // Analog expects Double and String expects WideString. The other types keep
                     // whatever expected type the expression already has.
                     m_expression.m_expectedDataType = aaDataType.Double;
                  }
                  else if (m_animationDataType == aaAnimationDataType.String)
                  {
                     m_expression.m_expectedDataType = aaDataType.WideString;
                  }
                  
                  m_expression.Startup(p_aaSubscriptionManager, p_aaParentContainer,
                                    p_aaOwningContainer, p_aaOwningElement, p_owningObject);

                  // Only function and reference expressions are subscribed, because constants have
                  // no data source to update them. Later updates then come through the
                  // subscription manager.
                  if (p_aaSubscriptionManager != null && m_expression != null && (m_expression.ExpressionType == aaExpressionType.Function 
                     || m_expression.ExpressionType == aaExpressionType.Reference))
                  {
                     p_aaSubscriptionManager.SubscribeExpression(m_expression, p_aaOwningElement, this, this, p_owningObject);
                  }
            }

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               // Becomes false when either message is subscribed, since a subscribed message will
               // bring its own updates.
               Boolean bEvaluateExternal = true; // check if "m_expression" is constant (or not)
               
               // process the true & false messages
               if (m_trueMessage != null)
               {
                  m_trueMessage.m_expectedDataType = aaDataType.WideString;
                  m_trueMessage.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
                  if (p_aaSubscriptionManager != null && m_trueMessage != null && (m_trueMessage.ExpressionType == aaExpressionType.Function || m_trueMessage.ExpressionType == aaExpressionType.Reference))
                  {
                     p_aaSubscriptionManager.SubscribeExpression(m_trueMessage, p_aaOwningElement, this, this, p_owningObject);
                     bEvaluateExternal = false;
                  }                  
               }
               
               if (m_falseMessage != null)
               {
                  m_falseMessage.m_expectedDataType = aaDataType.WideString;
                  m_falseMessage.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
                  if (p_aaSubscriptionManager != null && m_falseMessage != null && (m_falseMessage.ExpressionType == aaExpressionType.Function || m_falseMessage.ExpressionType == aaExpressionType.Reference))
                  {
                     p_aaSubscriptionManager.SubscribeExpression(m_falseMessage, p_aaOwningElement, this, this, p_owningObject);
                     bEvaluateExternal = false;
                  }
               }
               
               // A Discrete animation is evaluated right away when the main expression is a
               // constant and neither message is subscribed, or when it is an expression with no
               // external data sources. For example, the constant 1 with constant messages writes
               // the true message text at startup.
               if (m_expression != null && ((m_expression.ExpressionType == aaExpressionType.Constant && bEvaluateExternal) ||
                  (!m_expression.HasExternalDataSources && m_expression.IsExpression)))
               {
                  aaDataValueUpdateStatus l_bvalueChanged = Evaluate();
                  if (l_bvalueChanged != aaDataValueUpdateStatus.NoChange && l_bvalueChanged != aaDataValueUpdateStatus.Error)
                  {
                     Apply();
                  }
               }
            }
            else
            {
               if (m_expression != null)
               {
                  // Non-Discrete types evaluate a constant or self-contained expression once at
                  // startup, because no subscription will ever trigger it.
                  if (m_expression.ExpressionType == aaExpressionType.Constant ||
                     (!m_expression.HasExternalDataSources &&
                      m_expression.IsExpression))
                  {
                     aaDataValueUpdateStatus l_bvalueChanged = Evaluate();
                     if (l_bvalueChanged != aaDataValueUpdateStatus.NoChange && l_bvalueChanged != aaDataValueUpdateStatus.Error)
                     {
                        Apply();
                     }
                  }
               }
            }

            // Update the state of the text node on load
            if (m_graphicElement != null && m_graphicElement is aaGroup && !(m_graphicElement is aaPath))
            {
               var groupElement = m_graphicElement as aaGroup;
               // Check if the this animation is the value display animation of the group element
               if (groupElement != null && groupElement.m_valueDisplayAnimation != null)
               {
                  // If the element is a icon the value display has been applied on to the child text elements
                  // for performance reasons we do not keep track of it on the group element.  In this scenario,
                  // the value display needs to be applied to the child's text element
                  if (groupElement.TreatAsIcon)
                  {
                     groupElement.UpdateValueDisplayAnimationOnChildElement(groupElement.TreatAsIcon);
                  }
               }
            }
         }
      }

      internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicElement p_aaOwningElement)
      {
         // Unlike Startup, this early exit checks the container's OwningObjectTagname, and it
         // happens before the IsActive test.
         if (m_animationDataType == aaAnimationDataType.Name)
         {
            aaGraphicContainer parentCnt = m_graphicElement.ParentSymbolContainer;
            if (parentCnt == null)
            {
               parentCnt = m_graphicElement.m_container;
            }

            if (parentCnt != null)
            {
               if (parentCnt.m_isLibraryVisualElement && String.IsNullOrEmpty(parentCnt.OwningObjectTagname))
               {
                  return;
               }
            }
         }

         // Mirrors Startup: unsubscribes the main expression and, for Discrete, the messages, each
         // only if it is a function or a reference.
         if (IsActive)
         {
            // perform resync
            if (m_expression != null && p_aaSubscriptionManager != null)
            {
               if (m_expression.ExpressionType == aaExpressionType.Function || m_expression.ExpressionType == aaExpressionType.Reference)
               {
                  p_aaSubscriptionManager.UnsubscribeExpression(m_expression, p_aaOwningElement, this);
               }
            }

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               // process the true & false messages
               if (m_trueMessage != null && p_aaSubscriptionManager != null)
               {
                  if (m_trueMessage.ExpressionType == aaExpressionType.Function || m_trueMessage.ExpressionType == aaExpressionType.Reference)
                  {
                     p_aaSubscriptionManager.UnsubscribeExpression(m_trueMessage, p_aaOwningElement, this);
                  }
               }

               if (m_falseMessage != null && p_aaSubscriptionManager != null)
               {
                  if (m_falseMessage.ExpressionType == aaExpressionType.Function || m_falseMessage.ExpressionType == aaExpressionType.Reference)
                  {
                     p_aaSubscriptionManager.UnsubscribeExpression(m_falseMessage, p_aaOwningElement, this);
                  }
               }
            }

            // Dropping the text style makes any later Evaluate or Apply call do nothing until the
            // next Startup.
            m_itextStyle = null;
         }
      }

      internal override void OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
      {
         if (IsActive)
         {
            // Registers the same expressions that Startup subscribes. Name animations in a library
            // visual element without an owning object tagname register nothing.
            if (m_animationDataType == aaAnimationDataType.Name)
            {
               aaGraphicContainer parentCnt = m_graphicElement.ParentSymbolContainer;
               if (parentCnt == null)
               {
                  parentCnt = m_graphicElement.m_container;
               }

               if (parentCnt != null)
               {
                  if (parentCnt.m_isLibraryVisualElement && String.IsNullOrEmpty(parentCnt.OwningObjectTagname))
                  {
                     return;
                  }
               }
            }

            if (m_expression != null && p_aaSubscriptionManager != null)
            {
               if (m_expression.ExpressionType == aaExpressionType.Function || m_expression.ExpressionType == aaExpressionType.Reference)
               {
                  p_aaSubscriptionManager.RegisterExpression(m_expression);
               }
            }

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               // process the true & false messages
               if (m_trueMessage != null && p_aaSubscriptionManager != null)
               {
                  if (m_trueMessage.ExpressionType == aaExpressionType.Function || m_trueMessage.ExpressionType == aaExpressionType.Reference)
                  {
                     p_aaSubscriptionManager.RegisterExpression(m_trueMessage);
                  }
               }

               if (m_falseMessage != null && p_aaSubscriptionManager != null)
               {
                  if (m_falseMessage.ExpressionType == aaExpressionType.Function || m_falseMessage.ExpressionType == aaExpressionType.Reference)
                  {
                     p_aaSubscriptionManager.RegisterExpression(m_falseMessage);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Mirrors OnShow, unregistering those expressions. The Name early exit is checked before
      /// IsActive.
      /// </summary>
      internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
      {
         if (m_animationDataType == aaAnimationDataType.Name)
         {
            aaGraphicContainer parentCnt = m_graphicElement.ParentSymbolContainer;
            if (parentCnt == null)
            {
               parentCnt = m_graphicElement.m_container;
            }

            if (parentCnt != null)
            {
               if (parentCnt.m_isLibraryVisualElement && String.IsNullOrEmpty(parentCnt.OwningObjectTagname))
               {
                  return;
               }
            }
         }

         if (IsActive)
         {
            if (m_expression != null && p_aaSubscriptionManager != null)
            {
               if (m_expression.ExpressionType == aaExpressionType.Function || m_expression.ExpressionType == aaExpressionType.Reference)
               {
                  p_aaSubscriptionManager.UnregisterExpression(m_expression);
               }
            }

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               // process the true & false messages
               if (m_trueMessage != null && p_aaSubscriptionManager != null)
               {
                  if (m_trueMessage.ExpressionType == aaExpressionType.Function || m_trueMessage.ExpressionType == aaExpressionType.Reference)
                  {
                     p_aaSubscriptionManager.UnregisterExpression(m_trueMessage);
                  }
               }

               if (m_falseMessage != null && p_aaSubscriptionManager != null)
               {
                  if (m_falseMessage.ExpressionType == aaExpressionType.Function || m_falseMessage.ExpressionType == aaExpressionType.Reference)
                  {
                     p_aaSubscriptionManager.UnregisterExpression(m_falseMessage);
                  }
               }
            }
         }
      }

      /// <summary>
      /// Evaluate, and update the expression if needed
      /// </summary>
      /// <returns></returns>
      public override aaDataValueUpdateStatus Evaluate()
      {
         // Returns Updated when the main expression's data sources validate and, for Discrete,
         // both messages validate too. Otherwise it returns NoChange, which is also the result
         // when there is no text style.
         aaDataValueUpdateStatus bvalueChanged = aaDataValueUpdateStatus.NoChange;
         if (m_itextStyle != null)
         {
            Boolean bValue = false;
            if (m_expression != null)
            {
               bValue = m_expression.ValidateDataSources(Type, false);
            }

            if (m_animationDataType == aaAnimationDataType.Discrete)
            {
               if (bValue)
               {
                  // A message is checked only if everything before it passed, so the first failure
                  // ends the checks.
                  bValue = m_trueMessage.ValidateDataSources(Type, false);
               }

               if (bValue)
               {
                  bValue = m_falseMessage.ValidateDataSources(Type, false);
               }
            }

            // A String display is still accepted when the value exists and its quality is neither
            // bad nor initializing, even though data source validation failed.
            if (bValue == false && m_animationDataType == aaAnimationDataType.String)
            {
               if (m_expression != null && m_expression.m_expressionValue != null)
               {
                  aaQuality exprQuality = new aaQuality();
                  m_expression.GetQuality(ref exprQuality);
                  if (!exprQuality.IsBad && !exprQuality.IsInitializing)
                  {
                     bValue = true;
                  }
               }
            }

            // Enclosing the data source validation inside the if loop, prevents further formatting of bad/initializing values during later branches of code
            if (bValue == false && m_animationDataType == aaAnimationDataType.Analog)
            {
               // A failed Analog validation can still change the text, through the bad or
               // initializing placeholder, even though the result stays NoChange.
               ProcessQualityNumreicFormatting();
            }

            if (bValue == true)
            {
               bvalueChanged = aaDataValueUpdateStatus.Updated;
            }
         }
         return bvalueChanged;
      }

      /// <summary>
      /// Checks the quality of input tag for Value Display Animation and appropriately formats the text
      /// </summary>
      /// <returns>Indicates if formatting was done</returns>
      private bool ProcessQualityNumreicFormatting()
      {
         // Without format info, or with an Undefined format type, it returns false and leaves the
         // latches unchanged, so the caller goes on to plain numeric output.
         if (m_itextStyle.textFormatInfo == null || m_itextStyle.textFormatInfo.FormatType == ETextFormatType.Undefined)
         {
            return false;
         }

         aaQuality valueQuality = new aaQuality();
         m_expression.GetQuality(ref valueQuality);

         // Example trace: initializing quality with both latches false writes the initializing
         // text once and returns true. A later bad quality writes the bad text once. Good quality
         // sets both latches and returns false.
         if (valueQuality.IsInitializing && !bInitializingNumreicFormatted && !bBadQualityNumreicFormatted)
         {
            QualityNumericFormatting(QualityFormatType.Initializing);
            bInitializingNumreicFormatted = true;
         }
         else if (valueQuality.IsBad && !bBadQualityNumreicFormatted)
         {
            QualityNumericFormatting(QualityFormatType.Bad);
            bBadQualityNumreicFormatted = true;
         }
         
         // True means the value is not usable, so the caller should stop and leave the placeholder
         // in place.
         if (valueQuality.IsInitializing || valueQuality.IsBad)
         {
            return true;
         }

         bInitializingNumreicFormatted = true;
         bBadQualityNumreicFormatted = true;
         return false;
      }

      private void QualityNumericFormatting(QualityFormatType qualityFormatType)
      {
         string outputString;
         // Writes the text only when NumericFormatting.QualityFormat produces a string for this
         // format and text width.
         if (NumericFormatting.QualityFormat(qualityFormatType, aaGlobalGraphicData.FormatStyleCollection,
                                             m_itextStyle.textFormatInfo, m_itextStyle.TextWidth, out outputString))
         {
            // m_requiresFormatting is turned off only for this write and then restored to its
            // previous value, not just set back to true.
            var requiresFormatting = m_itextStyle.m_requiresFormatting;
            m_itextStyle.m_requiresFormatting = false;
            m_itextStyle.Text = outputString;
            m_itextStyle.m_requiresFormatting = requiresFormatting;
         }
      }
      #endregion

      #region public methods
      /// <summary>
      /// apply expression value to graphic element
      /// </summary>
      private bool m_insideApplyFunction;

      /// <summary>
      /// A re-entrancy guard stops a nested Apply, for example one started by a text change, from
      /// running; the finally block always clears it. Each data type writes the text only if its
      /// change flag is set, and an unchanged value counts as success.
      /// </summary>
      public override void Apply()
      {
         if (m_insideApplyFunction)
         {
            // avoid re-entrant call to this function
            return;
         }

         m_insideApplyFunction = true;

         try
         {
            if (m_itextStyle != null)
            {
               if (m_graphicElement != null)
               {
                  // if its using its parents/inherited text element, the parent needs to apply the value for this to work
                  // properly if the parent is an string (anything but a double) the NAN will solve the issue.
                  if (m_graphicElement.m_useParentText == true)
                  {
                     // let the parents update the text
                     return;
                  }
               }

               Boolean bSuccess = false;
               Boolean bOrgKeepTextExpandable = true;
               bool expressionTypeInRange;
               // The element's expandable setting is saved here and restored after the write, so a
               // temporary change below does not last.
               bOrgKeepTextExpandable = m_itextStyle.m_expandable;

               if (m_graphicElement is aaText)
               {
                  aaText pText = m_graphicElement as aaText;
                  if (pText != null)
                  {
                     // if there is tiny width or height
                     // do not auto resize with any value which will be set later.
                     if (pText.m_baseRect.Width <= 0.5f || pText.m_baseRect.Height <= 0.5f)
                     {
                        m_itextStyle.m_expandable = false;
                     }
                  }
               }

               if (m_expression != null)
               {
                  int localeID = m_graphicElement.LocaleID;

                  if (m_animationDataType == aaAnimationDataType.String)
                  {
                     try
                     {
                        // Success needs only a non-null value. The text is rewritten only when the
                        // value has changed.
                        if (m_expression.m_expressionValue != null)
                        {
                           if (m_expression.m_expressionValueChanged)
                           {
                              m_itextStyle.Text = m_expression.m_expressionValue.String;
                           }
                           bSuccess = true;
                        }
                     }
                     catch
                     {
                        bSuccess = false;
                     }
                  }
                  else if (m_animationDataType == aaAnimationDataType.Analog)
                  {
                     try
                     {
                        // An unchanged value counts as success and writes nothing.
                        if (m_expression.m_expressionValueChanged)
                        {
                           // Check to perform number format
                           if (ProcessQualityNumreicFormatting())
                           {
                              // Reset the flag to process only the text once
                              m_expression.m_expressionValueChanged = false;

                              // change the expandable rectangle flag
                              m_itextStyle.m_expandable = bOrgKeepTextExpandable;
                              return;
                           }

                           expressionTypeInRange = m_expression.ExpressionType == aaExpressionType.Function ||
                                                   m_expression.ExpressionType == aaExpressionType.Reference;

                           if (expressionTypeInRange)
                           {
                              if (m_expression.m_expressionValue != null)
                              {
                                 aaDataType dataType = m_expression.m_expressionValue.DataType;

                                 if (dataType == aaDataType.Double)
                                 {
                                    m_itextStyle.DoubleText = m_expression.m_expressionValue.Double;
                                    bSuccess = true;
                                 }
                                 else if (dataType == aaDataType.Float)
                                 {
                                    m_itextStyle.FloatText = m_expression.m_expressionValue.Float;
                                    bSuccess = true;
                                 }
                                 else if (dataType == aaDataType.Integer || dataType == aaDataType.Boolean)
                                 {
                                    m_itextStyle.IntText = m_expression.m_expressionValue.Integer;
                                    bSuccess = true;
                                 }
                                 else
                                 {
                                    //try converting to double
                                    try
                                    {
                                       m_itextStyle.DoubleText = aaDataFormatting.ToDouble(m_itextStyle.FollowRegionSettings, m_expression.m_expressionValue);
                                       bSuccess = true;
                                    }
                                    catch
                                    {
                                       bSuccess = false;
                                    }
                                 }
                              }
                           }
                           else
                           {
                              //just an aaReal
                              try
                              {
                                 // A constant expression is read straight through its Double
                                 // accessor.
                                 if (m_expression.m_expressionValue != null)
                                 {
                                    m_itextStyle.DoubleText = m_expression.m_expressionValue.Double;
                                    bSuccess = true;
                                 }
                              }
                              catch
                              {
                                 bSuccess = false;
                              }
                           }
                        }
                        else
                        {
                           bSuccess = true;
                        }
                     }
                     catch
                     {
                        bSuccess = false;
                     }
                  }
                  else if (m_animationDataType == aaAnimationDataType.Discrete)
                  {
                     try
                     {
                        // A change in any of the three expressions rewrites the text. The boolean
                        // picks a message, and if that message has no value the main value's
                        // string is shown instead; for example, true with true message "Running"
                        // shows "Running".
                        if (m_expression.m_expressionValueChanged || m_falseMessage.m_expressionValueChanged || m_trueMessage.m_expressionValueChanged)
                        {
                           expressionTypeInRange = m_expression.ExpressionType == aaExpressionType.Function ||
                                                   m_expression.ExpressionType == aaExpressionType.Reference;

                           if (expressionTypeInRange)
                           {
                              try
                              {
                                 if (m_expression.m_expressionValue != null)
                                 {
                                    bool bData = m_expression.m_expressionValue.Boolean;
                                    if (m_itextStyle != null)
                                    {
                                       // Formatting is off while the message is written and is
                                       // then set to true, not restored to an earlier value.
                                       m_itextStyle.m_requiresFormatting = false;
                                       if (bData)
                                       {
                                          if (m_trueMessage != null && m_trueMessage.m_expressionValue != null)
                                          {
                                             m_itextStyle.Text = m_trueMessage.m_expressionValue.String;
                                          }
                                          else
                                          {
                                             m_itextStyle.Text = m_expression.m_expressionValue.String;
                                          }
                                       }
                                       else
                                       {
                                          if (m_falseMessage != null && m_falseMessage.m_expressionValue != null)
                                          {
                                             m_itextStyle.Text = m_falseMessage.m_expressionValue.String;
                                          }
                                          else
                                          {
                                             m_itextStyle.Text = m_expression.m_expressionValue.String;
                                          }
                                       }
                                       m_itextStyle.m_requiresFormatting = true;
                                    }
                                    bSuccess = true;
                                 }
                              }
                              catch
                              {
                                 bSuccess = false;
                              }
                           }
                           else
                           {
                              try
                              {
                                 if (m_expression.m_expressionValue != null)
                                 {
                                    bool bData = m_expression.m_expressionValue.Boolean;
                                    if (m_itextStyle != null)
                                    {
                                       m_itextStyle.m_requiresFormatting = false;
                                       if (bData)
                                       {
                                          if (m_trueMessage != null && m_trueMessage.m_expressionValue != null)
                                          {
                                             // For a constant main expression, the message's
                                             // configured ExpressionString is shown instead of its
                                             // evaluated value, but the message still needs a
                                             // non-null value to be chosen.
                                             m_itextStyle.Text = m_trueMessage.ExpressionString;
                                          }
                                          else
                                          {
                                             m_itextStyle.Text = m_expression.m_expressionValue.String;
                                          }
                                       }
                                       else
                                       {
                                          if (m_falseMessage != null && m_falseMessage.m_expressionValue != null)
                                          {
                                             m_itextStyle.Text = m_falseMessage.ExpressionString;
                                          }
                                          else
                                          {
                                             m_itextStyle.Text = m_expression.m_expressionValue.String;
                                          }
                                       }
                                       m_itextStyle.m_requiresFormatting = true;
                                    }
                                    bSuccess = true;
                                 }
                              }
                              catch
                              {
                                 bSuccess = false;
                              }
                           }
                        }
                        else
                        {
                           bSuccess = true;
                        }
                     }
                     catch
                     {
                        bSuccess = false;
                     }
                  }
                  else if (m_animationDataType == aaAnimationDataType.Time)
                  {
                     try
                     {
                        if (m_expression.m_expressionValueChanged)
                        {
                           // Only function and reference expressions that have a value are
                           // written. A changed constant leaves bSuccess false and leads to the
                           // trace log.
                           var expressionType = m_expression.ExpressionType;
                           if ((expressionType == aaExpressionType.Function ||
                                expressionType == aaExpressionType.Reference) &&
                               m_expression.m_expressionValue != null)
                           {
                              var expressionValueType = m_expression.m_expressionValue.DataType;

                              if (expressionValueType == aaDataType.Time)
                              {
                                 m_itextStyle.DateTimeText = m_expression.m_expressionValue.Time;
                                 bSuccess = true;
                              }
                              else if (expressionValueType == aaDataType.ElapsedTime)
                              {
                                 m_itextStyle.TimeSpanText = m_expression.m_expressionValue.ElapsedTime;
                                 bSuccess = true;
                              }
                              else if (expressionValueType == aaDataType.WideString ||
                                       expressionValueType == aaDataType.String)
                              {
                                 // A string in TimeSpan form is shown as MIN_DATETIME plus that
                                 // span. Any other string is parsed as a date with the user
                                 // default culture, and a parse failure throws, which the catch
                                 // below turns into no success.
                                 var strValue = m_expression.m_expressionValue.String;

                                 TimeSpan outTimeSpan = new TimeSpan(0);

                                 // Check if the string value is in proper TimeSpan format
                                 if (TimeSpan.TryParse(strValue, out outTimeSpan))
                                 {
                                    DateTime DateTimeSpan = MIN_DATETIME;

                                    DateTimeSpan = DateTimeSpan.Add(outTimeSpan);

                                    m_itextStyle.DateTimeText = DateTimeSpan;
                                 }
                                 else
                                 {
                                    m_itextStyle.DateTimeText = DateTime.Parse(strValue,
                                                                               aaData.UserDefaultCultureInfo);
                                 }

                                 bSuccess = true;
                              }
                           }
                        }
                        else
                        {
                           bSuccess = true;
                        }
                     }
                     catch
                     {
                        bSuccess = false;
                     }
                  }
                  else if (m_animationDataType == aaAnimationDataType.ElapsedTime)
                  {
                     try
                     {
                        if (m_expression.m_expressionValueChanged)
                        {
                           aaExpressionType expressionType = m_expression.ExpressionType;
                           if ((expressionType == aaExpressionType.Function ||
                                expressionType == aaExpressionType.Reference) &&
                               m_expression.m_expressionValue != null)
                           {
                              // ElapsedTime and both string types are all read through the
                              // ElapsedTime accessor. Any other data type is not written and
                              // leaves bSuccess false.
                              aaDataType dataType = m_expression.m_expressionValue.DataType;

                              if (dataType == aaDataType.ElapsedTime || dataType == aaDataType.String ||
                                  dataType == aaDataType.WideString)
                              {
                                 m_itextStyle.TimeSpanText = m_expression.m_expressionValue.ElapsedTime;
                                 bSuccess = true;
                              }
                           }
                        }
                        else
                        {
                           bSuccess = true;
                        }
                     }
                     catch
                     {
                        bSuccess = false;
                     }
                  }
                  else if (m_animationDataType == aaAnimationDataType.Name)
                  {
                     try
                     {
                        // A null value is a failure. Otherwise the name string is written only
                        // when changed, with the name-animation flag cleared and formatting off
                        // during the write.
                        if (m_expression.m_expressionValue != null)
                        {
                           // if expression value is changed, update the string
                           if (m_expression.m_expressionValueChanged)
                           {
                              m_itextStyle.m_isValueDisplayNameAnimationActive = false;
                              m_itextStyle.m_requiresFormatting = false;
                              m_itextStyle.Text = m_expression.m_expressionValue.String;
                              m_itextStyle.m_requiresFormatting = true;
                           }
                           bSuccess = true;
                        }
                        else
                        {
                           bSuccess = false;
                        }
                     }
                     catch
                     {
                        bSuccess = false;
                     }
                  }
               }

               // A failed conversion is only traced and never thrown; the next data change gets
               // another chance to write the text.
               if (!bSuccess)
               {
                  // if data doesn't convert - just skip it
                  // chances are there is no value yet and things will fix themselves later on in the future
                  if (m_graphicElement != null)
                  {
                     ElleLix.Diagnostics.Logger.LogTrace(String.Format("'{0}.{1}': Unable to do the data conversion. A data change occured but the animation did not process the data"
                        , m_graphicElement.Name, GetType().FullName));
                  }
                  else
                  {
                     ElleLix.Diagnostics.Logger.LogTrace(String.Format("'{0}': Unable to do the data conversion. A data change occured but the animation did not process the data"
                        , GetType().FullName));
                  }
               }

               if (m_expression != null)
               {
                  // Only the main expression's flag is cleared here, while the message flags keep
                  // whatever value they had.
                  m_expression.m_expressionValueChanged = false;
               }

               // change the expandable rectangle flag
               if (m_itextStyle != null)
               {
                  m_itextStyle.m_expandable = bOrgKeepTextExpandable;
               }
            }
         }
         finally
         {
            m_insideApplyFunction = false;
         }
      }

      /// <summary>
      /// Logs the exception, naming the element when there is one, then marks each non-null data
      /// source status of the expression as bad quality with a Failed category. Any exception
      /// raised inside is swallowed, so the method never throws.
      /// </summary>
      private void OutputErrorMessage(ref aaGraphicElement l_graphicElement, ref aaExpression l_expression, Exception e)
      {
         try
         {
            if (l_graphicElement != null)
            {
               ElleLix.Diagnostics.Logger.LogError(String.Format("Error: '{0}.{1}' failed for the following reason: '{2}'"
                  , l_graphicElement.Name, GetType().FullName, e.ToString()));
            }
            else
            {
               ElleLix.Diagnostics.Logger.LogError(String.Format("Error: '{0}' failed for the following reason: '{1}'"
                  , GetType().FullName, e.ToString()));
            }

            if (l_expression.DataSourceValueStatus != null)
            {
               int dsStatusLength = l_expression.DataSourceValueStatus.Length;
               for (int iStatus = 0; iStatus < dsStatusLength; iStatus++)
               {
                  if (l_expression.DataSourceValueStatus[iStatus] != null)
                  {
                     l_expression.DataSourceValueStatus[iStatus].Quality.OpcQuality = (OpcQualityMask)OpcQualityMasks.QualityBad;
                     l_expression.DataSourceValueStatus[iStatus].Status.Category = aaDataStatusCategory.Failed;
                  }
               }
            }
         }
         catch
         {
            // Never Fail
         }
      }
      #endregion

      #region support functions for graphic cop
      /// <summary>
      /// setup a simple test code animation
      /// </summary>
      /// <param name="p_tagString">graphic cop tag string</param>
      public override void SetupTestCode(string p_tagString)
      {
         // Makes the animation enabled and active with the given tag as its expression, for
         // String, Analog, Time and Discrete only. Discrete also gets constant "TRUE" and "FALSE"
         // messages. Name, ElapsedTime and Undefined keep their existing expression.
         if (m_expression == null)
         {
            m_expression = new aaExpression();
         }

         this.m_animationState = aaAnimationState.Enabled;
         this.IsActive = true;

         if (m_animationDataType == aaAnimationDataType.String ||
             m_animationDataType == aaAnimationDataType.Analog ||
             m_animationDataType == aaAnimationDataType.Time)
         {
            if (m_expression != null)
            {
               m_expression.ExpressionString = p_tagString;
            }
         }
         else if (m_animationDataType == aaAnimationDataType.Discrete)
         {
            if (m_expression != null)
            {
               m_expression.ExpressionString = p_tagString;
            }
            if (m_trueMessage == null)
            {
               m_trueMessage = new aaExpression();
            }
            if (m_trueMessage != null)
            {
               m_trueMessage.SetCompiledConstant("TRUE");
            }
            if (m_falseMessage == null)
            {
               m_falseMessage = new aaExpression();
            }
            if (m_falseMessage != null)
            {
               m_falseMessage.SetCompiledConstant("FALSE");
            }

         }
      }
      #endregion
   }
}
