/*
 * Implements a push-button animation that, on mouse or key down and up, writes a value to the
 * first data source of a configured attribute expression, with the write chosen by the configured
 * action and data type. The configuration is three aaExpression fields plus a few flags, which are
 * saved and restored in binary and XML form; the static Supports* helpers decide which value
 * expressions and options apply to each action. At run time Startup and OnShow subscribe and
 * register the expressions. Execute then calls Evaluate to refresh the ok-to-process flags and
 * dispatches to a Send helper, which fills m_dataValue and calls WriteData. A WinForms timer
 * repeats the down action while the button is held.
 */
using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.GraphicLibrary.Common;


namespace ElleLix.Visualization.GraphicLibrary
{
	/// <summary>
	/// A small aaAnimation derivative:  aaPushButtonAnimation, handles specific push-button logic
	/// for aaGraphicsElements which have a new, unique set of functionality requirements
	/// in this new version of AA GraphicsDesigner and Client.
	/// </summary>
	public class aaPushButtonAnimation : aaAnimation 
	{
        #region Class members variables

		/// <summary>
		/// Decides which write Execute makes on each edge. Through SupportsValue1Expression and
		/// SupportsValue2Expression it also decides which value expressions are exposed, saved,
		/// subscribed and validated.
		/// </summary>
		protected aaPushButtonAction m_pushButtonAction;
		/// <summary>
		/// The write target: every Send helper writes to its m_dataSourceList[0]. The DataType of
		/// its current value also decides which accessor LoadValue, CompareValues and
		/// CalculateValues use on the value expressions.
		/// </summary>
		protected aaExpression m_attribute;
		/// <summary>
		/// Value1 is pushed on a Direct press and a Reverse release, by Set, and by Toggle when the
		/// attribute does not already equal it. It is also the second operand (B) of the math
		/// actions, applied to the attribute's current value.
		/// </summary>
		protected aaExpression m_value1;
		/// <summary>
		/// Value2 is pushed on a Direct release and a Reverse press, by Reset for non-Discrete
		/// data, and by Toggle when the attribute currently equals Value1.
		/// </summary>
		protected aaExpression m_value2;

		/// <summary>
		/// When set, a successful down write starts m_continuouslyTransmitTimer, which replays the
		/// down action every m_continuouslyTransmitOnButtonDownDelay milliseconds until release.
		/// </summary>
		protected bool m_continuouslyTransmitOnButtonDown;
		/// <summary>
		/// Copied into the timer's Interval only when Execute first creates the timer. Changing it
		/// later has no effect until InternalDispose has released the timer and a new one is
		/// created.
		/// </summary>
		protected int m_continuouslyTransmitOnButtonDownDelay;

		/// <summary>
		/// For Toggle, Set, Reset and the math actions, this moves the write from the down edge to
		/// the up edge. Direct and Reverse write on both edges and ignore it.
		/// </summary>
		protected bool m_transmitValueOnButtonRelease;

		/// <summary>
		/// Set by Evaluate from m_attribute.ValidateDataSources. Execute does no writes at all
		/// while it is false.
		/// </summary>
		private bool m_okToProcess;
		/// <summary>
		/// Evaluate first resets these two flags to true and then validates only the expressions
		/// the action supports on non-Discrete data. A flag for an unused expression therefore
		/// stays true after Evaluate.
		/// </summary>
		private bool m_value1OkToProcess;
		private bool m_value2OkToProcess;

		/// <summary>
		/// Tracks whether the timer was started. TimerEventHandler only replays while it is true,
		/// and Execute only calls Start when it is false, so the timer's own Execute(true) calls do
		/// not restart it.
		/// </summary>
		private bool m_continuouslyTransmitTimerRunning;
		private System.Windows.Forms.Timer m_continuouslyTransmitTimer;

		/// <summary>
		/// Reusable write buffer, created on first use by each Send helper, overwritten on every
		/// write and disposed in InternalDispose.
		/// </summary>
		private aaData m_dataValue;
		/// <summary>
		/// -1 means no String toggle has recorded a locale yet. Together with m_lastPushedValue1 it
		/// lets SendToggledAttributeValue see that the attribute still holds Value1 text pushed
		/// under an earlier locale.
		/// </summary>
		private int m_currentLocale = -1;
		private string m_lastPushedValue1 = String.Empty;		// Used to track last pushed value1 for tog_String.

		/// <summary>
		/// XML layout used by the Save and Load overloads: an element named after AnimationDataType
		/// holds the attribute, then &lt;Send Action=".." OnRelease=".."&gt;. Inside Send sit an
		/// optional &lt;WhilePressed DelayMilliSeconds=".."/&gt; and &lt;Value1&gt;/&lt;Value2&gt;
		/// elements.
		/// </summary>
		const string m_xmlAttr_Action = "Action";
		const string m_xmlElement_Send = "Send";
		const string m_xmlElement_Value1 = "Value1";
		const string m_xmlElement_Value2 = "Value2";
		const string m_xmlElement_WhilePressed = "WhilePressed";
		const string m_xmlAttr_DelayMilliSeconds = "DelayMilliSeconds";
		const string m_xmlAttr_SendOnRelease = "OnRelease";

        #endregion

        #region Constructors/Destructors

		/// <summary>
		/// Constructor
		/// </summary>
		internal aaPushButtonAnimation(aaGraphicElement graphicElement)
            : base( graphicElement )
		{
            // Gives a new instance non-null expressions and the default flags. Evaluate, the XML
            // load and several other paths dereference m_attribute, m_value1 and m_value2 without
            // null checks.
            SetDefaultValues();
		}

        /// <summary>
        /// Set the initial values for all the class's variables
        /// </summary>
        private void SetDefaultValues()
        {
            // The attribute is expected to be an attribute reference and the values constants.
            // Compile switches the values to Expression for Analog data, and ResyncLocale treats
            // any value not expected as Constant as non-localizable.
            m_attribute = new aaExpression();
            m_attribute.ExpectedExpressionType = aaExpressionType.Attribute;

            m_value1 = new aaExpression();
            m_value1.ExpectedExpressionType = aaExpressionType.Constant;

            m_value2 = new aaExpression();
            m_value2.ExpectedExpressionType = aaExpressionType.Constant;

			// The defaults are a Direct action with no release-time write and no repeating, plus a
			// 1000 ms repeat delay that is used only if repeating is later turned on.
			m_pushButtonAction = aaPushButtonAction.Direct;

			m_continuouslyTransmitOnButtonDown = false;
			m_continuouslyTransmitOnButtonDownDelay = 1000;			//default as miliseconds
			m_transmitValueOnButtonRelease = false;

			m_continuouslyTransmitTimerRunning = false;

			// Both value flags stay false until the first Evaluate, so a Send helper called before
			// Evaluate would refuse to load a value.
			m_value1OkToProcess = false;
			m_value2OkToProcess = false;

        }

		/// <summary>
		/// Create a new animation of this type
		/// </summary>
		/// <returns>New animation</returns>

        protected override aaAnimation CreateAnimation()
        {
            // Returns a new instance bound to the same graphic element. It carries the defaults
            // from SetDefaultValues and copies none of this instance's configuration.
            return new aaPushButtonAnimation(m_graphicElement); 
        }



		/// <summary>
		/// The finalizer only reports the runtime type through aaVisLogger.LogDisposeError. It
		/// releases none of the members itself.
		/// </summary>
		~aaPushButtonAnimation()
		{
			aaVisLogger.LogDisposeError( GetType() ); 

		}

		/// <summary>
		///  IDispose override for disposing member variables that might 
		///	 hang on to resources
		/// </summary>
		public override void Dispose()  
		{

            // Interesting logic, see the documentation for the Finalize method in MSDN.
            // Basically, be very carful as the finalize method is curently being run, the
            // finalizable objects (such as graphicsc or even the graphic control) may be
            // partially or fully garbage collected.

            InternalDispose();

            // InternalDispose runs first, so the expressions, timer and data buffer of this class
            // are released before the base class does its own cleanup.
            base.Dispose();

		}

        /// <summary>
        /// Called by Dispose() and ClearConfigurationAndResetDefaultValues().  Cleanup all unmanaged member data.
        /// </summary>
        private void InternalDispose()
        {
            // Each member is disposed and then nulled, so a second call finds nulls and skips
            // them. ClearConfigurationAndResetDefaultValues depends on SetDefaultValues running
            // afterwards to recreate the expressions.
            if (m_attribute != null) { m_attribute.Dispose(); m_attribute = null; }
            if (m_value1 != null) { m_value1.Dispose(); m_value1 = null; }
            if (m_value2 != null) { m_value2.Dispose(); m_value2 = null; }

			// The timer is stopped and its Tick handler detached before Dispose, so no further
			// TimerEventHandler call reaches this object. Nulling it makes the next repeating
			// press create a new timer that picks up the current delay.
			if (m_continuouslyTransmitTimer != null)
			{
				m_continuouslyTransmitTimer.Stop();
				m_continuouslyTransmitTimer.Tick -= new EventHandler(TimerEventHandler);
				m_continuouslyTransmitTimer.Dispose();
				m_continuouslyTransmitTimer = null;
			}

			if (m_dataValue != null) { m_dataValue.Dispose(); m_dataValue = null; }
        }

        #endregion

        #region Public Properties

		/// <summary>
		/// Returning true for mouse, keyboard and mouse-down support lets the container route these
		/// events to the OnMouse* and OnKey* overrides below, all of which end in Execute.
		/// </summary>
		public override bool SupportsMouseEvents
		{
			get
			{
				return true;
			}
		}

		public override bool SupportsKeyboardEvents
		{
			get
			{
				return true;
			}
		}

