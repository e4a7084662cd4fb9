/*
 * Edits a blink animation: it loads the animation's expression, trigger condition, speed,
 * visibility mode and the blink style of each attribute (text, line, fill) into radio buttons,
 * check boxes and color buttons, and writes them back on save. The hosting editor calls Initialize
 * to hand over the animation. Then the Load event finds the page preferences in the graphic
 * element's shared ambient data, and LoadData fills the controls and restores the splitter
 * distance. SaveData and SaveVariables write the animation and the splitter distance back. Which
 * attribute check boxes can be used is decided by the animated element's type, with a recursive
 * search into icon groups, and color button edits reach the animation as soon as they are made.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ElleLix.Diagnostics;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Summary description for aaBlinkBinaryControl.
	/// </summary>
	public class aaBlinkBinaryControl 
		: aaBinaryControl
	{
		/// <summary>
		/// hold blink animation object
		/// </summary>
		aaBlinkAnimation m_blinkAnimation = null;
		/// <summary>
		/// graphic element hosting the blink animation
		/// </summary>
		private aaGraphicElement m_GraphicElement;
		/// <summary>
		/// blink page preferences kept in the shared ambient data
		/// </summary>
		private aaBlinkPagePreferences m_BlinkPagePreference;
		/// <summary>
		/// Designer-created controls; their text, positions and layout come from resources applied
		/// in InitializeComponent.
		/// </summary>
		private System.Windows.Forms.Label BlinkSpeed_label;
		/// <summary>
		/// The three check boxes choose which attributes blink; each one's CheckedChanged handler
		/// turns its matching color button on or off.
		/// </summary>
		private System.Windows.Forms.CheckBox m_checkFillColor;
		private System.Windows.Forms.CheckBox m_checkLineColor;
		private System.Windows.Forms.CheckBox m_checkTextColor;
		/// <summary>
		/// Visible blinking recolors the chosen attributes; choosing invisible disables every
		/// attribute check box and color button.
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioBlinkInvisible;
		private System.Windows.Forms.RadioButton m_radioBlinkVisible;
		private System.Windows.Forms.Label BlinkAttr_label;
        /// <summary>
        /// Speed choices, mapped to aaBlinkSpeed by LoadData and SaveData.
        /// </summary>
        private System.Windows.Forms.RadioButton m_radioBlinkFast;
        private System.Windows.Forms.RadioButton m_radioBlinkMedium;
        private System.Windows.Forms.RadioButton m_radioBlinkSlow;
		/// <summary>
		/// Chooses whether blinking happens while the expression is true or while it is false.
		/// </summary>
		private System.Windows.Forms.RadioButton m_radioBlinkFalse;
		private System.Windows.Forms.RadioButton m_radioBlinkTrue;
		private System.Windows.Forms.Label BlinkCondition_label;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        /// <summary>
        /// These hold the blink style for text, line and fill; the designer creates them
        /// color-only, and the constructor switches them to full styles.
        /// </summary>
        private GraphicEditor.ColorPicker.aaColorButton m_colorButtonText;
        private GraphicEditor.ColorPicker.aaColorButton m_colorButtonLine;
        private GraphicEditor.ColorPicker.aaColorButton m_colorButtonFill;

		#region Construction
		/// <summary>
		/// constructor
		/// </summary>
		public aaBlinkBinaryControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Load all the animation indicators
            m_colorButtonFill.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectBlinkFillStyle");
            m_colorButtonLine.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectBlinkLineStyle");
            m_colorButtonText.StyleDialogText = aaGraphicEditorResource.GetString("StyleDialogCaption.SelectBlinkTextStyle");
            
            // Enable full styled setting for color buttons
            m_colorButtonFill.ColorOnly = false; 
            m_colorButtonLine.ColorOnly = false; 
            m_colorButtonText.ColorOnly = false;

            // Events to track style changes from the color buttons
            m_colorButtonText.FillStyleChanged += new aaStyleChangedEventHandler(Text_ColorButton_FillStyleChanged);
            // Each handler copies the button's edited style straight into the animation, so the
            // change reaches it before SaveData runs.
            m_colorButtonLine.FillStyleChanged += new aaStyleChangedEventHandler(Line_ColorButton_FillStyleChanged);
            m_colorButtonFill.FillStyleChanged += new aaStyleChangedEventHandler(Fill_ColorButton_FillStyleChanged);

            m_radioBlinkInvisible.CheckedChanged += new EventHandler(Blink_Invisible_radio_CheckedChanged);
            // These keep each color button's Enabled state equal to its check box's Checked state.
            m_checkFillColor.CheckedChanged += new EventHandler(FillColorCheck_CheckedChanged);
            m_checkLineColor.CheckedChanged += new EventHandler(LineColorCheck_CheckedChanged);
            m_checkTextColor.CheckedChanged += new EventHandler(TextColorCheck_CheckedChanged);

            // The Load handler needs Initialize to have set m_blinkAnimation already; otherwise no
            // preferences are found and LoadData does not restore the splitter.
            Load += new EventHandler(aaBlinkBinaryControl_Load);
        }

        /// <summary>
        /// retrieve the blink page preferences from the shared ambient data of the hosting graphic element
        /// </summary>
        private void aaBlinkBinaryControl_Load(object sender, EventArgs e)
        {
            // Get the hosting graphic element 
            if (m_blinkAnimation != null)
            {
                // Kept in a field so SaveVariables can later store preferences on the same
                // element.
                m_GraphicElement = m_blinkAnimation.GraphicElement;
                if ( m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null )
                {
                    // The as cast gives null both when nothing is stored and when the stored
                    // object has another type; either way new preferences are created below.
                    m_BlinkPagePreference  = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.BlinkPagePreferences) as aaBlinkPagePreferences;
                    if (m_BlinkPagePreference == null)
                    {
                        // Registering the new default object means a later lookup under this key
                        // finds preferences instead of creating them again.
                        m_BlinkPagePreference = new aaBlinkPagePreferences();
                        if (m_BlinkPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.BlinkPagePreferences, m_BlinkPagePreference);
                        }
                    }
                }
            }
        }

        void TextColorCheck_CheckedChanged(object sender, EventArgs e)
        {
            // The color button can be used only while its attribute is checked.
            m_colorButtonText.Enabled = m_checkTextColor.Checked;
        }

        void LineColorCheck_CheckedChanged(object sender, EventArgs e)
        {
            m_colorButtonLine.Enabled = m_checkLineColor.Checked;
        }

        void FillColorCheck_CheckedChanged(object sender, EventArgs e)
        {
            m_colorButtonFill.Enabled = m_checkFillColor.Checked;
        }
        #endregion

        #region Support Methods
        /// <summary>
		/// Initialize local data to its initial state
		/// </summary>
		/// <param name="animationEditor">parent animation editor object</param>
		/// <param name="animation">animation object used for editing</param>
        /// <remarks>
        /// This needs to be called after the user control is completely instantiated
        /// by the animation editor.
        /// </remarks>
		public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
		{
			base.Initialize(animationEditor, animation);

			// For any other animation type this stays null, and LoadData and SaveData then leave
			// every animation field alone.
			m_blinkAnimation = animation as aaBlinkAnimation; 

            if (m_colorButtonLine != null)
            {
                // The designer sets all three buttons to aaFillStyleChangeType.Fill; only the line
                // and text buttons are changed here, and the fill button keeps Fill.
                m_colorButtonLine.FillStyleChange = aaFillStyleChangeType.Line;
            }
            if (m_colorButtonText != null)
            {
                m_colorButtonText.FillStyleChange = aaFillStyleChangeType.Text;
            }

            // The expression editor gets the same editor and animation, so LoadData and SaveData
            // can pass it the animation's expression.
            m_expressionEdit.Initialize(animationEditor, animation);
		}

		/// <summary>
		/// Load data from the animation object to the Dialog window fields
		/// </summary>
		public override void LoadData()
		{
			// The order of steps matters. Attribute support is worked out before the check boxes
			// are set, because a box is checked only when the animation blinks that attribute and
			// the element supports it. The color buttons are then enabled from the final Checked
			// states, and the invisible and read-only branches override those states last. Speed
			// shows Slow and Medium as they are, and any other value as Fast.
			if ( m_blinkAnimation != null )
			{
				m_expressionEdit.LoadData( m_blinkAnimation.Expression );

                // Load Boolean Condition radio buttons
                if (m_blinkAnimation.BlinkWhenExpressionIsTrue)
                    m_radioBlinkTrue.Checked = true;
                else
                    m_radioBlinkFalse.Checked = true;

                // Load Blink Speed radio buttons
				if (m_blinkAnimation.BlinkSpeed == aaBlinkSpeed.Slow)
                    m_radioBlinkSlow.Checked = true;
                else if (m_blinkAnimation.BlinkSpeed == aaBlinkSpeed.Medium)
                    m_radioBlinkMedium.Checked = true;
                else
                    m_radioBlinkFast.Checked = true;

                // Check to ensure that the graphic element has each blink attribute
                CheckBlinkAttributeStates();

                // Set which attributes to blink
				if (m_blinkAnimation.BlinkText && m_checkTextColor.Enabled == true)
					m_checkTextColor.Checked = true;
				else
					m_checkTextColor.Checked = false;

				if (m_blinkAnimation.BlinkLine && m_checkLineColor.Enabled == true)
					m_checkLineColor.Checked = true;
				else
					m_checkLineColor.Checked = false;

				// BlinkColor is the flag for the fill attribute.
				if (m_blinkAnimation.BlinkColor && m_checkFillColor.Enabled == true)
					m_checkFillColor.Checked = true;
				else
					m_checkFillColor.Checked = false;
						
                // Set blink color data to be used 
				if (m_blinkAnimation.TextBlinkColor != null)
					m_colorButtonText.FillStyle = m_blinkAnimation.TextBlinkColor;
                else 
					m_colorButtonText.FillStyle = new aaFillStyle( aaColor.White );

                // A missing style falls back to a new white fill style, so every button holds a
                // style that SaveData can clone.
                if (m_blinkAnimation.LineBlinkColor != null)
					m_colorButtonLine.FillStyle = m_blinkAnimation.LineBlinkColor;
                else
					m_colorButtonLine.FillStyle = new aaFillStyle( aaColor.White );

                if (m_blinkAnimation.FillBlinkColor != null)
					m_colorButtonFill.FillStyle = m_blinkAnimation.FillBlinkColor;
                else
					m_colorButtonFill.FillStyle = new aaFillStyle( aaColor.White );

				// Enable/Disable fill/line/text highlight/blink color buttons
				m_colorButtonFill.Enabled = m_checkFillColor.Checked;
				m_colorButtonLine.Enabled = m_checkLineColor.Checked;
				m_colorButtonText.Enabled = m_checkTextColor.Checked;

                // Set visiblity setting radio buttons
				if (m_blinkAnimation.BlinkInvisible == true ) 
				{
					// Checking this radio raises Blink_Invisible_radio_CheckedChanged, which also
					// refreshes the editor's animation description.
					m_radioBlinkInvisible.Checked = true;

					// Disable color/check buttons because Invisible setting
					m_colorButtonText.Enabled = false;
					m_colorButtonLine.Enabled = false;
					m_colorButtonFill.Enabled = false;
					m_checkTextColor.Enabled = false;
					m_checkLineColor.Enabled = false;
					m_checkFillColor.Enabled = false;
				}
				else
					m_radioBlinkVisible.Checked = true;

				// Disable all controls if Read-Only
				if ( m_animationEditor != null )
				{
					// Read-only mode locks every input; the color buttons are made ReadOnly rather
					// than disabled.
					if ( m_animationEditor.IsReadOnly )
					{
						m_colorButtonLine.ReadOnly = true;
						m_colorButtonFill.ReadOnly = true;
						m_colorButtonText.ReadOnly = true;
						m_radioBlinkTrue.Enabled = false;
						m_radioBlinkFalse.Enabled = false;
						
						m_radioBlinkVisible.Enabled = false;
						m_radioBlinkInvisible.Enabled = false;
						m_checkTextColor.Enabled = false;
						m_checkLineColor.Enabled = false;
						m_checkFillColor.Enabled = false;
								
						m_radioBlinkSlow.Enabled = false;
						m_radioBlinkMedium.Enabled = false;
						m_radioBlinkFast.Enabled = false;

						m_colorButtonText.ReadOnly = true;
						m_colorButtonLine.ReadOnly = true;
						m_colorButtonFill.ReadOnly = true;
					}
				}
			}
            
            // Update the dialog states with those defined in the shared ambient data
            if (m_BlinkPagePreference != null)
            {
                // This is applied whenever Load found preferences, even without a blink animation;
                // a stored distance of zero or less is ignored.
                int lDistance = m_BlinkPagePreference.SplitDistance;
                if (lDistance > 0)
                {
                    // Protect against incorrect session variables
                    try
                    {
                        // SplitterDistance throws when the value does not fit the container's
                        // current size, so an unusable stored value is logged and loading goes on.
                        m_splitContainer.SplitterDistance = lDistance;
                    }
                    catch (Exception theErr )
                    {
                       string lMessage = string.Format("Error: Blink animation session variable settings failed for the following reason: '{0}'", 
                            theErr.ToString());
                       Logger.LogError(lMessage );
                   }
                }
            }
            
		}

		/// <summary>
		/// Save editor data back to the animation object
		/// </summary>
		public override void SaveData()
		{
			// Speed is saved as Fast or Medium when those radios are checked and as Slow
			// otherwise, so LoadData's mapping round-trips: for example Medium loads into
			// m_radioBlinkMedium and saves back as Medium.
			if ( m_blinkAnimation != null )
			{
				m_expressionEdit.SaveData( m_blinkAnimation.Expression );

                // Save Boolean Condition radio buttons
				if (m_radioBlinkTrue.Checked)
					m_blinkAnimation.BlinkWhenExpressionIsTrue = true;
				else
					m_blinkAnimation.BlinkWhenExpressionIsTrue = false;

                // Save Blink Speed radio buttons
				if (m_radioBlinkFast.Checked)
					m_blinkAnimation.BlinkSpeed = aaBlinkSpeed.Fast;
				else if (m_radioBlinkMedium.Checked)
					m_blinkAnimation.BlinkSpeed = aaBlinkSpeed.Medium;
				else
					m_blinkAnimation.BlinkSpeed = aaBlinkSpeed.Slow;

                // Save Visiblity radio buttons
				if (m_radioBlinkInvisible.Checked)
					m_blinkAnimation.BlinkInvisible = true;
				else
					m_blinkAnimation.BlinkInvisible = false;
					
                // Save which color attributes to blink
                m_blinkAnimation.BlinkText = m_checkTextColor.Checked;
                m_blinkAnimation.BlinkLine = m_checkLineColor.Checked;
                m_blinkAnimation.BlinkColor = m_checkFillColor.Checked;

                // Save blink color 
                m_blinkAnimation.TextBlinkColor = (aaFillStyle)m_colorButtonText.FillStyle.Clone();
                // Styles are cloned so that later edits in a color button cannot change the saved
                // animation through a shared object. Each button's FillStyle is dereferenced,
                // which relies on LoadData having given every button a style.
                m_blinkAnimation.LineBlinkColor = (aaFillStyle)m_colorButtonLine.FillStyle.Clone();
                m_blinkAnimation.FillBlinkColor = (aaFillStyle)m_colorButtonFill.FillStyle.Clone();
				m_blinkAnimation.BlinkInvisible = m_radioBlinkInvisible.Checked;


			}
		}

        /// <summary>
        /// Saving blink specific options to the shared ambient data
        /// </summary>
        /// <remarks>
        /// Options that are being saved 
        ///     1. <see cref="aaBlinkPagePreferences.SplitDistance"/>
        /// </remarks>
        public override void SaveVariables()
        {

            // Save session specific data only when the parent graphic element
            // possesses shared ambient data
            if (m_GraphicElement == null || m_GraphicElement.SharedAmbientData == null) return;

            // Not an error, just create a new one if one doesn't exist
            if (m_BlinkPagePreference == null)
            {
                // This is created here when Load did not get preferences, so the splitter distance
                // still has an object to go into.
                m_BlinkPagePreference = new aaBlinkPagePreferences();
            }

            if (m_BlinkPagePreference != null)
            {
                // Save the shared ambient data settings
                m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.BlinkPagePreferences, m_BlinkPagePreference);
                // This distance is what LoadData restores the next time a blink page reads these
                // preferences.
                m_BlinkPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
            }


        }


         /// <summary>
        /// Update error status for this editor.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            // Only the expression editor reports errors; the blink options have no error check of
            // their own.
            m_expressionEdit.UpdateErrorStatus();
        }


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Components are released only on explicit disposal, not from a finalizer; the base
			// class then releases its own resources.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #endregion 

        #region User Events

        /// <summary>
        /// This method is used to check the "blink color" check buttons based on
        /// the attributes of the selected graphic element.
        /// Attributes are considered as <italic>present</italic> if the graphic element
        /// is a house icon (emedded container with TreatAsIcon flag set true) that recursively 
        /// houses an element with that attribute, or 
        /// the graphic element itself has a fill, line, or text style.
        /// </summary>
        private void CheckBlinkAttributeStates()
        {
            // This reads the animation's m_graphicElement field directly, so m_blinkAnimation must
            // already be set by the caller.
            aaGraphicElement animatedGraphicObject = m_blinkAnimation.m_graphicElement;

            bool textFound = false;
            bool lineFound = false;
            bool fillFound = false;

            // A missing element or an embedded symbol leaves all three flags false.
            if (animatedGraphicObject != null && !(animatedGraphicObject is aaEmbeddedSymbol))
            {
                if (animatedGraphicObject is aaGroup)
                {
                    // A path is a group type here, but it is treated as a single shape with both a
                    // line and a fill.
                    if (animatedGraphicObject is aaPath)
                    {
                        lineFound = true;
                        fillFound = true;
                    }
                    else
                    {
                        aaGroup animatedGraphicGroup = animatedGraphicObject as aaGroup;
                        if (animatedGraphicGroup != null)
                        {
                            // house icon so need to traverse those contained objects
                            bool treatAsIcon = animatedGraphicGroup.TreatAsIcon;
                            // A group that is not marked TreatAsIcon leaves all flags false; an
                            // icon group gets each flag from its own recursive search.
                            if (treatAsIcon)
                            {
                                textFound = GroupHasTextStyle(animatedGraphicGroup);
                                lineFound = GroupHasLineStyle(animatedGraphicGroup);
                                fillFound = GroupHasFillStyle(animatedGraphicGroup);
                            }
                        }
                    }
                }
                else
                {
                    // For a single element, only an aaTextBox gives text. For example, a closed
                    // shape that is neither aaText nor aaButton gets fill and line, while an open
                    // one gets only line.
                    if (animatedGraphicObject is aaTextBox)
                        textFound = true;
                    if (!animatedGraphicObject.IsOpenShape && !(animatedGraphicObject is aaText))
                        fillFound = true;
                    if (!(animatedGraphicObject is aaText) && !(animatedGraphicObject is aaButton))
                        lineFound = true;
                }
            }

            // LoadData tests these Enabled values before checking a box, so an unsupported
            // attribute is never loaded as checked.
            m_checkTextColor.Enabled = textFound;
            m_checkLineColor.Enabled = lineFound;
            m_checkFillColor.Enabled = fillFound;

            // With nothing to recolor, invisible blinking is the only mode left; forcing it on
            // raises the invisible radio's handler.
            if (!textFound && !lineFound && !fillFound)
            {
                // no highlight color attribute found
                m_radioBlinkVisible.Enabled = false;
                m_radioBlinkInvisible.Checked = true;
            }
            else
            {
                m_radioBlinkVisible.Enabled = true;
            }
        }

        /// <summary>
        /// Depth-first search that returns at the first aaTextBox at any depth. Nested groups are
        /// searched whatever their TreatAsIcon flag, and a null or empty group gives false.
        /// </summary>
        private bool GroupHasTextStyle(aaGroup group)
        {
            if (group != null)
            {
                int count = group.Count;

                for (int index = 0; index < count; index++)
                {
                    aaGraphicElement graphicObj = group[index];
                    if (graphicObj != null)
                    {
                        if (graphicObj is aaGroup)
                        {
                            if (GroupHasTextStyle(graphicObj as aaGroup))
                                return true;
                        }
                        else if (graphicObj is aaTextBox)
                        {
                            // Text box always has a text color style 
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Any child that is not a group, an embedded symbol, aaText or aaButton counts. So a group
        /// holding one such shape among many text items still returns true.
        /// </summary>
        private bool GroupHasLineStyle(aaGroup group)
        {
            if (group != null)
            {
                int count = group.Count;

                for (int index = 0; index < count; index++)
                {
                    aaGraphicElement graphicObj = group[index];
                    if (graphicObj != null)
                    {
                        if (graphicObj is aaGroup)
                        {
                            if (GroupHasLineStyle(graphicObj as aaGroup))
                                return true;
                        }
                        else if (!(graphicObj is aaEmbeddedSymbol) &&
                                 !(graphicObj is aaText) &&
                                 !(graphicObj is aaButton))
                        {
                            // Any other shape has a line color style 
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Unlike the line search, only the five listed shape types count; any other shape does not
        /// make fill available.
        /// </summary>
        private bool GroupHasFillStyle(aaGroup group)
        {
            if (group != null)
            {
                int count = group.Count;

                for (int index = 0; index < count; index++)
                {
                    aaGraphicElement graphicObj = group[index];
                    if (graphicObj != null)
                    {
                        if (graphicObj is aaGroup)
                        {
                            if (GroupHasFillStyle(graphicObj as aaGroup))
                                return true;
                        }
                        else if (graphicObj is aaRectangle ||
                                 graphicObj is aaClosedCurve ||
                                 graphicObj is aaPolygon ||
                                 graphicObj is aaPie ||
                                 graphicObj is aaChord)
                        {
                            // These shape always have a fill color style (if not open shape - but skip this for generality simplification)
                            if (!(graphicObj is aaText))
                                return true;
                        }
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// user selected a new text color
        /// </summary>
        private void Text_ColorButton_FillStyleChanged(object sender, aaStyleChangedEventArgs e)
        {
            // Both references must be set. The cloned style replaces the animation's text blink
            // style at once, and SaveData later writes the same value again.
            if (m_blinkAnimation != null && m_animationEditor != null)
            {
                m_blinkAnimation.TextBlinkColor = (aaFillStyle)m_colorButtonText.FillStyle.Clone();
            }
            
        }

        /// <summary>
        /// user selected a new line color
        /// </summary>
        private void Line_ColorButton_FillStyleChanged(object sender, aaStyleChangedEventArgs e)
        {
            if (m_blinkAnimation != null && m_animationEditor != null)
            {
                m_blinkAnimation.LineBlinkColor = (aaFillStyle)m_colorButtonLine.FillStyle.Clone();
            }
     
        }

        /// <summary>
        /// user selected a new fill color
        /// </summary>
        private void Fill_ColorButton_FillStyleChanged(object sender, aaStyleChangedEventArgs e)
        {
            if (m_blinkAnimation != null && m_animationEditor != null)
            {
                m_blinkAnimation.FillBlinkColor = (aaFillStyle)m_colorButtonFill.FillStyle.Clone();
            }
           
        }

        /// <summary>
        /// Enable/Disable colorbuttons when select Blink invisible option.
        /// </summary>
        private void Blink_Invisible_radio_CheckedChanged(object sender, System.EventArgs e)
        {

            // CheckedChanged fires both when this radio becomes checked and when it loses the
            // check to the visible radio, so both directions are handled here.
            if (m_radioBlinkInvisible.Checked == true)
            {
                m_colorButtonText.Enabled = false;
                m_colorButtonLine.Enabled = false;
                m_colorButtonFill.Enabled = false;
                m_checkTextColor.Enabled = false;
                m_checkLineColor.Enabled = false;
                m_checkFillColor.Enabled = false;
            }
            else
            {
                // The check boxes are re-enabled first and then narrowed by
                // CheckBlinkAttributeStates to what the element supports.
                m_checkTextColor.Enabled = true;
                m_checkLineColor.Enabled = true;
                m_checkFillColor.Enabled = true;

                CheckBlinkAttributeStates();

                // Here the color buttons follow the check boxes' Enabled state, not their Checked
                // state as the per-check-box handlers do, so a supported but unchecked attribute
                // leaves its button usable.
                m_colorButtonText.Enabled = m_checkTextColor.Enabled;
                m_colorButtonLine.Enabled = m_checkLineColor.Enabled;
                m_colorButtonFill.Enabled = m_checkFillColor.Enabled;
            }

            // The description is refreshed on every change of visibility mode, including the
            // changes that LoadData and CheckBlinkAttributeStates make.
            m_animationEditor.UpdateAnimationDescription();
        }

        #endregion

        #region Private Declaration

        /// <summary>
        /// Designer component container; Dispose releases it only when it is not null.
        /// </summary>
        private IContainer components;

        #endregion

        #region Initialize

		/// <summary>
		/// initialize components
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaBlinkBinaryControl));
            this.BlinkSpeed_label = new System.Windows.Forms.Label();
            this.m_checkFillColor = new System.Windows.Forms.CheckBox();
            this.m_checkLineColor = new System.Windows.Forms.CheckBox();
            this.m_checkTextColor = new System.Windows.Forms.CheckBox();
            this.m_radioBlinkInvisible = new System.Windows.Forms.RadioButton();
            this.m_radioBlinkVisible = new System.Windows.Forms.RadioButton();
            this.BlinkAttr_label = new System.Windows.Forms.Label();
            this.m_radioBlinkFast = new System.Windows.Forms.RadioButton();
            this.m_radioBlinkMedium = new System.Windows.Forms.RadioButton();
            this.m_radioBlinkSlow = new System.Windows.Forms.RadioButton();
            this.m_radioBlinkFalse = new System.Windows.Forms.RadioButton();
            this.m_radioBlinkTrue = new System.Windows.Forms.RadioButton();
            this.BlinkCondition_label = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.m_colorButtonText = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_colorButtonLine = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_colorButtonFill = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_bottomHostPanel.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_expressionEdit
            // 
            resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
            // 
            // m_bottomHostPanel
            // 
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(600, 272);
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
            // m_topHostPanel
            // 
            resources.ApplyResources(this.m_topHostPanel, "m_topHostPanel");
            // 
            // m_labelExpression
            // 
            resources.ApplyResources(this.m_labelExpression, "m_labelExpression");
            // 
            // BlinkSpeed_label
            // 
            resources.ApplyResources(this.BlinkSpeed_label, "BlinkSpeed_label");
            this.tableLayoutPanel1.SetColumnSpan(this.BlinkSpeed_label, 2);
            this.BlinkSpeed_label.Name = "BlinkSpeed_label";
            // 
            // m_checkFillColor
            // 
            resources.ApplyResources(this.m_checkFillColor, "m_checkFillColor");
            this.m_checkFillColor.Name = "m_checkFillColor";
            this.m_checkFillColor.UseVisualStyleBackColor = true;
            // 
            // m_checkLineColor
            // 
            resources.ApplyResources(this.m_checkLineColor, "m_checkLineColor");
            this.m_checkLineColor.Name = "m_checkLineColor";
            this.m_checkLineColor.UseVisualStyleBackColor = true;
            // 
            // m_checkTextColor
            // 
            resources.ApplyResources(this.m_checkTextColor, "m_checkTextColor");
            this.m_checkTextColor.Name = "m_checkTextColor";
            this.m_checkTextColor.UseVisualStyleBackColor = true;
            // 
            // m_radioBlinkInvisible
            // 
            resources.ApplyResources(this.m_radioBlinkInvisible, "m_radioBlinkInvisible");
            this.m_radioBlinkInvisible.Name = "m_radioBlinkInvisible";
            // 
            // m_radioBlinkVisible
            // 
            resources.ApplyResources(this.m_radioBlinkVisible, "m_radioBlinkVisible");
            this.tableLayoutPanel4.SetColumnSpan(this.m_radioBlinkVisible, 2);
            this.m_radioBlinkVisible.Name = "m_radioBlinkVisible";
            // 
            // BlinkAttr_label
            // 
            resources.ApplyResources(this.BlinkAttr_label, "BlinkAttr_label");
            this.tableLayoutPanel1.SetColumnSpan(this.BlinkAttr_label, 2);
            this.BlinkAttr_label.Name = "BlinkAttr_label";
            // 
            // m_radioBlinkFast
            // 
            resources.ApplyResources(this.m_radioBlinkFast, "m_radioBlinkFast");
            this.m_radioBlinkFast.Name = "m_radioBlinkFast";
            // 
            // m_radioBlinkMedium
            // 
            resources.ApplyResources(this.m_radioBlinkMedium, "m_radioBlinkMedium");
            this.m_radioBlinkMedium.Name = "m_radioBlinkMedium";
            // 
            // m_radioBlinkSlow
            // 
            resources.ApplyResources(this.m_radioBlinkSlow, "m_radioBlinkSlow");
            this.m_radioBlinkSlow.Name = "m_radioBlinkSlow";
            // 
            // m_radioBlinkFalse
            // 
            resources.ApplyResources(this.m_radioBlinkFalse, "m_radioBlinkFalse");
            this.m_radioBlinkFalse.Name = "m_radioBlinkFalse";
            this.m_radioBlinkFalse.UseVisualStyleBackColor = true;
            // 
            // m_radioBlinkTrue
            // 
            resources.ApplyResources(this.m_radioBlinkTrue, "m_radioBlinkTrue");
            this.m_radioBlinkTrue.Name = "m_radioBlinkTrue";
            this.m_radioBlinkTrue.UseVisualStyleBackColor = true;
            // 
            // BlinkCondition_label
            // 
            resources.ApplyResources(this.BlinkCondition_label, "BlinkCondition_label");
            this.tableLayoutPanel1.SetColumnSpan(this.BlinkCondition_label, 2);
            this.BlinkCondition_label.Name = "BlinkCondition_label";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.BlinkCondition_label, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.BlinkSpeed_label, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.BlinkAttr_label, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 1, 5);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(593, 269);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.tableLayoutPanel2);
            this.panel2.Name = "panel2";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.m_radioBlinkTrue, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.m_radioBlinkFalse, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.tableLayoutPanel3);
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel3
            // 
            resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
            this.tableLayoutPanel3.Controls.Add(this.m_radioBlinkFast, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_radioBlinkSlow, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.m_radioBlinkMedium, 1, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            // 
            // tableLayoutPanel4
            // 
            resources.ApplyResources(this.tableLayoutPanel4, "tableLayoutPanel4");
            this.tableLayoutPanel4.Controls.Add(this.m_colorButtonText, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.m_checkFillColor, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.m_radioBlinkInvisible, 2, 0);
            this.tableLayoutPanel4.Controls.Add(this.m_checkLineColor, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.m_checkTextColor, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.m_colorButtonLine, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.m_colorButtonFill, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.m_radioBlinkVisible, 0, 0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            // 
            // m_colorButtonText
            // 
            resources.ApplyResources(this.m_colorButtonText, "m_colorButtonText");
            this.m_colorButtonText.BackColor = System.Drawing.Color.White;
            this.m_colorButtonText.CellPreview = false;
            this.m_colorButtonText.CheckerImageScale = 3;
            this.m_colorButtonText.Color = System.Drawing.Color.Empty;
            this.m_colorButtonText.ColorOnly = true;
            this.m_colorButtonText.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_colorButtonText.DrawBorderAllways = true;
            this.m_colorButtonText.EnablePreview = true;
            this.m_colorButtonText.FillStyle = null;
            this.m_colorButtonText.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_colorButtonText.Hover = false;
            this.m_colorButtonText.Image = null;
            this.m_colorButtonText.Name = "m_colorButtonText";
            this.m_colorButtonText.ReadOnly = false;
            this.m_colorButtonText.Selected = false;
            this.m_colorButtonText.ShowTransparency = false;
            this.m_colorButtonText.StyleDialogText = "";
            // 
            // m_colorButtonLine
            // 
            resources.ApplyResources(this.m_colorButtonLine, "m_colorButtonLine");
            this.m_colorButtonLine.BackColor = System.Drawing.Color.White;
            this.m_colorButtonLine.CellPreview = false;
            this.m_colorButtonLine.CheckerImageScale = 3;
            this.m_colorButtonLine.Color = System.Drawing.Color.Empty;
            this.m_colorButtonLine.ColorOnly = true;
            this.m_colorButtonLine.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_colorButtonLine.DrawBorderAllways = true;
            this.m_colorButtonLine.EnablePreview = true;
            this.m_colorButtonLine.FillStyle = null;
            this.m_colorButtonLine.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_colorButtonLine.Hover = false;
            this.m_colorButtonLine.Image = null;
            this.m_colorButtonLine.Name = "m_colorButtonLine";
            this.m_colorButtonLine.ReadOnly = false;
            this.m_colorButtonLine.Selected = false;
            this.m_colorButtonLine.ShowTransparency = false;
            this.m_colorButtonLine.StyleDialogText = "";
            // 
            // m_colorButtonFill
            // 
            resources.ApplyResources(this.m_colorButtonFill, "m_colorButtonFill");
            this.m_colorButtonFill.BackColor = System.Drawing.Color.White;
            this.m_colorButtonFill.CellPreview = false;
            this.m_colorButtonFill.CheckerImageScale = 3;
            this.m_colorButtonFill.Color = System.Drawing.Color.Empty;
            this.m_colorButtonFill.ColorOnly = true;
            this.m_colorButtonFill.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_colorButtonFill.DrawBorderAllways = true;
            this.m_colorButtonFill.EnablePreview = true;
            this.m_colorButtonFill.FillStyle = null;
            this.m_colorButtonFill.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_colorButtonFill.Hover = false;
            this.m_colorButtonFill.Image = null;
            this.m_colorButtonFill.Name = "m_colorButtonFill";
            this.m_colorButtonFill.ReadOnly = false;
            this.m_colorButtonFill.Selected = false;
            this.m_colorButtonFill.ShowTransparency = false;
            this.m_colorButtonFill.StyleDialogText = "";
            // 
            // aaBlinkBinaryControl
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaBlinkBinaryControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.ResumeLayout(false);
		}

        #endregion
    }
}
