/*
 * Hosts the editor panel for an analog push-button animation: it fills the radio buttons,
 * expression editors, check boxes, delay box and shortcut control from an aaPushButtonAnimation
 * and writes them back. Initialize must run first, then LoadData fills the controls and SaveData
 * copies them back. UpdateEnabledState works out which options fit the chosen action and the
 * read-only mode. A preview button turns mouse and Space-key presses into one down and one up
 * step, and each step changes the shared m_previewValue. The splitter position is kept in a
 * preferences object stored in the graphic element's shared ambient data, so later editors can
 * reuse it.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing; // Rectangle

using ElleLix.Diagnostics;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;

#endregion

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Gets the attribute editor, split container and bottom host panel from aaAnalogControl;
    /// InitializeComponent adds its own layout into that host panel.
    /// </summary>
    public class aaPushButtonAnalogControl : aaAnalogControl
    {
        #region Members
        
        /// <summary>
        /// The value last shown as sent in the preview. The preview, HandleMouseDown, HandleMouseUp
        /// and CalculatePreviewValue all read and replace it, so each press builds on the one
        /// before.
        /// </summary>
        protected string m_previewValue;
        /// <summary>
        /// Start value for the Increment, Decrement, Multiply and Divide previews. It is also the
        /// fallback when m_previewValue can't be parsed as a number.
        /// </summary>
        private const string m_defaultMathPreviewValue = "100";
        /// <summary>
        /// Set while LoadData writes into the controls, so the CheckedChanged handlers don't
        /// rebuild enabled state or the preview from a half-loaded form.
        /// </summary>
        private bool m_loadingAnimation = false;
        /// <summary>
        /// The editor passed to Initialize. ValidateExpression uses this copy to ask for the
        /// current animation to be checked again.
        /// </summary>
        protected IAnimationEditor m_AnimationEditor;
        /// <summary>
        /// Set when a mouse or Space press has already run HandleMouseDown, so the Click that
        /// follows doesn't run it a second time.
        /// </summary>
        private bool m_isMouseDownProcessed = false;
        /// <summary>
        /// Set by Click after it has run HandleMouseUp, so the MouseUp or KeyUp that follows
        /// doesn't run it a second time.
        /// </summary>
        private bool m_isMouseUpProcessed = false;
		/// <summary>
		/// Taken from the animation in the Load handler; SaveVariables does nothing while it is
		/// still null.
		/// </summary>
		private aaGraphicElement m_GraphicElement;
		/// <summary>
		/// Holds the splitter distance for this session. The same object is shared through the
		/// element's ambient data under the session-variables key.
		/// </summary>
		private aaPushButtonAnalogPagePreferences m_PushButtonAnalogPagePreference;

       
        #endregion Members

        #region Init
        /// <summary>
        /// The two value editors are wired here rather than in the designer code, so any change to
        /// either expression asks the animation editor to validate again.
        /// </summary>
        public aaPushButtonAnalogControl()
        {
            InitializeComponent();
            m_editValue1Expression.ExpressionChanged += new ExpressionChangedEventHandler(m_editValue1Expression_ExpressionChanged);
            m_editValue2Expression.ExpressionChanged += new ExpressionChangedEventHandler(m_editValue2Expression_ExpressionChanged);

			// Preferences are looked up on Load, not in the constructor, because the animation is
			// only known once Initialize has run.
			this.Load += new EventHandler(aaPushButtonAnalogControl_Load);
        }

		private void aaPushButtonAnalogControl_Load(object sender, EventArgs e)
		{
			// Its better not to do initialy eleemnts, but use animations  ones as some times this method may be called no animations exists
			if (m_animation != null)
			{
				// Everything below depends on the animation's graphic element; without one, no
				// preferences are found and LoadData leaves the splitter alone.
				m_GraphicElement = m_animation.GraphicElement;

				if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
				{
					// Reuses a preferences object already stored in the ambient data, if one
					// exists. The as-cast gives null when the key holds an object of another type,
					// and a new object then takes its place.
					m_PushButtonAnalogPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.aaSessionVariablesData) as aaPushButtonAnalogPagePreferences;
				

					if (m_PushButtonAnalogPagePreference == null)
					{
						m_PushButtonAnalogPagePreference = new aaPushButtonAnalogPagePreferences();
						if (m_PushButtonAnalogPagePreference != null)
						{
							// Stores the new object at once, so another editor that reads the same
							// key gets this instance.
							m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.aaSessionVariablesData, m_PushButtonAnalogPagePreference);
						}
					}
				}
			}
		}

        /// <summary>
        /// Must be called before LoadData, since the expression editors and shortcut control need
        /// their own Initialize calls before data can be loaded into them.
        /// </summary>
        public override void Initialize(IAnimationEditor animationEditor, 
                                               aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_AnimationEditor = animationEditor;

            m_expressionEdit.Initialize(animationEditor, animation);
            // Limits the main tag editor to writable attributes, because the button writes its
            // result to that attribute. The two value editors keep the All filter set in the
            // designer code.
            m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;
            m_editValue1Expression.Initialize(animationEditor, animation);
            m_editValue2Expression.Initialize(animationEditor, animation);
            m_shortcutControl.Initialize();

            // Enabled/Disable controls
            UpdateEnabledState();
        }

       
        /// <summary>
        /// Load data into the user interface.
        /// </summary>
        public override void LoadData()
        {
            // Any animation of another type leaves the controls as they are.
            aaPushButtonAnimation animation = m_animation as aaPushButtonAnimation;

            if (animation == null)
                return;

            // Must stay set until every control is filled, since setting PushButtonAction and the
            // check boxes raises CheckedChanged events.
            m_loadingAnimation = true;
            // Select the tag reference
            m_expressionEdit.LoadData(animation.Attribute);

            // Action
            if (IsSupportedButtonAction(animation.PushButtonAction))
            {
                // The setter checks exactly one radio button. An action this panel doesn't list is
                // shown as Direct, and SaveData will then store Direct.
                PushButtonAction = animation.PushButtonAction;
            }
            else
            {
                PushButtonAction = aaPushButtonAction.Direct; // default
            }

            // A null value expression leaves that editor holding its previous text.
            if (animation.Value1 != null)
                m_editValue1Expression.LoadData(animation.Value1);
            if (animation.Value2 != null)
                m_editValue2Expression.LoadData(animation.Value2);

            if (m_animationEditor != null && !m_animationEditor.IsReadOnly)
            {
                // The browser buttons are turned on only when the editor exists and isn't
                // read-only; otherwise they keep whatever state they had.
                m_editValue1Expression.BrowserButton.Enabled = true;
                m_editValue2Expression.BrowserButton.Enabled = true;
            }

            m_checkOnButtonRelease.Checked = animation.TransmitValueOnButtonRelease;
            m_checkSendDataContinuous.Checked = animation.ContinuouslyTransmitOnButtonDown;
            // The delay is converted to decimal for the NumericUpDown. A value outside the
            // designer range of 100 to 60000 can make the Value setter throw.
            m_editTimeBetweenDataSend.Value = (decimal)animation.ContinuouslyTransmitOnButtonDownDelay;
            m_shortcutControl.ShortcutKey = animation.ShortcutKey;

            m_loadingAnimation = false;
            // Runs after the flag is cleared, so enabled state and preview are rebuilt once from
            // the fully loaded controls.
            UpdateEnabledState();
            UpdatePreview();

			// Stays null if LoadData runs before the Load event or when the animation had no
			// graphic element, and then the splitter is not restored.
			if (m_PushButtonAnalogPagePreference != null)
			{
				int splitpos = m_PushButtonAnalogPagePreference.SplitDistance;

				// A stored distance of zero or less counts as nothing saved.
				if (splitpos > 0)
				{
					try
					{
						// A distance that doesn't fit the current control size can make this
						// setter throw; the error is logged so the rest of the load still counts.
						m_splitContainer.SplitterDistance = splitpos;

					}
					catch (Exception ex)
					{
						string msg = string.Format("Error: Push Button Analog animation session variable settings failed for the following reason: '{0}'", ex.ToString());
						Logger.LogError(msg);
					}
				}
			}
	

            
        }

        /// <summary>
        /// Save data in the user interface.
        /// </summary>
        public override void SaveData()
        {
            
            // A checked box that UpdateEnabledState has disabled is cleared here, so an option
            // that doesn't fit the current action is never saved as on.
            if (m_checkOnButtonRelease.Checked)
                m_checkOnButtonRelease.Checked = m_checkOnButtonRelease.Enabled;

            if (m_checkSendDataContinuous.Checked)
                m_checkSendDataContinuous.Checked = m_checkSendDataContinuous.Enabled;

            aaPushButtonAnimation animation = m_animation as aaPushButtonAnimation;

            if (animation == null)
                return;

            // The two value editors write into the animation's existing Value1 and Value2 objects,
            // unlike LoadData, which checks them for null first.
            m_expressionEdit.SaveData(animation.Attribute);
            animation.PushButtonAction = PushButtonAction;
            m_editValue1Expression.SaveData(animation.Value1);
            m_editValue2Expression.SaveData(animation.Value2);

            animation.TransmitValueOnButtonRelease = m_checkOnButtonRelease.Checked;
            animation.ContinuouslyTransmitOnButtonDown = m_checkSendDataContinuous.Checked;
            // The decimal delay is cast to int, which drops any fraction.
            animation.ContinuouslyTransmitOnButtonDownDelay = (int)m_editTimeBetweenDataSend.Value;
            animation.ShortcutKey = m_shortcutControl.ShortcutKey;

        }
	    /// <summary>
	    /// Stores the current splitter distance in the shared preferences object for the next
	    /// LoadData. It needs the graphic element taken in the Load handler and does nothing
	    /// without one.
	    /// </summary>
	    public override void SaveVariables()
		{
			if (m_GraphicElement != null)
			{

				if (m_GraphicElement.SharedAmbientData == null)
				{
					return;
				}
				if (m_PushButtonAnalogPagePreference == null)
				{
					m_PushButtonAnalogPagePreference = new aaPushButtonAnalogPagePreferences();
				}
				if (m_PushButtonAnalogPagePreference != null)
				{
					// The preferences object is stored before its SplitDistance is set; the stored
					// entry refers to the same object.
					m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.aaSessionVariablesData, m_PushButtonAnalogPagePreference);

					m_PushButtonAnalogPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
				}
			}
		}

		/// <summary>
		/// Passes the request on to each of the three expression editors, so each shows its own
		/// error state.
		/// </summary>
		public override void UpdateErrorStatus()
        {
            m_expressionEdit.UpdateErrorStatus();
            m_editValue1Expression.UpdateErrorStatus();
            m_editValue2Expression.UpdateErrorStatus();
        }
        #endregion Implementation.



        #region Properties
        /// <summary>
        /// The action that the pushbutton is to perform
        /// </summary>
        private aaPushButtonAction PushButtonAction
        {
            // When no radio button is checked, the result is Direct. When more than one is
            // checked, the last match in this order wins.
            get
            {
                aaPushButtonAction action = aaPushButtonAction.Direct;

                if (m_radioDirect.Checked) action = aaPushButtonAction.Direct;
                if (m_radioToggle.Checked) action = aaPushButtonAction.Toggle;
                if (m_radioSet.Checked) action = aaPushButtonAction.SetValue;
                if (m_radioIncrement.Checked) action = aaPushButtonAction.Increment;
                if (m_radioDecrement.Checked) action = aaPushButtonAction.Decrement;
                if (m_radioMultiply.Checked) action = aaPushButtonAction.Multiply;
                if (m_radioDivide.Checked) action = aaPushButtonAction.Divide;

                return action;
            }
            // Unchecks every other button as well, so the form always shows exactly the one action
            // given.
            set
            {
                m_radioDirect.Checked = (value == aaPushButtonAction.Direct);
                m_radioToggle.Checked = (value == aaPushButtonAction.Toggle);
                m_radioSet.Checked = (value == aaPushButtonAction.SetValue);
                m_radioIncrement.Checked = (value == aaPushButtonAction.Increment);
                m_radioDecrement.Checked = (value == aaPushButtonAction.Decrement);
                m_radioMultiply.Checked = (value == aaPushButtonAction.Multiply);
                m_radioDivide.Checked = (value == aaPushButtonAction.Divide);
            }
        }

        /// <summary>
        /// First value in the expression
        /// </summary>
        private string Expression1String
        {
            // When the editor is empty, it falls back to the label's text with a resource string
            // removed, so the preview still shows something readable.
            get
            {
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

        /// <summary>
        /// Second value in the expression
        /// </summary>
        private string Expression2String
        {
            get
            {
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
		#endregion Properties

		#region Private Methods

		/// <summary>
		/// Lists the seven actions this analog panel handles; LoadData shows any other stored
		/// action as Direct.
		/// </summary>
		private bool IsSupportedButtonAction(aaPushButtonAction action)
		{
			switch (action)
			{
				case aaPushButtonAction.Direct:
				case aaPushButtonAction.Toggle:
				case aaPushButtonAction.SetValue:
				case aaPushButtonAction.Increment:
				case aaPushButtonAction.Decrement:
				case aaPushButtonAction.Multiply:
				case aaPushButtonAction.Divide:
					return true;
				default:
					return false;
			}
		}



		/// <summary>
		/// Update the enabled state of controls.
		/// </summary>
		private void UpdateEnabledState()
        {
            // Check permissions
            if (m_animationEditor != null
                && m_animationEditor.IsReadOnly)
            {
                // In read-only mode every option and the shortcut are disabled, while the value
                // editors and delay unit label keep their state.
                m_radioDirect.Enabled = false;
                m_radioToggle.Enabled = false;
                m_radioSet.Enabled = false;
                m_radioIncrement.Enabled = false;
                m_radioDecrement.Enabled = false;
                m_radioMultiply.Enabled = false;
                m_radioDivide.Enabled = false;
                m_checkOnButtonRelease.Enabled = false;
                m_checkSendDataContinuous.Enabled = false;
                m_labelTimeBetweenDataSendNumeric.Enabled = false;
                m_editTimeBetweenDataSend.Enabled = false;
                m_shortcutControl.Enabled = false;
            }
            else
            {
                aaPushButtonAction action = PushButtonAction;

                // The static Supports* checks on aaPushButtonAnimation decide which options fit
                // the action; this control only turns their answers into enabled states.
                bool supportsOnButtonRelease = aaPushButtonAnimation.SupportsTransmitOnButtonRelease(action);
                m_checkOnButtonRelease.Enabled = supportsOnButtonRelease;

                bool supportsSendContinuous = aaPushButtonAnimation.SupportsContinuousTransmit(action);
                // Transmitting on release and sending continuously exclude each other: a checked
                // release option disables the continuous box, and the check further down does the
                // reverse.
                if (supportsOnButtonRelease && m_checkOnButtonRelease.Checked)
                {
                    supportsSendContinuous = false;
                }
                m_checkSendDataContinuous.Enabled = supportsSendContinuous;

                // The delay label, edit box and unit label are only active when continuous sending
                // is both allowed and checked.
                m_labelTimeBetweenDataSendNumeric.Enabled = m_checkSendDataContinuous.Checked && supportsSendContinuous;
                m_editTimeBetweenDataSend.Enabled = m_checkSendDataContinuous.Checked && supportsSendContinuous;
                m_labelTimeBetweenDataSendNumericMillisecond.Enabled = m_checkSendDataContinuous.Checked && supportsSendContinuous;

                // Force to disabled if sending continuously AND "Also transmit value when the button is released is checked
                if (m_checkSendDataContinuous.Enabled && m_checkSendDataContinuous.Checked)
                {
                    m_checkOnButtonRelease.Enabled = false;
                }

                // Value 1
                bool supportsValue1 = aaPushButtonAnimation.SupportsValue1Expression(action);
                m_labelValue1Expression.Enabled = supportsValue1;
                m_editValue1Expression.Enabled = supportsValue1;

                // Value 2
                bool supportsValue2 = aaPushButtonAnimation.SupportsValue2Expression(action);
                m_labelValue2Expression.Enabled = supportsValue2;
                m_editValue2Expression.Enabled = supportsValue2;
                // Value 2 is made read-only and loses IntelliSense as well as being disabled, so
                // its inline text box can't be typed into when the action has no second value.
                m_editValue2Expression.InlineTextBox.SuppressIntellisense = m_editValue2Expression.InlineTextBox.ReadOnly = !supportsValue2;
            }
        }

        /// <summary>
        /// Update the value shown in the preview area.
        /// </summary>
        private void UpdatePreview()
        {
            // Update the preview area            
            string actionDescription = string.Empty;
            // Cleared first so no old value is left showing, even when the switch below doesn't
            // set a new preview value.
            m_labelValueSent.Text = string.Empty;
            switch (this.PushButtonAction)
            {
                case aaPushButtonAction.Direct:
                    actionDescription = aaGraphicEditorResource.GetString("PushButtonAnalogControl.aaPushButtonAction.Direct");
                    // Direct shows value 2 before any press, because HandleMouseUp sets value 2 on
                    // release and HandleMouseDown sets value 1 on press.
                    m_previewValue = this.Expression2String;
                    break;
                case aaPushButtonAction.Toggle:
                    actionDescription = aaGraphicEditorResource.GetString("PushButtonAnalogControl.aaPushButtonAction.Toggle");
                    m_previewValue = this.Expression1String;
                    break;
                case aaPushButtonAction.SetValue:
                    actionDescription = aaGraphicEditorResource.GetString("PushButtonAnalogControl.aaPushButtonAction.Set");
                    // Set has no value before the first press, so the value label starts empty.
                    m_previewValue = string.Empty;
                    break;
                case aaPushButtonAction.Increment:
                    actionDescription = aaGraphicEditorResource.GetString("PushButtonAnalogControl.aaPushButtonAction.Increment");
                    // Each math action restarts from 100, so pressing Increment with value 1 set
                    // to 5 shows 105, then 110.
                    m_previewValue = m_defaultMathPreviewValue;
                    break;
                case aaPushButtonAction.Decrement:
                    actionDescription = aaGraphicEditorResource.GetString("PushButtonAnalogControl.aaPushButtonAction.Decrement");
                    m_previewValue = m_defaultMathPreviewValue;
                    break;
                case aaPushButtonAction.Multiply:
                    actionDescription = aaGraphicEditorResource.GetString("PushButtonAnalogControl.aaPushButtonAction.Multiply");
                    m_previewValue = m_defaultMathPreviewValue;
                    break;
                case aaPushButtonAction.Divide:
                    actionDescription = aaGraphicEditorResource.GetString("PushButtonAnalogControl.aaPushButtonAction.Divide");
                    m_previewValue = m_defaultMathPreviewValue;
                    break;
                default:
                    break;
            }
            m_labelPreviewDescription.Text = actionDescription;
            // If the action matched no case, the previous m_previewValue is shown again unchanged.
            m_labelValueSent.Text = m_previewValue.ToString();
        }

        /// <summary>
        /// Applies the math action to the current preview value, with value 1 as the operand, and
        /// returns the result as a whole-number string. If value 1 isn't a number, the no-preview
        /// text comes back instead.
        /// </summary>
        private string CalculatePreviewValue(aaPushButtonAction action)
        {
            double tempPreviewValue;
            double value1;
            string notApplicable = aaGraphicEditorResource.GetString("PushButtonAnalogControl.NoPreview");
  
            try
            {
                // Double.Parse follows the current culture. When parsing fails, for example on the
                // no-preview text from an earlier call, the math starts again from 100.
                tempPreviewValue = Double.Parse(m_previewValue);
            }
            catch (Exception)
            {
                tempPreviewValue = Double.Parse(m_defaultMathPreviewValue);
            }
                
            try
            {
                // Example: preview 100, value 1 "2.5", Multiply gives 250; Increment with "7.9"
                // gives 107.9.
                value1 = Double.Parse(Expression1String);
                switch (action)
                {
                    case aaPushButtonAction.Increment:
                        tempPreviewValue = tempPreviewValue + value1;
                        break;
                    case aaPushButtonAction.Decrement:
                        tempPreviewValue = tempPreviewValue - value1;
                        break;
                    case aaPushButtonAction.Multiply:
                        tempPreviewValue = tempPreviewValue * value1;
                        break;
                    case aaPushButtonAction.Divide:
                        tempPreviewValue = tempPreviewValue / value1;
                        break;
                }
                
            }
            catch (Exception)
            {
                return notApplicable;
            }
     
            // The cast to int cuts off the fraction, so 107.9 is shown as 107 and the next press
            // builds on 107.
            return ((int)tempPreviewValue).ToString();
        }    
        

       

        #endregion Private Methods

        #region Events

        /// <summary>
        /// Shared by all seven action radio buttons; a change of action rebuilds both enabled state
        /// and preview.
        /// </summary>
        private void m_radioAction_CheckedChanged(object sender, EventArgs e)
        {
            if (m_loadingAnimation)
                return;

            UpdateEnabledState();
            UpdatePreview();
        }

        /// <summary>
        /// The release option decides whether continuous sending may be enabled, so the enabled
        /// state is rebuilt.
        /// </summary>
        private void m_checkOnButtonRelease_CheckedChanged(object sender, EventArgs e)
        {
            if (m_loadingAnimation)
                return;

            UpdateEnabledState();
        }

        private void m_checkSendDataContinuous_CheckedChanged(object sender, EventArgs e)
        {
            if (m_loadingAnimation)
                return;

            UpdateEnabledState();
        }

        /// <summary>
        /// A mouse press runs the down step at once; Click and MouseUp then finish the press.
        /// </summary>
        private void m_buttonPreview_MouseDown(object sender, MouseEventArgs e)
        {
            HandleMouseDown();

            // Click checks this flag and then clears it.
            m_isMouseDownProcessed = true; // prevent the mouse click event in this set from processing
        }

        private void m_buttonPreview_MouseUp(object sender, MouseEventArgs e)
        {
            // The code relies on Click arriving before MouseUp: after Click has run the up step,
            // this MouseUp only clears the flag. A release outside the button raises no Click, so
            // the up step runs here.
            if (!m_isMouseUpProcessed) // if mouseup is not triggered by a mouseclick
            {
                HandleMouseUp();
            }
            else
            {
                m_isMouseUpProcessed = false;
            }
        }

        /// <summary>
        /// Only Space gets this treatment; other keys that click the button reach Click without a
        /// down step first, and Click then runs it.
        /// </summary>
        private void m_buttonPreview_KeyDown(object sender, KeyEventArgs e)
        {
            // simulate a mouse down event for keyboard navigations 
            if (e.KeyCode == Keys.Space)
            {
                HandleMouseDown();
                m_isMouseDownProcessed = true; // prevent the click raised on key release from processing the press again
            }
        }

        private void m_buttonPreview_KeyUp(object sender, KeyEventArgs e)
        {
            // simulate a mouse up event for keyboard navigations
            if (e.KeyCode == Keys.Space)
            {
                // Same pairing as MouseUp: a Click raised by this key press has already run the up
                // step, so this handler only clears the flag.
                if (!m_isMouseUpProcessed) // if keyup is not preceded by a click
                {
                    HandleMouseUp();
                }
                else
                {
                    m_isMouseUpProcessed = false;
                }
            }
        }

        /// <summary>
        /// Makes sure every click runs exactly one down step and one up step. A normal mouse press
        /// runs MouseDown, then Click (up step), then MouseUp (flag cleared). A click with no down
        /// step first runs both steps here.
        /// </summary>
        private void m_buttonPreview_Click(object sender, EventArgs e)
        {
            if (!m_isMouseDownProcessed) // if mouse up is trigger by a keyboard click
            {
                HandleMouseDown();
            }
            else // Reset the flag for mouse down
            {
                m_isMouseDownProcessed = false;
            }
            HandleMouseUp();
            m_isMouseUpProcessed = true; // prevent mouse up event processing
        }

        /// <summary>
        /// The press half of the preview. Direct always sends value 1 on press. Toggle, Set and the
        /// math actions change the value on press only when transmit-on-release is off.
        /// </summary>
        private void HandleMouseDown()
        {
            aaPushButtonAction action = this.PushButtonAction;

            //Update preview
            switch (action)
            {
                case aaPushButtonAction.Direct:
                    m_previewValue = Expression1String;
                    break;
                case aaPushButtonAction.Toggle:
                    if (!m_checkOnButtonRelease.Checked)
                    {
                        // Toggle swaps between the two values. Any other current value, such as
                        // the empty string after Set, starts at value 1.
                        if (m_previewValue == Expression1String)
                        {
                            m_previewValue = Expression2String;
                        }
                        else if (m_previewValue == Expression2String)
                        {
                            m_previewValue = Expression1String;
                        }
                        else
                        {
                            m_previewValue = Expression1String;
                        }
                    }
                    break;
                case aaPushButtonAction.SetValue:
                    if (!m_checkOnButtonRelease.Checked)
                    {
                        m_previewValue = Expression1String;
                    }
                    break;
                case aaPushButtonAction.Increment:
                case aaPushButtonAction.Decrement:
                case aaPushButtonAction.Multiply:
                case aaPushButtonAction.Divide:
                    if (!m_checkOnButtonRelease.Checked)
                    {
                        // Each press builds on the last, because CalculatePreviewValue starts from
                        // the current m_previewValue.
                        m_previewValue = CalculatePreviewValue(action);
                    }
                    break;
                default:
                    break;
            }
            
            // update the value sent label
            m_labelValueSent.Text = m_previewValue.ToString();
        }

        /// <summary>
        /// The release half of the preview. Direct goes back to value 2. Toggle, Set and the math
        /// actions change the value on release only when transmit-on-release is on, so exactly one
        /// of the two steps changes the value.
        /// </summary>
        private void HandleMouseUp()
        {
            aaPushButtonAction action = this.PushButtonAction;

            switch (action)
            {
                case aaPushButtonAction.Direct:
                    m_previewValue = Expression2String;
                    break;
                case aaPushButtonAction.Toggle:
                    if (m_checkOnButtonRelease.Checked)
                    {
                        if (m_previewValue == Expression1String)
                        {
                            m_previewValue = Expression2String;
                        }
                        else if (m_previewValue == Expression2String)
                        {
                            m_previewValue = Expression1String;
                        }
                        else
                        {
                            m_previewValue = Expression1String;
                        }
                    }
                    break;
                case aaPushButtonAction.SetValue:
                    if (m_checkOnButtonRelease.Checked)
                    {
                        m_previewValue = Expression1String;
                    }
                    break;
                case aaPushButtonAction.Increment:
                case aaPushButtonAction.Decrement:
                case aaPushButtonAction.Multiply:
                case aaPushButtonAction.Divide:
                    if (m_checkOnButtonRelease.Checked)
                    {
                        m_previewValue = CalculatePreviewValue(action);
                    }
                    break;
                default:
                    break;
            }
            // Always refreshed, even when the switch left the value unchanged.
            m_labelValueSent.Text = m_previewValue.ToString();
        }

        private void m_editValue1Expression_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
        }

        private void m_editValue2Expression_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
        }

        // this helps when any of the 2 expression value changes.
        private void ValidateExpression()
        {
            // Only validate the current animation
            if (m_AnimationEditor != null)
            {
                // Skipped until Initialize has stored the editor, so changes made during
                // construction or the designer setup start no validation.
                m_AnimationEditor.ValidateCurrentAnimation();
            }
        }

        #endregion Events


        #region Dispose


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container only exists when the designer added components; the base
            // class disposes the child controls.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Designer Generated Code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaPushButtonAnalogControl));
			this.m_labelValues = new System.Windows.Forms.Label();
			this.m_radioDivide = new System.Windows.Forms.RadioButton();
			this.m_radioMultiply = new System.Windows.Forms.RadioButton();
			this.m_radioDecrement = new System.Windows.Forms.RadioButton();
			this.m_radioIncrement = new System.Windows.Forms.RadioButton();
			this.m_radioSet = new System.Windows.Forms.RadioButton();
			this.m_radioToggle = new System.Windows.Forms.RadioButton();
			this.m_radioDirect = new System.Windows.Forms.RadioButton();
			this.m_labelAction = new System.Windows.Forms.Label();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_editValue1Expression = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
			this.m_labelValue1Expression = new System.Windows.Forms.Label();
			this.m_labelValue2Expression = new System.Windows.Forms.Label();
			this.m_editValue2Expression = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
			this.m_linePreviewSeparator = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.m_labelPreviewDescription = new System.Windows.Forms.Label();
			this.m_labelValueSent = new System.Windows.Forms.Label();
			this.m_labelValue = new System.Windows.Forms.Label();
			this.m_buttonPreview = new System.Windows.Forms.Button();
			this.m_labelPreview = new System.Windows.Forms.Label();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_labelTimeBetweenDataSendNumericMillisecond = new System.Windows.Forms.Label();
			this.m_labelSendValue = new System.Windows.Forms.Label();
			this.m_labelTimeBetweenDataSendNumeric = new System.Windows.Forms.Label();
			this.m_checkOnButtonRelease = new System.Windows.Forms.CheckBox();
			this.m_editTimeBetweenDataSend = new System.Windows.Forms.NumericUpDown();
			this.m_shortcutControl = new ElleLix.Visualization.AnimationEditor.aaShortcutControl();
			this.m_checkSendDataContinuous = new System.Windows.Forms.CheckBox();
			this.m_bottomHostPanel.SuspendLayout();
			this.m_splitContainer.Panel1.SuspendLayout();
			this.m_splitContainer.Panel2.SuspendLayout();
			this.m_splitContainer.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).BeginInit();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_editTimeBetweenDataSend)).BeginInit();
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
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			// 
			// m_labelValues
			// 
			resources.ApplyResources(this.m_labelValues, "m_labelValues");
			this.m_labelValues.Name = "m_labelValues";
			// 
			// m_radioDivide
			// 
			resources.ApplyResources(this.m_radioDivide, "m_radioDivide");
			this.m_radioDivide.Name = "m_radioDivide";
			this.m_radioDivide.TabStop = true;
			this.m_radioDivide.UseVisualStyleBackColor = true;
			this.m_radioDivide.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckedChanged);
			// 
			// m_radioMultiply
			// 
			resources.ApplyResources(this.m_radioMultiply, "m_radioMultiply");
			this.m_radioMultiply.Name = "m_radioMultiply";
			this.m_radioMultiply.TabStop = true;
			this.m_radioMultiply.UseVisualStyleBackColor = true;
			this.m_radioMultiply.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckedChanged);
			// 
			// m_radioDecrement
			// 
			resources.ApplyResources(this.m_radioDecrement, "m_radioDecrement");
			this.m_radioDecrement.Name = "m_radioDecrement";
			this.m_radioDecrement.TabStop = true;
			this.m_radioDecrement.UseVisualStyleBackColor = true;
			this.m_radioDecrement.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckedChanged);
			// 
			// m_radioIncrement
			// 
			resources.ApplyResources(this.m_radioIncrement, "m_radioIncrement");
			this.m_radioIncrement.Name = "m_radioIncrement";
			this.m_radioIncrement.TabStop = true;
			this.m_radioIncrement.UseVisualStyleBackColor = true;
			this.m_radioIncrement.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckedChanged);
			// 
			// m_radioSet
			// 
			resources.ApplyResources(this.m_radioSet, "m_radioSet");
			this.m_radioSet.Name = "m_radioSet";
			this.m_radioSet.TabStop = true;
			this.m_radioSet.UseVisualStyleBackColor = true;
			this.m_radioSet.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckedChanged);
			// 
			// m_radioToggle
			// 
			resources.ApplyResources(this.m_radioToggle, "m_radioToggle");
			this.m_radioToggle.Name = "m_radioToggle";
			this.m_radioToggle.TabStop = true;
			this.m_radioToggle.UseVisualStyleBackColor = true;
			this.m_radioToggle.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckedChanged);
			// 
			// m_radioDirect
			// 
			resources.ApplyResources(this.m_radioDirect, "m_radioDirect");
			this.m_radioDirect.Name = "m_radioDirect";
			this.m_radioDirect.TabStop = true;
			this.m_radioDirect.UseVisualStyleBackColor = true;
			this.m_radioDirect.CheckedChanged += new System.EventHandler(this.m_radioAction_CheckedChanged);
			// 
			// m_labelAction
			// 
			resources.ApplyResources(this.m_labelAction, "m_labelAction");
			this.m_labelAction.Name = "m_labelAction";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel1, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.m_linePreviewSeparator, 1, 2);
			this.tableLayoutPanel2.Controls.Add(this.panel2, 2, 2);
			this.tableLayoutPanel2.Controls.Add(this.panel4, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.panel1, 0, 2);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel1, 3);
			this.tableLayoutPanel1.Controls.Add(this.m_editValue1Expression, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_labelValue1Expression, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_labelValue2Expression, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.m_editValue2Expression, 3, 1);
			this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 58);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// m_editValue1Expression
			// 
			this.m_editValue1Expression.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
			resources.ApplyResources(this.m_editValue1Expression, "m_editValue1Expression");
			this.m_editValue1Expression.Expression = "";
			this.m_editValue1Expression.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
			this.m_editValue1Expression.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_editValue1Expression.Name = "m_editValue1Expression";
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
			// m_editValue2Expression
			// 
			this.m_editValue2Expression.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
			resources.ApplyResources(this.m_editValue2Expression, "m_editValue2Expression");
			this.m_editValue2Expression.Expression = "";
			this.m_editValue2Expression.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
			this.m_editValue2Expression.MinimumSize = new System.Drawing.Size(0, 22);
			this.m_editValue2Expression.Name = "m_editValue2Expression";
			// 
			// m_linePreviewSeparator
			// 
			this.m_linePreviewSeparator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
			resources.ApplyResources(this.m_linePreviewSeparator, "m_linePreviewSeparator");
			this.m_linePreviewSeparator.Name = "m_linePreviewSeparator";
			this.m_linePreviewSeparator.TabStop = false;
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
			// panel4
			// 
			this.tableLayoutPanel2.SetColumnSpan(this.panel4, 3);
			this.panel4.Controls.Add(this.m_radioDivide);
			this.panel4.Controls.Add(this.m_labelAction);
			this.panel4.Controls.Add(this.m_labelValues);
			this.panel4.Controls.Add(this.m_radioMultiply);
			this.panel4.Controls.Add(this.m_radioDirect);
			this.panel4.Controls.Add(this.m_radioIncrement);
			this.panel4.Controls.Add(this.m_radioDecrement);
			this.panel4.Controls.Add(this.m_radioToggle);
			this.panel4.Controls.Add(this.m_radioSet);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.m_labelTimeBetweenDataSendNumericMillisecond);
			this.panel1.Controls.Add(this.m_labelSendValue);
			this.panel1.Controls.Add(this.m_labelTimeBetweenDataSendNumeric);
			this.panel1.Controls.Add(this.m_checkOnButtonRelease);
			this.panel1.Controls.Add(this.m_editTimeBetweenDataSend);
			this.panel1.Controls.Add(this.m_shortcutControl);
			this.panel1.Controls.Add(this.m_checkSendDataContinuous);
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
			// m_labelTimeBetweenDataSendNumeric
			// 
			resources.ApplyResources(this.m_labelTimeBetweenDataSendNumeric, "m_labelTimeBetweenDataSendNumeric");
			this.m_labelTimeBetweenDataSendNumeric.Name = "m_labelTimeBetweenDataSendNumeric";
			// 
			// m_checkOnButtonRelease
			// 
			resources.ApplyResources(this.m_checkOnButtonRelease, "m_checkOnButtonRelease");
			this.m_checkOnButtonRelease.Name = "m_checkOnButtonRelease";
			this.m_checkOnButtonRelease.CheckedChanged += new System.EventHandler(this.m_checkOnButtonRelease_CheckedChanged);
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
			// m_shortcutControl
			// 
			resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
			this.m_shortcutControl.Name = "m_shortcutControl";
			this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
			// 
			// m_checkSendDataContinuous
			// 
			resources.ApplyResources(this.m_checkSendDataContinuous, "m_checkSendDataContinuous");
			this.m_checkSendDataContinuous.Name = "m_checkSendDataContinuous";
			this.m_checkSendDataContinuous.CheckedChanged += new System.EventHandler(this.m_checkSendDataContinuous_CheckedChanged);
			// 
			// aaPushButtonAnalogControl
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "aaPushButtonAnalogControl";
			this.m_bottomHostPanel.ResumeLayout(false);
			this.m_splitContainer.Panel1.ResumeLayout(false);
			this.m_splitContainer.Panel1.PerformLayout();
			this.m_splitContainer.Panel2.ResumeLayout(false);
			this.m_splitContainer.ResumeLayout(false);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_editTimeBetweenDataSend)).EndInit();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Pushbutton action
		/// </summary>
		private System.Windows.Forms.Label m_labelValues;

		/// <summary>
		/// divide
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioDivide;

		/// <summary>
		/// Multiply
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioMultiply;

		/// <summary>
		/// Decrement
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioDecrement;

		/// <summary>
		/// Increment
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioIncrement;

		/// <summary>
		/// Set a value
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioSet;

		/// <summary>
		/// Toggle
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioToggle;

		/// <summary>
		/// Direct
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioDirect;

		/// <summary>
		/// Action
		/// </summary>
		private System.Windows.Forms.Label m_labelAction;

		/// <summary>
		/// This panel is used to store all controls for the Data entry group.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;

		/// <summary>
		/// This line represents the first line in the Preview Area
		/// </summary>
		private System.Windows.Forms.PictureBox m_linePreviewSeparator;

		/// <summary>
		/// This panel holds the send options and the shortcut control
		/// </summary>
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// This panel replesents the panel that exists within the preview area
		/// </summary>
		private System.Windows.Forms.Panel panel2;

		/// <summary>
		/// This label represents Radiobutton description that exists within the 
		/// preview area
		/// </summary>
		private System.Windows.Forms.Label m_labelPreviewDescription;

		/// <summary>
		/// This label represents value sent that exists within the preview area
		/// </summary>
		private System.Windows.Forms.Label m_labelValueSent;

		/// <summary>
		/// This label represents Value that exists within the preview area
		/// </summary>
		private System.Windows.Forms.Label m_labelValue;

		/// <summary>
		/// This button simulates a buttonpressed
		/// </summary>
		private System.Windows.Forms.Button m_buttonPreview;

		/// <summary>
		/// This label represents Preview that exists within the preview area
		/// </summary>
		private System.Windows.Forms.Label m_labelPreview;


		///<summary>
		///This label represents Miiliseconds on Time bewteen Data
		///</summary>
		private System.Windows.Forms.Label m_labelTimeBetweenDataSendNumericMillisecond;

		///<summary>
		///This label represents Send This Value on Time bewteen Data
		///</summary>
		private System.Windows.Forms.Label m_labelSendValue;
		
		///<summary>
		///This label represents Time between Data on Time bewteen Data
		///</summary>
		private System.Windows.Forms.Label m_labelTimeBetweenDataSendNumeric;

		        ///<summary>
        ///m_checkOnButtonRelease is used to send the data when the button is released
        ///</summary>
		private System.Windows.Forms.CheckBox m_checkOnButtonRelease;

		/// <summary>
		/// This control allows you to type in Milliseconds value
		/// </summary>
		private System.Windows.Forms.NumericUpDown m_editTimeBetweenDataSend;

		///<summary>
		///This control allows you to type in the shortcut key value
		///</summary>
		private aaShortcutControl m_shortcutControl;


        /// <summary>
        /// This checkbox indicates that the data should be sent continuous when the button is pressed.
        /// </summary>
		private System.Windows.Forms.CheckBox m_checkSendDataContinuous;

		/// <summary>
		/// Holds the action label and the seven action radio buttons, spanning all three columns of
		/// the outer table.
		/// </summary>
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// Lays out the value 1 and value 2 labels with their editors; it spans three columns of
		/// the outer table.
		/// </summary>
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Its text is value 1 for Expression1String: what Direct sends on press, the first Toggle
		/// value, the Set value and the operand for the math actions.
		/// </summary>
		private aaExpressionEdit m_editValue1Expression;
		/// <summary>
		/// Its text is the fallback for Expression1String when the value 1 editor is empty.
		/// </summary>
		private System.Windows.Forms.Label m_labelValue1Expression;
		/// <summary>
		/// Its text is the fallback for Expression2String when the value 2 editor is empty.
		/// </summary>
		private System.Windows.Forms.Label m_labelValue2Expression;
		/// <summary>
		/// Its text is value 2 for Expression2String: what Direct sends on release, and the second
		/// Toggle value.
		/// </summary>
		private aaExpressionEdit m_editValue2Expression;
		#endregion
     
    }
}