		public override string DescriptionText
		{
			get 
			{
				// Builds the text piece by piece: the base text and a space, then either a
				// no-attribute notice or the attribute description. After that come the action,
				// any release or repeat note (only when the data type is not None), and the
				// shortcut-key sentence.
				string descriptionText = base.DescriptionText 
					+ aaGraphicLibraryResource.GetString("Animation.Space");

				if (   null == Attribute 
					|| Attribute.ExpressionString.Length <= 0 )
				{
					descriptionText += aaGraphicLibraryResource.GetString("Animation.NoConfgAttr")
						+ aaGraphicLibraryResource.GetString("Animation.Dot");
				}
				else
				{
					descriptionText +=  aaGraphicLibraryResource.GetString("Animation.ConfgFor") 
						+ aaGraphicLibraryResource.GetString("Animation.Space");
					// Only Analog and Discrete get a type label. For a String animation the text
					// goes straight from the configured-for phrase to the quoted expression
					// string.
					if (AnimationDataType == aaAnimationDataType.Analog)
						descriptionText += aaGraphicLibraryResource.GetString("Animation.AnalogAttr") + ": ";
					else if (AnimationDataType == aaAnimationDataType.Discrete)
						descriptionText += aaGraphicLibraryResource.GetString("Animation.DiscreteAttr") + ": ";
					descriptionText += "\"" + Attribute.ExpressionString + "\""
						+ aaGraphicLibraryResource.GetString("Animation.Dot");
				}

				if (AnimationDataType != aaAnimationDataType.None)
				{
					descriptionText += aaGraphicLibraryResource.GetString("Animation.Space") 
						+ String.Format(aaGraphicLibraryResource.GetString("Animation.ActionType")
							, GetResourceString(m_pushButtonAction));

								
					// If both flags are set, only the release note appears. The repeat note is
					// formatted with the delay, for example 500 for a half-second repeat.
					if (TransmitValueOnButtonRelease == true)
					{
						descriptionText 
							+= aaGraphicLibraryResource.GetString("Animation.Space") 
							+ aaGraphicLibraryResource.GetString("Animation.TransmitValueOnButtonRelease");
					}
					else if (ContinuouslyTransmitOnButtonDown == true)
					{
						descriptionText 
							+= aaGraphicLibraryResource.GetString("Animation.Space") 
							+ String.Format(aaGraphicLibraryResource.GetString("Animation.TransmitValueContinuously")
							, ContinuouslyTransmitOnButtonDownDelay);
					}

				}



				// A configured key is shown by its Keys.ToString name in quotes, for example "F5".
				if (ShortcutKey == Keys.None)
				{
					descriptionText += aaGraphicLibraryResource.GetString("Animation.Space") 
						+ aaGraphicLibraryResource.GetString("Animation.NoShortCutKey")
						+ aaGraphicLibraryResource.GetString("Animation.Dot");
				}
				else
				{
					descriptionText += aaGraphicLibraryResource.GetString("Animation.Space") 
						+ aaGraphicLibraryResource.GetString("Animation.YesShortCutKey");
					descriptionText
						+= " \"" + ShortcutKey.ToString() + "\" " 
						+ aaGraphicLibraryResource.GetString("Animation.Keys")
						+ aaGraphicLibraryResource.GetString("Animation.Dot");
				}

				return descriptionText;
			}
		}

        public override bool SupportsMouseDownEvents
        {
            get
            {
                return true;
            }
        }

		/// <summary>
		/// Each setter calls MarkContainerAsModified before storing, even when the new value equals
		/// the old one, so loading through these properties also marks the container modified.
		/// </summary>
		public aaPushButtonAction PushButtonAction
		{
			get
			{
				return m_pushButtonAction;
			}

			set
			{
				MarkContainerAsModified();
				m_pushButtonAction = value;
			}
		}

		internal aaExpression Attribute
		{
			get
			{
				return m_attribute;
			}

			set
			{
				MarkContainerAsModified();
				// The replaced expression is disposed, so a caller must not keep using the old
				// object after assigning a new one.
				if (m_attribute != null)
				{
					m_attribute.Dispose();
				}
				m_attribute = value;
			}
		}

		internal aaExpression Value1
		{
			get
			{
				return m_value1;
			}

			set
			{
				MarkContainerAsModified();
				m_value1 = value;
			}
		}

		public aaExpression Value2
		{
			get
			{
				return m_value2;
			}

			set
			{
				MarkContainerAsModified();
				m_value2 = value;
			}
		}

		public bool ContinuouslyTransmitOnButtonDown
		{
			get
			{
				return m_continuouslyTransmitOnButtonDown;
			}

			set
			{
				MarkContainerAsModified();
				m_continuouslyTransmitOnButtonDown = value;
			}
		}
			
		public int ContinuouslyTransmitOnButtonDownDelay
		{
			get
			{
				return m_continuouslyTransmitOnButtonDownDelay;
			}

			set
			{
				MarkContainerAsModified();
				m_continuouslyTransmitOnButtonDownDelay = value;
			}
		}

		public bool TransmitValueOnButtonRelease
		{
			get
			{
				return m_transmitValueOnButtonRelease;
			}

			set
			{
				MarkContainerAsModified();
				m_transmitValueOnButtonRelease = value;
			}
		}

        /// <summary>
        /// Discrete data exposes only the attribute. Otherwise Direct and Toggle expose attribute,
        /// Value1 and Value2; Set and the four math actions expose attribute and Value1; Reverse
        /// and Reset expose only the attribute.
        /// </summary>
        public override aaExpression[] Expressions
        {
            get 
            {
				if (AnimationDataType == aaAnimationDataType.Discrete)
					return new aaExpression[] { Attribute };
				else if ( SupportsValue1Expression( m_pushButtonAction ) 
					&& SupportsValue2Expression( m_pushButtonAction ) )
					return new aaExpression[] { Attribute, Value1, Value2 };
				else if ( SupportsValue1Expression( m_pushButtonAction ) )
					return new aaExpression[] { Attribute, Value1 };
				else 
					return new aaExpression[] { Attribute };
            }
        }

		public override string DisplayName
		{
			get
			{
				return aaGraphicLibraryResource.GetString("PushButtonAnimation");
			}
		}

		public override aaAnimationType Type
		{
			get
			{
				return aaAnimationType.PushButton;
			}
		}

		internal override bool HasLocalizableText
		{
			get
			{
				// True only for String animations with a localizable value expression that the
				// action uses. For example, Set with a localizable Value1 gives true, while Reset
				// gives false, because Reset uses neither value for this check.
				if (AnimationDataType == aaAnimationDataType.String)
				{
					if ((SupportsValue1Expression(m_pushButtonAction) && m_value1.IsLocalizable) ||
						(SupportsValue2Expression(m_pushButtonAction) && m_value2.IsLocalizable))
						return true;
				}
				return false;
			}
		}

        #endregion

        #region Public Methods

		/// <summary>
		/// Clear config.  
		/// </summary>
        public override void ClearConfigurationAndResetDefaultValues()
        {
            // We override this method so that we can blow away the gdi+ resources in our derived classes

            InternalDispose();

            // Set the initial values for all the class's variables
            SetDefaultValues();

            // The order matters: the old expressions, timer and buffer are released before
            // SetDefaultValues replaces them, and only then is the base configuration cleared.
            base.ClearConfigurationAndResetDefaultValues();

        }

        /// <summary>
        /// This is an override for aaGraphicAttribute to do the compilation of
        /// the script.
        /// </summary>
        /// <param name="compiler">The compiler that will be compiling the scripts</param>
        /// <param name="graphicAttrs">This is the original object, for our purposes, you won't use this, 
        /// but in case one wants to overload this routine themselves in a different implementation,
        /// this object can aid in the determination of certain boolean settings about the target
        /// aaGraphicAttribute.</param>
        /// <param name="ignoreConstants">Same a previous.  Allows you to call this overload in a -
        /// different way than the original.</param>
        /// <param name="compiledData">Stores the byte codes for the run-time executable</param>
        /// <returns>Returns true if succesfull, false otherwise.</returns>
        public override bool Compile( aaExpressionClientScriptCompiler compiler
									 ,aaGraphicElement graphicAttrs
									 ,bool ignoreConstants
									 ,aaCompiledData compiledData)
		{
			// A None data type is reported as not configured, but only when an Errors list is
			// supplied. It is marked as an error and returns false without compiling anything.
			if (AnimationDataType == aaAnimationDataType.None)
			{
				if (compiledData.Errors != null)
				{
					string errorString = String.Format
						(aaGraphicLibraryResource.GetString("Animation.NotConfigured"), Type.ToString());
					compiledData.Errors.Add( FormatErrorMessage(errorString) );
				}
				m_hasErrors = true;
				return false;
			}

			// The animation must have a dataType of 'Analog' if the actual value1 or value2 types
			// are analog - so that the auto-cast support in the expression compiler doesn't kick
			// in if the value is type String.
			// Case: The actual data type is analog but the expression data type is double.

			if (AnimationDataType == aaAnimationDataType.Analog)
			{
				// This change stays on the expressions after Compile returns. As a side effect,
				// ResyncLocale will then treat the values of an Analog animation as
				// non-localizable.
				m_value1.ExpectedExpressionType = aaExpressionType.Expression;
				m_value2.ExpectedExpressionType = aaExpressionType.Expression;
			}
			
			// The base compile result comes first. The float range checks below can only turn a
			// success into a failure, never the reverse.
			bool bSuccess = base.Compile(compiler, graphicAttrs, ignoreConstants, compiledData);

			// Need to check if the value1/value2 constants are out of range for floats
			if (AnimationDataType == aaAnimationDataType.Analog)
			{
				// A literal Value1 is test-read as a float. An overflow is reported as too small
				// when the literal starts with "-" (for example "-1e40" gives FloatTooSmall with
				// float.MinValue) and as too large otherwise; any other exception gives
				// MustBeFloat.
				if (SupportsValue1Expression(m_pushButtonAction) && m_value1.ExpressionType == aaExpressionType.Literal)
				{
					try
					{
						float temp = m_value1.ExpressionValueAsFloat;
					}
					catch (Exception e)
					{
						string errorStr;
						if (e is System.OverflowException)
						{
							if (m_value1.ExpressionValueAsString.IndexOf("-") == 0)
								errorStr = FormatErrorMessage(String.Format(aaGraphicLibraryResource.GetString("FloatTooSmall"), float.MinValue));
							else
								errorStr = FormatErrorMessage(String.Format(aaGraphicLibraryResource.GetString("FloatTooLarge"), float.MaxValue));
						}
						else
							errorStr = FormatErrorMessage(aaGraphicLibraryResource.GetString("MustBeFloat"));

						// Without an Errors list, the message is stored on the expression itself
						// through ErrorString. In both cases the compile fails.
						if (compiledData.Errors != null)
							compiledData.Errors.Add(errorStr);
						else
						{
							m_value1.ErrorString = errorStr;
						}
						bSuccess = false;
					}

				}

				// Same literal float check as for Value1, applied to Value2 when the action uses
				// it.
				if (SupportsValue2Expression(m_pushButtonAction) && m_value2.ExpressionType == aaExpressionType.Literal)
				{
					try
					{
						float temp = m_value2.ExpressionValueAsFloat;
					}
					catch (Exception e)
					{
						string errorStr;
						if (e is System.OverflowException)
						{
							if (m_value2.ExpressionValueAsString.IndexOf("-") == 0)
								errorStr = FormatErrorMessage(String.Format(aaGraphicLibraryResource.GetString("FloatTooSmall"), float.MinValue));
							else
								errorStr = FormatErrorMessage(String.Format(aaGraphicLibraryResource.GetString("FloatTooLarge"), float.MaxValue));
						}
						else
							errorStr = FormatErrorMessage(aaGraphicLibraryResource.GetString("MustBeFloat"));

						if (compiledData.Errors != null)
							compiledData.Errors.Add(errorStr);
						else
						{
							m_value2.ErrorString = errorStr;
						}
						bSuccess = false;
					}

				}
			}

			// m_hasErrors keeps the combined outcome of the base compile and both range checks.
			m_hasErrors = !bSuccess;
			return bSuccess;
		}

		/// <summary>
		/// Called from GraphicObjectWrapper::SetLocalzedText.  This method sets the localized text evaluated
		/// at runtime (no MX) or at design-time if configure in the text wizard.
		/// </summary>
		/// <param name="translationItem">The container that we store the localized text dumps into</param>
		internal override void SetLocalizedText(aaLocalizedElementLocale translationItem)
		{
			// Only set this if animation data type is string (the actual attribute is string).  Otherwise, 
			//	the value wizard is different.
			if (AnimationDataType != aaAnimationDataType.String)
				return;

			// Nothing is applied when the locale has no push-button entry, when the element has no
			// container (a stand-alone graphic), or when the entry holds no values.
			aaPushButtonAnimationLocalizations localizedItem = translationItem[aaLocalizedElementTypes.PushButtonAnimation] as aaPushButtonAnimationLocalizations;
			if (localizedItem == null)
				return;

			// Check if this is a stand alone graphic.  Return if so.
			if (m_graphicElement.m_container == null || localizedItem.Values.Count == 0)
				return;

			object elem;	
			string sText;

			// A null value expression is replaced with a new one so that IsLocalizable can be
			// read. The same is done for Value2 below.
			if (m_value1 == null)
				m_value1 = new aaExpression();

			// Check if value1 is localizable
			if (m_value1.IsLocalizable)
			{
				// Update value1 with localized text
				elem = localizedItem.GetValue( aaPushButtonAnimationLocalizedTypes.Value1 );
				// Cast to aaStringType so we can get at the actual string itself.    
				aaStringType locText = (aaStringType) elem;
				// The stored entry must be an aaStringType. A null or different object makes the
				// cast or the Value read throw here.
				sText = locText.Value;

				// In a container running in Runtime mode, the text becomes both the expression
				// string and the compiled constant. Otherwise only the compiled constant changes
				// and the animation is re-evaluated; Apply has an empty body in this class, so
				// that step refreshes only the ok flags.
				if (m_graphicElement.m_container != null && m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
				{
					// We are IN a container, so design time is possible.
					// Store the resultant string as the expression, in addition to
					// storing it as the a constant compiled value.

					m_value1.ExpressionString = sText;
					m_value1.SetCompiledConstant(sText);
				}
				else // No container or in design -mode -- Evaluate appropriately
				{
					m_value1.SetCompiledConstant(sText);
					m_attribute.m_expressionValueChanged = true;
					switch( Evaluate() )
					{
                        case aaDataValueUpdateStatus.NoChange:
                        break;
					    case aaDataValueUpdateStatus.Error:
                            // Do nothing
					    break;
					    default:
                            // Some answer, so apply attribute to element.
                            Apply();
                        break;
                    }
				}
			}

			// Value2 follows the same steps as Value1, using its own localized entry.
			if (m_value2 == null)
				m_value2 = new aaExpression();

			// Check if value2 is localizable
			if (m_value2.IsLocalizable)
			{
				// Update value2 with localized text
				elem = localizedItem.GetValue( aaPushButtonAnimationLocalizedTypes.Value2 );
				// Cast to aaStringType so we can get at the actual string itself.    
				aaStringType locText = (aaStringType) elem;
				sText = locText.Value;
				
				if (m_graphicElement.m_container != null && m_graphicElement.m_container.DesignMode == aaDesignMode.Runtime)
				{
					// We are IN a container, so design time is possible.
					// Store the resultant string as the expression, in addition to
					// storing it as the a constant compiled value.
					
					m_value2.ExpressionString = sText;
					m_value2.SetCompiledConstant(sText);
				}
				else // No container or in design -mode -- Evaluate appropriately
				{
					m_value2.SetCompiledConstant(sText);
					m_attribute.m_expressionValueChanged = true;
					switch( Evaluate() )
					{
						case aaDataValueUpdateStatus.NoChange:
							break;
						case aaDataValueUpdateStatus.Error:
							// Do nothing
							break;
						default:
							// Some answer, so apply attribute to element.
							Apply();
							break;
					};
				}
			}
		}
		
		/// <summary>
		/// Called from GraphicObjectWrapper::GetLocalzedText.  This method adds the current localizable
		/// strings to the LocalizedElement container passed in.
		/// </summary>
		/// <param name="translationItem">The container that we're adding Localizable Text to.</param>
		internal override void GetLocalizedText(aaLocalizedElementLocale translationItem)
		{
			// Only set this if animation data type is string (the actual attribute is string).  Otherwise, 
			//	the value wizard is different.
			if (AnimationDataType != aaAnimationDataType.String)
				return;

			aaPushButtonAnimationLocalizations localizedItem = translationItem[aaLocalizedElementTypes.PushButtonAnimation] as aaPushButtonAnimationLocalizations;
			if (localizedItem == null)
				return;

			// Unlike HasLocalizableText, this copies each localizable value's expression string
			// whether or not the current action uses that value.
			if (m_value1.IsLocalizable)
			{
				localizedItem.SetValue(aaPushButtonAnimationLocalizedTypes.Value1, m_value1.ExpressionString);
			}
			if (m_value2.IsLocalizable)
			{
				localizedItem.SetValue(aaPushButtonAnimationLocalizedTypes.Value2, m_value2.ExpressionString);
			}
		}

		/// <summary>
		/// Saves animation-specific information to a file stream.  Will be appended to the end of the stream.
		/// </summary>
		/// <param name="writer">The stream writer.</param>
		public override void Save( BinaryWriter writer )
		{
			// Binary layout: base data, action as int, attribute, release flag, continuous flag,
			// delay as int, Value1 and Value2 unless Discrete, and shortcut key as int.
			// LoadLatestVersion reads in exactly this order, so any change must be made on both
			// sides.
			base.Save( writer );

			writer.Write( (int) m_pushButtonAction );

			if ( m_attribute != null )
			{
				m_attribute.Save( writer );
			}

			writer.Write( m_transmitValueOnButtonRelease );
			writer.Write( m_continuouslyTransmitOnButtonDown );
			writer.Write( m_continuouslyTransmitOnButtonDownDelay );

			// LoadLatestVersion makes the same Discrete test at the same point, so both sides must
			// see the same AnimationDataType there or the following fields are misread.
			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				if ( m_value1 != null )
					m_value1.Save( writer );

				if ( m_value2 != null )
					m_value2.Save( writer );
			}

			writer.Write( (int)m_shortcutKey );
		}

		/// <summary>
		/// Load data from a binary file.  
		/// </summary>
		/// <param name="reader"></param>
		/// <param name="graphicVersion">Stream data version use for version-specific processing</param>
		/// <param name="compiledBinaries">parameter is used for old compiled binaries</param>
		public override void Load( BinaryReader reader, uint graphicVersion, aaCompiledBinaries compiledBinaries)
		{
			// Stream format changed for versions newer than 71
			if (graphicVersion >= 72u)
				LoadLatestVersion( reader, graphicVersion, compiledBinaries);
			else if (graphicVersion >= 39u)
				LoadVersion71( reader, graphicVersion);
		}

		/// <summary>
		/// Load Latest Version
		/// </summary>
		private void LoadLatestVersion( BinaryReader reader, uint graphicVersion, aaCompiledBinaries compiledBinaries)
		{
			// Used for stream versions 72 and up. Versions 39 to 71 go to LoadVersion71, and below
			// 39 nothing of this class is read.
			base.Load( reader, graphicVersion, compiledBinaries);

			// The stored int is cast to the enum without a range check, so an unknown number is
			// kept as is. Such a value matches no case in Execute and writes nothing.
			m_pushButtonAction = (aaPushButtonAction)reader.ReadInt32();

			if (m_attribute != null)
				m_attribute.Load( reader, graphicVersion, compiledBinaries);

			m_transmitValueOnButtonRelease = reader.ReadBoolean();
			m_continuouslyTransmitOnButtonDown = reader.ReadBoolean();
			m_continuouslyTransmitOnButtonDownDelay = reader.ReadInt32();

			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				if (m_value1 != null)
					m_value1.Load( reader, graphicVersion, compiledBinaries);

				if (m_value2 != null)
					m_value2.Load( reader, graphicVersion, compiledBinaries);
			}

			m_shortcutKey = (Keys)reader.ReadInt32();
		}

		/// <summary>
		/// Reads the older layout, which begins with a legacy button type and has an extra
		/// value-type int before the values. It has no compiled binaries, so null is passed on.
		/// </summary>
		private void LoadVersion71( BinaryReader reader, uint graphicVersion)
		{
			base.Load( reader, graphicVersion, null);

			// In older versions the first value was the data type of the animation.
			// We used to have 4 values (in enum aaPushButtonTypeDeprecated):
			//		None;Analog;Discrete;Message
			// Read in the old enum aaPushButtonType and translate it.  
			aaPushButtonTypeDeprecated oldPushButtonType = (aaPushButtonTypeDeprecated)reader.ReadInt32();
			// Only Analog and Discrete map directly. Any other legacy value leaves
			// m_animationDataType as it was, and it may still become String through the value type
			// read below.
			switch (oldPushButtonType)
			{
				case aaPushButtonTypeDeprecated.Analog:
					m_animationDataType = aaAnimationDataType.Analog;
					break;
				case aaPushButtonTypeDeprecated.Discrete:
					m_animationDataType = aaAnimationDataType.Discrete;
					break;
			}
			m_pushButtonAction = (aaPushButtonAction)reader.ReadInt32();

			if (m_attribute != null)
				m_attribute.Load( reader, graphicVersion, null);

			m_transmitValueOnButtonRelease = reader.ReadBoolean();
			m_continuouslyTransmitOnButtonDown = reader.ReadBoolean();
			m_continuouslyTransmitOnButtonDownDelay = reader.ReadInt32();

			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				// The stored number is one less than the aaDataType value, so 1 is added first.
				// For example, a stored s gives aaDataType s+1, and a stored -2 gives -1, which is
				// skipped. A String result turns the animation into a String animation.
				int nTempType = 1 + reader.ReadInt32();
				if (nTempType != -1)
				{
					aaDataType valueType = (aaDataType)nTempType;
					if (valueType == aaDataType.String)
						m_animationDataType = aaAnimationDataType.String;
				}

				if (m_value1 != null)
					m_value1.Load( reader, graphicVersion, null);

				if (m_value2 != null)
					m_value2.Load( reader, graphicVersion, null);
			}

			m_shortcutKey = (Keys) reader.ReadInt32();
		}


		/// <summary>
		/// Resync Locale data from given element to output file.  
		/// Synchronization is done to ensure all locales have information for all strings.
		/// </summary>
		/// <param name="element">The container that we're adding Localizable Text to.</param>
		internal override void ResyncLocale(aaLocalizedElement element)
		{
			// For every locale, entries that cannot be localized are removed: Value1 and Value2
			// are kept only when the animation is String and the value is still expected to be a
			// Constant.
			foreach (KeyValuePair<int, aaLocalizedElementLocale> pair in element.Values)
			{
				aaLocalizedElementLocale translationItem = pair.Value;
				aaPushButtonAnimationLocalizations localizedItem = translationItem[aaLocalizedElementTypes.PushButtonAnimation] as aaPushButtonAnimationLocalizations;
				if (localizedItem != null)
				{
					// Check if can't be localized and remove from container if so.
					if (m_value1.ExpectedExpressionType != aaExpressionType.Constant 
						|| AnimationDataType != aaAnimationDataType.String)
						localizedItem.Remove( aaPushButtonAnimationLocalizedTypes.Value1 );
				
					// Check if can't be localized and remove from container if so.
					if (m_value2.ExpectedExpressionType != aaExpressionType.Constant 
						|| AnimationDataType != aaAnimationDataType.String)
						localizedItem.Remove( aaPushButtonAnimationLocalizedTypes.Value2 );
				}
			}
		}

		internal override void GetConfiguredReferences(ref aaReferenceList ReferenceList,aaGraphicElement OwningElement)
		{
			// Adds references from the attribute and both values whenever they are attribute
			// references or expressions. Unlike Startup, it does not filter by action or data
			// type.
			if (m_attribute != null)
			{
				if (m_attribute.ExpressionType == aaExpressionType.Attribute || 
					m_attribute.ExpressionType == aaExpressionType.Expression )
						m_attribute.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN,OwningElement,DisplayName,"","","");
			}

			if (m_value1 != null)
			{
				if (m_value1.ExpressionType == aaExpressionType.Attribute || 
					m_value1.ExpressionType == aaExpressionType.Expression )
						m_value1.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN,OwningElement,DisplayName,"","","");
			}

			if (m_value2 != null)
			{
				if (m_value2.ExpressionType == aaExpressionType.Attribute || 
					m_value2.ExpressionType == aaExpressionType.Expression )
						m_value2.GetConfiguredReferences(ref ReferenceList, RequiredType.UNKNOWN,OwningElement,DisplayName,"","","");
			}
		}

		/// <summary>
		/// Discrete targets accept Direct, Reverse, Toggle, Reset and Set. The four math actions
		/// are excluded.
		/// </summary>
		internal static bool SupportsDiscreteType(aaPushButtonAction action)
		{
			if ((action == aaPushButtonAction.Direct) ||
				(action == aaPushButtonAction.Reverse) ||
				(action == aaPushButtonAction.Toggle) ||
				(action == aaPushButtonAction.Reset) ||
				(action == aaPushButtonAction.Set))
				return true;

			return false;
		}

		/// <summary>
		/// Analog targets accept Direct, Toggle, Set, Increment and Decrement. Reverse, Reset,
		/// Multiply and Divide are excluded.
		/// </summary>
		public static bool SupportsAnalogType(aaPushButtonAction action)
		{
			if ((action == aaPushButtonAction.Direct) ||
				(action == aaPushButtonAction.Toggle) ||
				(action == aaPushButtonAction.Set) ||
				(action == aaPushButtonAction.Increment) ||
				(action == aaPushButtonAction.Decrement))
				return true;

			return false;
		}

		/// <summary>
		/// Returns whether the given action supports the ValueIsOnButtonDown setting
		/// </summary>
		/// <param name="action"></param>
		/// <returns></returns>
		public static bool SupportsContinuousTransmit(aaPushButtonAction action)
		{
			// Every action except Toggle may repeat while held.
			if ((action == aaPushButtonAction.Direct) ||
				(action == aaPushButtonAction.Reverse) ||
				(action == aaPushButtonAction.Set) ||
				(action == aaPushButtonAction.Reset) ||
				(action == aaPushButtonAction.Increment) ||
				(action == aaPushButtonAction.Decrement) ||
				(action == aaPushButtonAction.Multiply) ||
				(action == aaPushButtonAction.Divide))
				return true;
			return false;
		}

		public static bool SupportsTransmitOnButtonRelease(aaPushButtonAction action)
		{
			// Every action except Direct and Reverse can move its write to the release edge. Those
			// two write on both edges.
			if ((action == aaPushButtonAction.Toggle) ||
				(action == aaPushButtonAction.Reset) ||
				(action == aaPushButtonAction.Set) ||
				(action == aaPushButtonAction.Increment) ||
				(action == aaPushButtonAction.Decrement) ||
				(action == aaPushButtonAction.Multiply) ||
				(action == aaPushButtonAction.Divide))
				return true;
			return false;
		}

		public static bool ActionSupportsDataType(aaPushButtonAction action, aaDataType dataType)
		{
			// Only the math actions restrict the data type. For example, Multiply with String
			// gives false, while Direct with String gives true.
			if (IsMathRelatedAction(action) && !SupportsMathRelatedActions(dataType))
				return false;

			return true;
		}

		public static bool IsMathRelatedAction(aaPushButtonAction action)
		{
			if ((action == aaPushButtonAction.Increment) ||
				(action == aaPushButtonAction.Decrement) ||
				(action == aaPushButtonAction.Multiply) ||
				(action == aaPushButtonAction.Divide))
				return true;

			return false;
		}

		public static bool SupportsMathRelatedActions(aaDataType dataType)
		{
			// Numeric and time types accept math actions. ElapsedTime and SmallDateTime are
			// calculated on ticks in CalculateValues.
			if ((dataType == aaDataType.Double) ||
				(dataType == aaDataType.ElapsedTime) ||
				(dataType == aaDataType.SmallDateTime) ||
				(dataType == aaDataType.Float) ||
				(dataType == aaDataType.Integer))
				return true;
			return false;
		}

		public static bool SupportsValue1Expression(aaPushButtonAction action)
		{
			// Set and the math actions use Value1 only. Reverse and Reset use neither value
			// expression.
			if ((action == aaPushButtonAction.Direct) ||
				(action == aaPushButtonAction.Toggle) ||
				(action == aaPushButtonAction.Set) ||
				(action == aaPushButtonAction.Increment) ||
				(action == aaPushButtonAction.Decrement) ||
				(action == aaPushButtonAction.Multiply) ||
				(action == aaPushButtonAction.Divide))
				return true;
			
			return false;
		}

		public static bool SupportsValue2Expression(aaPushButtonAction action)
		{
			// Only Direct and Toggle use Value2, because only they alternate between two
			// configured values.
			if ((action == aaPushButtonAction.Direct) ||
				(action == aaPushButtonAction.Toggle))
				return true;

			return false;
		}
 
		#endregion
		
		#region Xml Support
		/// <summary>
		///		Save
		/// </summary>
		/// <param name="doc">Xml Document</param>
		/// <param name="rootnode">Root Node</param>
		public override void Save(XmlDocument doc, XmlNode rootnode, aaXMLFormat eFormat)
		{
            // Error checking
            if(doc == null || rootnode == null) return;

			// A null document or node returns silently. Otherwise the element named after
			// AnimationDataType (for example <Analog>) is added under rootnode, and the attribute
			// is saved inside it ahead of Send.
			base.Save(doc, rootnode, eFormat);

			XmlNode typeNode = rootnode.AppendChild(doc.CreateElement(AnimationDataType.ToString()));
			
			Attribute.Save(doc, typeNode, eFormat);
			
			XmlNode sendNode = typeNode.AppendChild(doc.CreateElement(m_xmlElement_Send));
            XmlAttribute xmlAttr = doc.CreateAttribute( m_xmlAttr_Action );
			
			xmlAttr.Value = PushButtonAction.ToString();
			sendNode.Attributes.SetNamedItem( xmlAttr );
			
			// OnRelease is written only for actions that support it, as XmlConvert "true" or
			// "false".
			if (SupportsTransmitOnButtonRelease(PushButtonAction))
			{
				xmlAttr = doc.CreateAttribute( m_xmlAttr_SendOnRelease );
				xmlAttr.Value = XmlConvert.ToString(TransmitValueOnButtonRelease);
				sendNode.Attributes.SetNamedItem( xmlAttr );
			}

			// The presence of WhilePressed is itself the continuous flag when loaded. It is
			// therefore written only when repeating is enabled, supported, and not overridden by a
			// release-time write.
			if (!TransmitValueOnButtonRelease && SupportsContinuousTransmit(PushButtonAction) && ContinuouslyTransmitOnButtonDown)
			{ 
				XmlNode whilePressedNode = sendNode.AppendChild(doc.CreateElement(m_xmlElement_WhilePressed));
                xmlAttr = doc.CreateAttribute( m_xmlAttr_DelayMilliSeconds );
				xmlAttr.Value = XmlConvert.ToString(ContinuouslyTransmitOnButtonDownDelay);
				whilePressedNode.Attributes.SetNamedItem( xmlAttr );
			}

			// Discrete and None animations store no value elements; their writes do not read
			// Value1 or Value2.
			if (AnimationDataType == aaAnimationDataType.Analog || AnimationDataType == aaAnimationDataType.String)
			{
				if (SupportsValue1Expression(PushButtonAction))
				{
					XmlNode valueNode = sendNode.AppendChild(doc.CreateElement(m_xmlElement_Value1));
					Value1.Save(doc, valueNode, eFormat);
				}
				
				if (SupportsValue2Expression(PushButtonAction))
				{
					XmlNode valueNode = sendNode.AppendChild(doc.CreateElement(m_xmlElement_Value2));
					Value2.Save(doc, valueNode, eFormat);
				}
			}

			// The shortcut is written under rootnode, beside the data-type element rather than
			// inside it.
			SaveShortcut( doc, rootnode);
		}

		/// <summary>
		///		Load
		/// </summary>
		/// <param name="node">Xml Node</param>
		/// <param name="graphicVersion">Version</param>
		public override void Load(XmlNode node, uint graphicVersion)
		{
            // Initial version
			if (graphicVersion >= 1)
				LoadLatestVersion( node, graphicVersion);
		}

		/// <summary>
		///		LoadLatestVersion
		/// </summary>
		/// <param name="rootnode">Root XML Node</param>
		/// <param name="graphicVersion">Version Number</param>
		private void LoadLatestVersion(XmlNode rootnode, uint graphicVersion)
		{			
			// Error checking
			if(rootnode == null) return;

			base.Load(rootnode, graphicVersion);
			
			// Relies on the data-type element being rootnode's first child. Enum.Parse throws if
			// its name is not an aaAnimationDataType member.
			XmlNode typeNode = rootnode.FirstChild;
			
			AnimationDataType = (aaAnimationDataType)System.Enum.Parse( typeof( aaAnimationDataType ), typeNode.Name );
			Attribute.Load(typeNode, graphicVersion);

			#region Load XML Values
			XmlNode sendNode = typeNode.SelectSingleNode(m_xmlElement_Send);
			if (sendNode != null)
			{
				// A missing Action attribute keeps the current action. Setting it through the
				// property also calls MarkContainerAsModified.
				XmlNode actionAttr = sendNode.Attributes.GetNamedItem(m_xmlAttr_Action);
				if (actionAttr != null)
					PushButtonAction = (aaPushButtonAction)System.Enum.Parse
						( typeof( aaPushButtonAction ), actionAttr.Value );
			}
			
			// A missing OnRelease attribute leaves TransmitValueOnButtonRelease unchanged.
			if (SupportsTransmitOnButtonRelease(PushButtonAction))
			{
				XmlNode sendOnReleaseAttr = sendNode.Attributes.GetNamedItem(m_xmlAttr_SendOnRelease);
				if(sendOnReleaseAttr != null)
					TransmitValueOnButtonRelease = XmlConvert.ToBoolean(sendOnReleaseAttr.Value);
			}

			// Within this branch, WhilePressed present means continuous is on and absent means
			// off. A missing DelayMilliSeconds keeps the current delay (1000 after defaults). When
			// the branch is skipped, the continuous flag keeps its earlier value.
			if (!TransmitValueOnButtonRelease && SupportsContinuousTransmit(PushButtonAction))
			{
				XmlNode whilePressedNode = sendNode.SelectSingleNode(m_xmlElement_WhilePressed);
				if (whilePressedNode != null)
				{
					ContinuouslyTransmitOnButtonDown = true;
					XmlNode delayMilliSecondsNode = whilePressedNode.Attributes.GetNamedItem(m_xmlAttr_DelayMilliSeconds);
					if (delayMilliSecondsNode != null)
						ContinuouslyTransmitOnButtonDownDelay = XmlConvert.ToInt32(delayMilliSecondsNode.Value);
				}
				else
				{
					ContinuouslyTransmitOnButtonDown = false;
				}
			}

			// Values are loaded only for Analog and String data, and only when the action uses
			// them and the element exists.
			if (AnimationDataType == aaAnimationDataType.Analog || AnimationDataType == aaAnimationDataType.String)
			{
				if (SupportsValue1Expression(PushButtonAction))
				{
					XmlNode valueNode = sendNode.SelectSingleNode(m_xmlElement_Value1);
					if (valueNode != null)
						Value1.Load(valueNode, graphicVersion);
				}

				if (SupportsValue2Expression(PushButtonAction))
				{
					XmlNode valueNode = sendNode.SelectSingleNode(m_xmlElement_Value2);
					if (valueNode != null)
						Value2.Load(valueNode, graphicVersion);
				}
			}
			#endregion

			LoadShortcut( rootnode, graphicVersion);
		}
		#endregion

		#region Add/remove data subscriptions
		internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager,
			aaGraphicContainer p_aaParentContainer,
			aaGraphicContainer p_aaOwningContainer,
			aaGraphicElement p_aaOwningElement,
			string p_owningObject)
		{

			// An inactive animation neither registers its shortcut nor starts or subscribes any
			// expression. Shutdown, OnShow and OnHide return early in the same way.
			if (IsActive == false)
            	return;

			if (m_shortcutKey != Keys.None && m_graphicElement != null )
				m_graphicElement.AddShortcut(m_shortcutKey);

			if (m_attribute != null)
			{
				m_attribute.Startup(p_aaSubscriptionManager, 
					p_aaParentContainer, 
					p_aaOwningContainer, 
					p_aaOwningElement, 
					p_owningObject);

				if (null != p_aaSubscriptionManager)
				{
					aaExpressionType expressionType = m_attribute.ExpressionType;

					// The attribute is subscribed only when it is a plain attribute reference. The
					// value expressions below are subscribed for attribute references and
					// expressions alike.
					if (expressionType == aaExpressionType.Attribute)
					{
						p_aaSubscriptionManager.SubscribeExpression(m_attribute, p_aaOwningElement, this, this, p_owningObject);
					}
				}
			}

			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				// Value expressions are started only for non-Discrete data and only when the
				// action uses them, so Shutdown, OnShow and OnHide repeat the same action test.
				if (m_value1 != null && SupportsValue1Expression(m_pushButtonAction))
				{
					// StartUp the Value1 expression.  Since we know what our attribute value type is supposed to 
					// be based on the <Discrete>/<Analog>/<String> tag, we can explicitly define the expected data
					// type in this expression.  The post-processing method (PostValidate) can then auto convert the
					// value to be the correct type.  The ExpectedDataType element isn't always available when we load it
					// from XML, which is the reason for doing it here.

					if (AnimationDataType == aaAnimationDataType.Analog) m_value1.m_expectedDataType = aaDataType.Double;
					else if (AnimationDataType == aaAnimationDataType.String) m_value1.m_expectedDataType = aaDataType.String;


					m_value1.Startup(p_aaSubscriptionManager, 
						p_aaParentContainer, 
						p_aaOwningContainer, 
						p_aaOwningElement, 
						p_owningObject);

					if (null != p_aaSubscriptionManager)
					{
						aaExpressionType expressionType = m_value1.ExpressionType;
						if ((expressionType == aaExpressionType.Attribute) ||(expressionType == aaExpressionType.Expression) )
						{
							p_aaSubscriptionManager.SubscribeExpression(m_value1, p_aaOwningElement, this, this, p_owningObject);
						}
					}
				}

				if (m_value2 != null && SupportsValue2Expression(m_pushButtonAction))
				{
					// StartUp the Value2 expression.  Since we know what our attribute value type is supposed to 
					// be based on the <Discrete>/<Analog>/<String> tag, we can explicitly define the expected data
					// type in this expression.  The post-processing method (PostValidate) can then auto convert the
					// value to be the correct type.  The ExpectedDataType element isn't always available when we load it
					// from XML, which is the reason for doing it here.

					if (AnimationDataType == aaAnimationDataType.Analog) m_value2.m_expectedDataType = aaDataType.Double;
					else if (AnimationDataType == aaAnimationDataType.String) m_value2.m_expectedDataType = aaDataType.String;


					m_value2.Startup(p_aaSubscriptionManager, 
						p_aaParentContainer, 
						p_aaOwningContainer, 
						p_aaOwningElement, 
						p_owningObject);

					if (null != p_aaSubscriptionManager)
					{
						aaExpressionType expressionType = m_value2.ExpressionType;
						if ((expressionType == aaExpressionType.Attribute) ||(expressionType == aaExpressionType.Expression) )
						{
							p_aaSubscriptionManager.SubscribeExpression(m_value2, p_aaOwningElement, this, this, p_owningObject);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Mirrors Startup: removes the shortcut, then unsubscribes the attribute and any used
		/// value expression that is an attribute reference or an expression.
		/// </summary>
		internal override void Shutdown(aaDataSubscriptionManager p_aaSubscriptionManager,
			aaGraphicElement p_aaOwningElement)
		{
			if (IsActive == false)
				return;

			if (m_shortcutKey != Keys.None && m_graphicElement != null )
				m_graphicElement.RemoveShortcut(m_shortcutKey);

            if (m_attribute != null &&  p_aaSubscriptionManager != null)
            {
                aaExpressionType expressionType = m_attribute.ExpressionType;
	            if ((expressionType == aaExpressionType.Attribute)
		            || (expressionType == aaExpressionType.Expression))
		            p_aaSubscriptionManager.UnsubscribeExpression(m_attribute, p_aaOwningElement, this);
            }

			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				if (m_value1 != null && SupportsValue1Expression(m_pushButtonAction)
					&& p_aaSubscriptionManager != null)
				{
					aaExpressionType expressionType = m_value1.ExpressionType;
					if ((expressionType == aaExpressionType.Attribute)
						|| (expressionType == aaExpressionType.Expression))
						p_aaSubscriptionManager.UnsubscribeExpression(m_value1, p_aaOwningElement, this);
				}

				if (m_value2 != null && SupportsValue2Expression(m_pushButtonAction)
					&& p_aaSubscriptionManager != null)
				{
					aaExpressionType expressionType = m_value2.ExpressionType;
					if ((expressionType == aaExpressionType.Attribute)
						|| (expressionType == aaExpressionType.Expression))
						p_aaSubscriptionManager.UnsubscribeExpression(m_value2, p_aaOwningElement, this);
				}
			}
		}
		
		/// <summary>
		/// Registration follows the same type rules as Startup's subscriptions: the attribute only
		/// as an attribute reference, and the used values as attribute references or expressions.
		/// </summary>
		internal override void  OnShow(aaDataSubscriptionManager p_aaSubscriptionManager)
		{
			if (IsActive == false)
				return;

			if (m_attribute != null && p_aaSubscriptionManager != null)
			{
				aaExpressionType expressionType = m_attribute.ExpressionType;
				if (expressionType == aaExpressionType.Attribute)
					p_aaSubscriptionManager.RegisterExpression(m_attribute);
			}
			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				if (m_value1 != null && SupportsValue1Expression(m_pushButtonAction)
					&& p_aaSubscriptionManager != null)
				{
					aaExpressionType expressionType = m_value1.ExpressionType;
					if (expressionType == aaExpressionType.Attribute ||
						expressionType == aaExpressionType.Expression)
						p_aaSubscriptionManager.RegisterExpression(m_value1);
				}

				if (m_value2 != null && SupportsValue2Expression(m_pushButtonAction)
					&& p_aaSubscriptionManager != null)
				{
					aaExpressionType expressionType = m_value2.ExpressionType;
					if (expressionType == aaExpressionType.Attribute ||
						expressionType == aaExpressionType.Expression)
						p_aaSubscriptionManager.RegisterExpression(m_value2);
				}
			}
		}

		/// <summary>
		/// Unregisters the attribute when it is an attribute reference or an expression, and
		/// unregisters the used value expressions under the same type rules.
		/// </summary>
		internal override void OnHide(aaDataSubscriptionManager p_aaSubscriptionManager)
		{
			if (IsActive == false)
				return;

			if (m_attribute != null && p_aaSubscriptionManager != null)
			{
				aaExpressionType expressionType = m_attribute.ExpressionType;
				if ((expressionType == aaExpressionType.Attribute)
					|| (expressionType == aaExpressionType.Expression))
					p_aaSubscriptionManager.UnregisterExpression(m_attribute);
			}

			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				if (m_value1 != null && SupportsValue1Expression(m_pushButtonAction) && p_aaSubscriptionManager != null)
				{
					aaExpressionType expressionType = m_value1.ExpressionType;
					if ((expressionType == aaExpressionType.Attribute)
						|| (expressionType == aaExpressionType.Expression))
						p_aaSubscriptionManager.UnregisterExpression(m_value1);
				}

				if (m_value2 != null && SupportsValue2Expression(m_pushButtonAction) && p_aaSubscriptionManager != null)
				{
					aaExpressionType expressionType = m_value2.ExpressionType;
					if ((expressionType == aaExpressionType.Attribute)
						|| (expressionType == aaExpressionType.Expression))
						p_aaSubscriptionManager.UnregisterExpression(m_value2);
				}
			}
		}
		#endregion
		 
        #region Run Time Methods - Processing 

        /// <summary>
        /// Explicitly evaluates an animations expressions
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
		{
			// Resets all three flags to true, then validates the attribute and, for non-Discrete
			// data, each value the action uses. The result is Updated only when all pass and
			// NoChange otherwise. Execute relies on the flags, not on this return value.
			aaDataValueUpdateStatus valueStatus = aaDataValueUpdateStatus.NoChange;
			aaAnimationType animationType = Type;

			// Error checking
			m_okToProcess = true;
			m_value1OkToProcess = true;
			m_value2OkToProcess = true;
			
			if (m_attribute != null)
				m_okToProcess = m_attribute.ValidateDataSources(animationType, false);

			if (AnimationDataType != aaAnimationDataType.Discrete)
			{
				if (SupportsValue1Expression(m_pushButtonAction))
					m_value1OkToProcess = m_value1.ValidateDataSources(animationType, false);
				if (SupportsValue2Expression(m_pushButtonAction))
					m_value2OkToProcess = m_value2.ValidateDataSources(animationType, false);
			}

			if ((m_okToProcess == true) 
				&& (m_value1OkToProcess == true)
				&& (m_value2OkToProcess == true))
				valueStatus = aaDataValueUpdateStatus.Updated;

			return valueStatus;
		}

		/// <summary>
		/// Apply the current data value to the object.
		/// </summary>
		public override void Apply()
		{		   
		}
         
		/// <summary>
		/// Mouse down and key down both map to Execute(true), and mouse up and key up to
		/// Execute(false). The handler returns true only if a write was made and reported success.
		/// </summary>
		internal override bool OnMouseDown( aaGraphicContainer p_container, 
										    aaGraphicElement ge,
										    Form parentForm, 
										    System.Windows.Forms.MouseEventArgs e)
        {
			return Execute(true);
        }

		internal override bool OnMouseUp(aaGraphicContainer p_container, 
										 aaGraphicElement ge,
										 Form parentForm, 
										 System.Windows.Forms.MouseEventArgs e)
		{			
			return Execute(false);
		}

		internal override bool OnKeyDown(aaGraphicContainer p_container,
										 aaGraphicElement ge,
										 Form parentForm, 
										 System.Windows.Forms.KeyEventArgs e)
		{
			return Execute(true);
		}

		internal override bool OnKeyUp(aaGraphicContainer p_container,
										aaGraphicElement ge,
										Form parentForm, 
										System.Windows.Forms.KeyEventArgs e)
		{
			return Execute(false);
		}
         
		/// <summary>
		/// Each tick replays the down edge through Execute(true), which re-evaluates and writes
		/// again. The flag check makes a tick do nothing unless a press started the repeat.
		/// </summary>
		internal void TimerEventHandler(Object sender, EventArgs e)
		{
			if (m_continuouslyTransmitTimerRunning == true)
				Execute(true);
		}

		/// <summary>
		/// Returns true only when the animation is active, the attribute validated, and the chosen
		/// write ran and reported success. For example, a Toggle without release-time writing
		/// returns true on down if the write succeeds, and false on up.
		/// </summary>
		protected bool Execute(bool bDown)
		{
			bool bSuccess = false;
			bool bExecuted = false;

			// Evaluate the expressions to ensure we're processing the most up to date information
			Evaluate();

			// A release always ends repeating, whether or not the data sources validate.
			if ((bDown == false) && (m_continuouslyTransmitOnButtonDown == true) && (m_continuouslyTransmitTimerRunning == true))
			{
				m_continuouslyTransmitTimer.Stop();
				m_continuouslyTransmitTimerRunning = false;
			}

			if ((IsActive == true ) && (m_okToProcess == true))
			{
				bSuccess = true;

				if (bDown == true)
				{
					// Handling the mouse down event						
					switch(m_pushButtonAction)
					{
						#region Direct
						// Direct is momentary: for Discrete data the press writes true and the
						// release writes false. For other data it writes Value1 on press and
						// Value2 on release. Reverse swaps the two.
						case aaPushButtonAction.Direct:								
							bExecuted = SendExpressionValue(true);
							break;														
						#endregion

						#region Reverse
						case aaPushButtonAction.Reverse:								
							bExecuted = SendExpressionValue(false);
							break;														
						#endregion
                        
						#region Toggle
						// Toggle, Reset, Set and the math actions write on the press only when no
						// release-time write is configured. Otherwise this edge does nothing.
						case aaPushButtonAction.Toggle:
							if (m_transmitValueOnButtonRelease == false)
							{
								bExecuted = SendToggledAttributeValue();
							}
                            break;
						#endregion

						#region Reset
						case aaPushButtonAction.Reset:
							if (m_transmitValueOnButtonRelease == false)
							{
								bExecuted = SendExpressionValue(false);
							}
							break;
						#endregion

						#region Set
						case aaPushButtonAction.Set:
							if (m_transmitValueOnButtonRelease == false)
							{
								bExecuted = SendExpressionValue(true);
							}
							break;
						#endregion

						#region Increment
						case aaPushButtonAction.Increment:
							if (m_transmitValueOnButtonRelease == false)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Increment);
							}
							break;
						#endregion

						#region Decrement
						case aaPushButtonAction.Decrement:
							if (m_transmitValueOnButtonRelease == false)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Decrement);
							}
							break;
						#endregion

						#region Multiply
						case aaPushButtonAction.Multiply:
							if (m_transmitValueOnButtonRelease == false)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Multiply);
							}
							break;
						#endregion

						#region Divide
						case aaPushButtonAction.Divide:
							if (m_transmitValueOnButtonRelease == false)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Divide);
							}
							break;
							#endregion

					}

					// The repeat starts only after a successful write. For example, with
					// Increment, Value1 of 1 and a 500 ms delay, holding the button adds 1 about
					// twice per second, each time starting from the attribute's current value.
					if ((bExecuted == true) && (m_continuouslyTransmitOnButtonDown == true))
					{
						// Start up timer updater
						if (m_continuouslyTransmitTimer == null)
						{
							m_continuouslyTransmitTimer = new System.Windows.Forms.Timer();
							m_continuouslyTransmitTimer.Tick += new EventHandler(TimerEventHandler);
							m_continuouslyTransmitTimer.Interval = m_continuouslyTransmitOnButtonDownDelay;
						}

						if (m_continuouslyTransmitTimerRunning == false)
						{
							m_continuouslyTransmitTimer.Start();
							m_continuouslyTransmitTimerRunning = true;
						}
					}

				}
				else
				{
					// Handling the mouse up event												
					if ((m_continuouslyTransmitOnButtonDown == true) && (m_continuouslyTransmitTimerRunning == true))
					{
						// Stop updating continuous transmitting
						m_continuouslyTransmitTimer.Stop();
						m_continuouslyTransmitTimerRunning = false;
					}

					// On release, Direct and Reverse write their second value. The other actions
					// write here only when TransmitValueOnButtonRelease is set.
					switch(m_pushButtonAction)
					{
						#region Direct
						case aaPushButtonAction.Direct:						
							bExecuted = SendExpressionValue(false);							
							break;
						#endregion

						#region Reverse
						case aaPushButtonAction.Reverse:
							bExecuted = SendExpressionValue(true);						
							break;
						#endregion

						#region Toggle
						case aaPushButtonAction.Toggle:
							if (m_transmitValueOnButtonRelease == true)
							{
								bExecuted = SendToggledAttributeValue();							
							}
							break;
						#endregion

						#region Reset
						case aaPushButtonAction.Reset:
							if (m_transmitValueOnButtonRelease == true)
							{
								bExecuted = SendExpressionValue(false);							
							}
							break;
						#endregion    
                    
						#region Set
						case aaPushButtonAction.Set:
							if (m_transmitValueOnButtonRelease == true)
							{
								bExecuted = SendExpressionValue(true);							
							}
							break;
						#endregion

						#region Increment
						case aaPushButtonAction.Increment:
							if (m_transmitValueOnButtonRelease == true)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Increment);
							}
							break;
						#endregion

						#region Decrement
						case aaPushButtonAction.Decrement:
							if (m_transmitValueOnButtonRelease == true)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Decrement);
							}
							break;
						#endregion
	
						#region Multiply
						case aaPushButtonAction.Multiply:
							if (m_transmitValueOnButtonRelease == true)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Multiply);
							}
							break;
						#endregion
						
						#region Divide
						case aaPushButtonAction.Divide:
							if (m_transmitValueOnButtonRelease == true)
							{
								bExecuted = SendCalculatedExpressionValue(aaCalculationType.Divide);
							}
							break;
						#endregion
					}
				}
			}

			// Both operands are bools, so & gives true only when processing was allowed and a
			// write succeeded.
			return bSuccess & bExecuted;
		}

		/// <summary>
		/// For Discrete data the flag itself is written: true for Value1 and false for Value2.
		/// Otherwise the chosen value is loaded only if Evaluate validated it, and an unloaded
		/// value returns false without writing.
		/// </summary>
		private bool SendExpressionValue(bool pushValue1)
		{
			if (m_dataValue == null)
				m_dataValue = new aaData();

			bool loadValueSuccess = false;
			if (AnimationDataType == aaAnimationDataType.Discrete)
			{
				m_dataValue.Boolean = pushValue1;
				loadValueSuccess = true;
			}
			else if (pushValue1 && m_value1OkToProcess)
			{
				loadValueSuccess = LoadValue(m_value1, ref m_dataValue);
			}
			else if (!pushValue1 && m_value2OkToProcess)
			{
				loadValueSuccess = LoadValue(m_value2, ref m_dataValue);
			}

			if ( !loadValueSuccess 
				|| m_attribute.m_dataSourceList == null 
				|| m_attribute.m_dataSourceList[0] == null)
				return false;

			// The write goes only to the attribute's first data source. A null entry or an entry
			// that is not an aaDataSource ends with false.
			aaDataSource dataSource = m_attribute.m_dataSourceList[0] as aaDataSource;

			if (dataSource == null)
				return false;


			// Each write carries Good OPC quality and DateTime.MinValue as its timestamp, both
			// passed by reference. WriteData's result becomes this method's result.
			aaQuality metaData = new aaQuality(OpcQualityMask.StatusGood);
            System.DateTime stampUTC = System.DateTime.MinValue;
            return  m_graphicElement.WriteData(dataSource.m_dataSourceID,m_dataValue,ref metaData,ref stampUTC,m_graphicElement,0,null);		
        }

		private bool SendToggledAttributeValue()
		{
			bool loadValueSuccess = false;
			if (m_dataValue == null)
				m_dataValue = new aaData();

			aaDataSource dataSource;
			aaQuality metaData;
			System.DateTime stampUTC;

			// For Discrete data the write is the negation of the attribute's current boolean, with
			// no value expressions involved.
			if (AnimationDataType == aaAnimationDataType.Discrete)
			{
				// Discrete OnButtonRelease method only.
				if (m_attribute == null || m_attribute.m_expressionValue == null)
					return false;

				bool boolVal = m_attribute.m_expressionValue.Boolean;
				m_dataValue.Boolean = !boolVal;

				loadValueSuccess = true;
			}
			else  // AnimationDataType is Analog or String
			{
				// Otherwise the attribute is compared with Value1 and then with Value2. For
				// example, with Value1 0 and Value2 100, an attribute of 0 writes 100, an
				// attribute of 100 writes 0, and an attribute of 37 writes 0.
				if (!m_value1OkToProcess || !m_value2OkToProcess)
					return false;

				bool bEqual;
				// See if attribute and value1 are the same.  Abort if there is a problem comparing the values.
				if (!CompareValues(m_attribute, m_value1, out bEqual))
					return false;


				if (bEqual == true)
				{
					// Attribute equals value1, so push value2.
					loadValueSuccess = LoadValue(m_value2, ref m_dataValue);
				}
				else
				{
					// See if value2 and attribute value match --> Means value1 should be pushed next.
					if (!CompareValues(m_attribute, m_value2, out bEqual))
						return false;

					if (bEqual == true)
					{
						loadValueSuccess = LoadValue(m_value1, ref m_dataValue);
						// Records the String view of the pushed Value1 for the locale check below.
						m_lastPushedValue1 = m_dataValue.String;
					}
					else
					{
						// determine whether value1 is the last pushed value, or if the locale has changed.
						bool useValue1 = true;

						// Example: Value1 "On" was pushed and recorded, then the locale changes
						// and the values become localized texts that the attribute, still "On",
						// matches neither. Because "On" equals m_lastPushedValue1 and the locale
						// differs, Value2 is pushed instead of Value1. The first String toggle
						// here only records the locale.
						if (AnimationDataType == aaAnimationDataType.String)
						{
							// Check whether locale has changed and update m_currentLocale every time.
							if (m_currentLocale != -1)
							{
								if (m_currentLocale != m_graphicElement.LocaleID)
								{
									// Locale has changed
									if (m_lastPushedValue1 != String.Empty)
									{
										if (m_attribute.m_expressionValue.String == m_lastPushedValue1)
										{
											loadValueSuccess = LoadValue(m_value2, ref m_dataValue);
											useValue1 = false;
										}
									}
								}
							}
							m_currentLocale = m_graphicElement.LocaleID;
						}

						// Use Value1 as it was not the last pushed value and wasn't determined
						//	above needs to use value2.
						if (useValue1)
						{
							loadValueSuccess = LoadValue(m_value1, ref m_dataValue);
							m_lastPushedValue1 = m_dataValue.String;
						}
					}
				}
			}

			if ( !loadValueSuccess 
				|| m_attribute.m_dataSourceList == null 
				|| m_attribute.m_dataSourceList[0] == null)
				return false;

			// The target rules and write metadata are the same as in SendExpressionValue.
			dataSource = m_attribute.m_dataSourceList[0] as aaDataSource;

			if (dataSource == null)
				return false;

			metaData = new aaQuality(OpcQualityMask.StatusGood);
			stampUTC = System.DateTime.MinValue;
			return m_graphicElement.WriteData(dataSource.m_dataSourceID, m_dataValue, ref metaData, ref stampUTC, m_graphicElement, 0, null);
		}

		private string GetResourceString(aaPushButtonAction pushButtonAction)
		{
			string typeString = String.Empty;
			// Maps the action to a localized display name for DescriptionText. For String
			// animations, Set and Toggle use their own resource keys, and any action not listed
			// falls back to its enum name.
			switch (pushButtonAction)
			{
				case aaPushButtonAction.Decrement:
					typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Decrement");
					break;
				case aaPushButtonAction.Direct:
					typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Direct");
					break;
				case aaPushButtonAction.Divide:
					typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Divide");
					break;
				case aaPushButtonAction.Increment:
					typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Increment");
					break;
				case aaPushButtonAction.Multiply:
					typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Multiply");
					break;
				case aaPushButtonAction.Reset:
					typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Reset");
					break;
				case aaPushButtonAction.Reverse:
					typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Reverse");
					break;
				case aaPushButtonAction.Set:
					if (AnimationDataType == aaAnimationDataType.String)
						typeString = aaGraphicLibraryResource.GetString("pushButtonAction.StringSet");
					else
						typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Set");
					break;
				case aaPushButtonAction.Toggle:
					if (AnimationDataType == aaAnimationDataType.String)
						typeString = aaGraphicLibraryResource.GetString("pushButtonAction.StringToggle");
					else
						typeString = aaGraphicLibraryResource.GetString("pushButtonAction.Toggle");
					break;
				default:
					return pushButtonAction.ToString();
			}

			return typeString;
		}

		protected bool SendCalculatedExpressionValue(aaCalculationType calcType)
		{
			if (!m_value1OkToProcess)	// Don't need to check value2 because that's checked in CalculateValues
				return false;

			if (m_dataValue == null)
				m_dataValue = new aaData();

			// The attribute's current value is operand A and Value1 is operand B. For example, an
			// attribute of 10 with Value1 5 writes 15 for Increment, 5 for Decrement, 50 for
			// Multiply and 2 for Divide.
			if (!CalculateValues(calcType, m_attribute, m_value1, ref m_dataValue))
				return false;

			if ( m_attribute.m_dataSourceList == null 
				|| m_attribute.m_dataSourceList[0] == null)
				return false;

			aaDataSource dataSource = m_attribute.m_dataSourceList[0] as aaDataSource;

			if (dataSource == null)
				return false;
			
			
			aaQuality metaData = new aaQuality(OpcQualityMask.StatusGood);
            System.DateTime stampUTC = System.DateTime.MinValue;
            return  m_graphicElement.WriteData(dataSource.m_dataSourceID,m_dataValue,ref metaData, ref stampUTC, m_graphicElement,0,null);		

        }

        /// <summary>
        /// Calculates new value from two expression values.  
        /// </summary>
        /// <param name="calcType"></param>
        /// <param name="value1">Represents the first argument of calculation (A)</param>
        /// <param name="value2">Represents the second argument of calculation (B)</param>
        /// <param name="value">Represents the output:  A +/- B or A * B or A / B</param>
        /// <returns></returns>
        protected bool CalculateValues(aaCalculationType calcType, aaExpression value1, aaExpression value2, ref aaData value)
        {
            // The arithmetic type comes from the attribute's current value, not from the operands.
            // A zero operand B leaves A unchanged for every operation, for example 10 / 0 gives 10
            // and 10 * 0 gives 10, which also avoids division by zero.
            aaDataType valType = aaDataType.Invalid;
            try
            {
                // Get the runtime <locale code>
                int localeID = m_graphicElement.LocaleID;

                // We need 2 expressions
                if (value1 == null || value1.m_expressionValue == null ||
                    value2 == null || value2.m_expressionValue == null)
                    return false;


                valType = m_attribute.m_expressionValue.DataType;
                switch (valType)
                {
                    #region Elapsed Time Calculations
                    // ElapsedTime uses TimeSpan arithmetic. Multiply and Divide work on raw
                    // 100-nanosecond tick counts, for example 2 s * 3 ticks gives 60,000,000
                    // ticks, or 6 s.
                    case aaDataType.ElapsedTime:
                        {
                            // returned as 1 tick = 100 nanoseconds
                            System.TimeSpan val1 = value1.m_expressionValue.ElapsedTime;
                            System.TimeSpan val2 = value2.m_expressionValue.ElapsedTime;
                            System.TimeSpan result = System.TimeSpan.MinValue;

                            if (val2.Ticks == 0)
                            {
                                result = val1;
                            }
                            else
                            {
                                switch (calcType)
                                {
                                    case aaCalculationType.Increment:
                                        result = val1 + val2;
                                        break;
                                    case aaCalculationType.Decrement:
                                        result = val1 - val2;
                                        break;
                                    case aaCalculationType.Multiply:
                                        result = new System.TimeSpan(val1.Ticks * val2.Ticks);
                                        break;
                                    case aaCalculationType.Divide:
                                        result = new System.TimeSpan(val1.Ticks / val2.Ticks);
                                        break;
                                }
                            }

                            value.ElapsedTime = result;

                        }
                        break;
                    #endregion

                    #region SmallDateTime Calculations
                    // SmallDateTime does all four operations on raw ticks. A result outside the
                    // DateTime range makes the constructor throw, which the catch turns into a
                    // false return.
                    case aaDataType.SmallDateTime:
                        {
                            DateTime val1 = value1.m_expressionValue.Time;
                            DateTime val2 = value2.m_expressionValue.Time;
                            DateTime result = DateTime.MinValue;

                            if (val2.Ticks == 0)
                            {
                                result = val1;
                            }
                            else
                            {
                                switch (calcType)
                                {
                                    case aaCalculationType.Increment:
                                        result = new DateTime(val1.Ticks + val2.Ticks);
                                        break;
                                    case aaCalculationType.Decrement:
                                        result = new DateTime(val1.Ticks - val2.Ticks);
                                        break;
                                    case aaCalculationType.Multiply:
                                        result = new DateTime(val1.Ticks * val2.Ticks);
                                        break;
                                    case aaCalculationType.Divide:
                                        result = new DateTime(val1.Ticks / val2.Ticks);
                                        break;
                                }
                            }

                            value.Time = result;
                        }
                        break;
                    #endregion

                    #region Float Calculations
                    case aaDataType.Float:
                        {
                            float val1 = value1.m_expressionValue.Float;
                            float val2 = value2.m_expressionValue.Float;
                            // A NaN or infinite operand is thrown on purpose, so the catch below
                            // logs CantCalculateValue and the calculation fails instead of writing
                            // the value.
                            if (float.IsNaN(val1) || float.IsInfinity(val1)
                                || float.IsNaN(val2) || float.IsInfinity(val2))
                            {
                                throw new Exception("Value1 or Value2 is NaN or Infinity");
                            }

                            if (val2 == 0)
                            {
                                value.Float = val1;
                            }
                            else
                            {
                                float result = val1;

                                switch (calcType)
                                {
                                    case aaCalculationType.Increment:
                                        result = val1 + val2;
                                        break;
                                    case aaCalculationType.Decrement:
                                        result = val1 - val2;
                                        break;
                                    case aaCalculationType.Multiply:
                                        result = val1 * val2;
                                        break;
                                    case aaCalculationType.Divide:
                                        result = val1 / val2;
                                        break;
                                }

                                if (result > float.MaxValue || result < float.MinValue)
                                {
                                    Logger.LogWarning(
                                        string.Format(aaGraphicLibraryResource.GetString("PushButtonAnimation.OutOfRange")
                                        , calcType.ToString(), value1.ExpressionString, value2.ExpressionString, valType.ToString()));
                                }
                                else
                                {
                                    value.Float = result;
                                }
                            }
                        }
                        break;
                    #endregion

                    #region Double Calculations
                    // The default label covers Double and every type without its own case, reading
                    // both operands as doubles. Case labels in C# match by value, so its position
                    // before Integer does not send Integer values here.
                    default:
                        {
                            double val1 = value1.m_expressionValue.Double;
                            double val2 = value2.m_expressionValue.Double;
                            if (Double.IsNaN(val1) || Double.IsInfinity(val1)
                                || Double.IsNaN(val2) || Double.IsInfinity(val2))
                            {
                                throw new Exception("Value1 or Value2 is NaN or Infinity");
                            }

                            if (val2 == 0)
                            {
                                value.Double = val1;
                            }
                            else
                            {
                                double result = val1;
                                switch (calcType)
                                {
                                    case aaCalculationType.Increment:
                                        result = val1 + val2;
                                        break;
                                    case aaCalculationType.Decrement:
                                        result = val1 - val2;
                                        break;
                                    case aaCalculationType.Multiply:
                                        result = val1 * val2;
                                        break;
                                    case aaCalculationType.Divide:
                                        result = val1 / val2;
                                        break;
                                }

                                if (result > double.MaxValue || result < double.MinValue)
                                {
                                    Logger.LogWarning(
                                    string.Format(aaGraphicLibraryResource.GetString("PushButtonAnimation.OutOfRange")
                                    , calcType.ToString(), value1.ExpressionString, value2.ExpressionString, valType.ToString()));
                                }
                                else
                                {
                                    value.Double = result;
                                }
                            }
                        }
                        break;
                    #endregion

                    #region Integer Calculations
                    case aaDataType.Integer:
                        {
                            int val1 = value1.m_expressionValue.Integer;
                            int val2 = value2.m_expressionValue.Integer;

                            if (val2 == 0)
                            {
                                value.Integer = val1;
                            }
                            else
                            {
                                // Integer operands are calculated in double so that overflow can
                                // be detected. For example, 2,000,000,000 + 2,000,000,000 gives
                                // 4e9, which exceeds int.MaxValue, so a warning is logged. A
                                // quotient such as 7 / 2 = 3.5 goes through aaMath.Round.
                                double result = val1;
                                double val1Dbl = val1;
                                double val2Dbl = val2;
                                switch (calcType)
                                {
                                    case aaCalculationType.Increment:
                                        result = val1Dbl + val2Dbl;
                                        break;
                                    case aaCalculationType.Decrement:
                                        result = val1Dbl - val2Dbl;
                                        break;
                                    case aaCalculationType.Multiply:
                                        result = val1Dbl * val2Dbl;
                                        break;
                                    case aaCalculationType.Divide:
                                        result = val1Dbl / val2Dbl;
                                        break;
                                }

                                if (result > int.MaxValue || result < int.MinValue)
                                {
                                    Logger.LogWarning(
                                        string.Format(aaGraphicLibraryResource.GetString("PushButtonAnimation.OutOfRange")
                                        , calcType.ToString(), value1.ExpressionString, value2.ExpressionString, valType.ToString()));
                                }
                                else
                                {
                                    // Round to int, since the actual result may be double (due to division)
                                    value.Integer = aaMath.Round(result);
                                }
                            }
                        }
                        break;
                    #endregion
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a thrown NaN check, an accessor error or an invalid
                // DateTime, is logged with the exception message and returns false, so
                // SendCalculatedExpressionValue writes nothing.
                Logger.LogWarning(
                    string.Format(aaGraphicLibraryResource.GetString("PushButtonAnimation.CantCalculateValue")
                    , calcType.ToString(), value1.ExpressionString, value2.ExpressionString, valType.ToString(), e.Message));
                return false;
            }

			return true;
		}

		protected bool CompareValues(aaExpression value1, aaExpression value2, out bool bEqual)
		{
			bool bSuccess = false;
			bEqual = false;
			aaDataType valType = aaDataType.Invalid;
			try
			{
				// We need 2 expressions
				if (value1 == null || value1.m_expressionValue == null ||
					value2 == null || value2.m_expressionValue == null)
					return bSuccess;


				// Equality uses the accessor for the attribute's type, and floating values must
				// match exactly. A type without a case, or Enum on an animation that is neither
				// Analog nor String, leaves bEqual false but still reports success, so a toggle
				// treats it as unequal.
				valType = m_attribute.m_expressionValue.DataType;
				switch (valType)
				{
					case aaDataType.Boolean:
                        bEqual = (value1.m_expressionValue.Boolean == value2.m_expressionValue.Boolean);
                        break;
					case aaDataType.Double:                        					
                        bEqual = (value1.m_expressionValue.Double == value2.m_expressionValue.Double);
						break;
					case aaDataType.ElapsedTime:                        
                        bEqual = (value1.m_expressionValue.ElapsedTime == value2.m_expressionValue.ElapsedTime);							
                        break;						
					case aaDataType.Float:
                        bEqual = (value1.m_expressionValue.Float == value2.m_expressionValue.Float);
						break;
					case aaDataType.Integer:
                        bEqual = (value1.m_expressionValue.Integer == value2.m_expressionValue.Integer);
						break;
					case aaDataType.String:
					case aaDataType.Message:
                        bEqual = (value1.m_expressionValue.String == value2.m_expressionValue.String);
						break;
					case aaDataType.SmallDateTime:
                        bEqual = (value1.m_expressionValue.Time == value2.m_expressionValue.Time);
						break;
					case aaDataType.Enum:
						if (AnimationDataType == aaAnimationDataType.Analog)
						{
							bEqual = (value1.m_expressionValue.Double == value2.m_expressionValue.Double);
						}
						else if (AnimationDataType == aaAnimationDataType.String)
							bEqual = value1.m_expressionValue.CustomEnum.Equals(value2.m_expressionValue.CustomEnum);
						break;
				}
			}
			catch (Exception)
			{
				// A failed accessor is logged and returns false. SendToggledAttributeValue then
				// aborts the toggle without writing.
				Logger.LogError(String.Format(aaGraphicLibraryResource.GetString("PushButtonAnimation.CantCompareValue")
                    , value1.ExpressionString,value2.ExpressionString,valType.ToString()));
				return bSuccess;
			}

			return true;
		}

		protected bool LoadValue(aaExpression expression, ref aaData dest)
		{
			// Error checking
			if ((expression == null) || (expression.m_expressionValue == null))
			{
				Logger.LogError( "aaGraphicAttribute::LoadMxValue - Function called with null expressionMxValue.");
				return false;
			}

			// The destination type follows the attribute, so the written value matches the target.
			// For example, an Integer attribute is filled through the Integer accessor even when
			// Value1 is a Double constant. Types without a case fall back to Double.
			aaDataType valType = m_attribute.m_expressionValue.DataType;

			try
			{
				switch(valType)
				{
					case aaDataType.Boolean:
						dest.Boolean = expression.m_expressionValue.Boolean;
						break;
					case aaDataType.Double:
						dest.Double = expression.m_expressionValue.Double;
						break;
					case aaDataType.ElapsedTime:
						dest.ElapsedTime = expression.m_expressionValue.ElapsedTime;
						break;
					case aaDataType.Float:
						dest.Float = expression.m_expressionValue.Float;
						break;
					case aaDataType.Integer:
						dest.Integer = expression.m_expressionValue.Integer;
						break;
					case aaDataType.Message:
						dest.String = expression.m_expressionValue.String;
                        break;
					case aaDataType.String:
						dest.String = expression.m_expressionValue.String;
						break;
					case aaDataType.SmallDateTime:
						dest.Time = expression.m_expressionValue.Time;
						break;
					case aaDataType.Enum:
						if (AnimationDataType == aaAnimationDataType.Analog)
						{
							dest.Double = expression.m_expressionValue.Double;
						}
						else if (AnimationDataType == aaAnimationDataType.String)
							dest.CustomEnum = expression.m_expressionValue.CustomEnum;
						break;
					default:
						dest.Double = expression.m_expressionValue.Double;
						break;
				}
			}
			catch (Exception)
			{
				Logger.LogError( String.Format (aaGraphicLibraryResource.GetString("PushButtonAnimation.CantConvertValue")
					, expression.ExpressionString, valType.ToString() ));

				// On a conversion failure, every data source status of the attribute is set to bad
				// quality with BadInvalidAction before false is returned.
				int i, count;

				// Go through attribute's dataSources and set status to false.
				if (m_attribute.DataSourceValueStatus != null)
				{
					count = m_attribute.DataSourceValueStatus.Length;
					for(i=0; i<count; i++) 
					{
                        if (m_attribute.DataSourceValueStatus[i] != null)
                        {
                            m_attribute.DataSourceValueStatus[i].Quality.OpcQuality = OpcQualityMask.StatusBad;
                            m_attribute.DataSourceValueStatus[i].Status.Category = aaDataStatusCategory.BadInvalidAction;
                        }
					}
				}

				return false;
			}

			return true;
		}
		#endregion

		#region Protected Member Variables
		/// <summary>
		/// Selects the operation passed to CalculateValues. It exists only in memory; none of the
		/// Save methods here write it.
		/// </summary>
		protected enum aaCalculationType
		{
			Increment = 0,
			Decrement = 1,
			Multiply = 2,
			Divide = 3,
		}
		#endregion
    }

}
