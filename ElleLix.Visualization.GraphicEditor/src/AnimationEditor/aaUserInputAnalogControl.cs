/*
 * Provides the settings page for a user-input analog animation. The constructor wires change
 * events, and Load fetches or creates a preferences object in the graphic element's shared ambient
 * data. Initialize binds the expression edits to the editor and animation. LoadData copies the
 * animation's fields into the controls and restores the splitter position; SaveData copies them
 * back and forces the Analog data type. SaveVariables writes the splitter position into the shared
 * preferences. Because the preferences are set in the Load handler, a LoadData that runs before
 * Load skips restoring the splitter.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Diagnostics;
namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Represents how an animation must appear
    /// </summary>
    [System.ComponentModel.DesignerCategory("code")]
    public partial class aaUserInputAnalogControl : aaAnalogControl
    {
        /// <summary>
        /// Cached in the Load handler and read by SaveVariables; it stays null if Load ran while no
        /// animation was set, and SaveVariables then does nothing.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Page preferences kept under a fixed key in the element's shared ambient data, so any
        /// code reading that key from the same shared data gets this object.
        /// </summary>
        private aaUserInputAnalogPagePreferences m_UserInputAnalogPagePreference;
        /// <summary>
        /// Starts true and is cleared by LoadData when the element is neither a text box nor a
        /// non-path group; it gates the graphic-element load and save calls.
        /// </summary>
        private bool textFormatEditorVisible = true;
        /// <summary>
        /// Default constructor of aaUserInputAnalogControl
        /// </summary>
        public aaUserInputAnalogControl()
        {
            // Must run first: every following line subscribes to a control created here.
            InitializeComponent();
            m_shortcutControl.Initialize();
            m_minValueExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_minValueExpressionEdit_ExpressionChanged);
            m_maxValueExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(m_maxValueExpressionEdit_ExpressionChanged);
            // Shortcut and keypad changes go through ValidateAnimationPage, which ignores events
            // while loading and validates once per page, because this class only ever sets its
            // flag to true.
            m_shortcutControl.ShortcutChanged += new ShortcutChangedEventHandler(ValidateAnimationPage);
            // The input-only handler is not gated by the loading flag, so it validates on every
            // change, including the one LoadData makes.
            m_inputOnlyCheckBox.CheckedChanged += new EventHandler(m_inputOnlyCheckBox_Clicked);
            m_keypadCheckBox.CheckedChanged += new EventHandler(ValidateAnimationPage);
            this.Load += new EventHandler(aaUserInputAnalogControl_Load);
           
        }
        private void aaUserInputAnalogControl_Load(object sender, System.EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    // The `as` cast yields null when nothing is stored under the key or the stored
                    // object has another type; a default object is then created and stored for
                    // later use.
                    m_UserInputAnalogPagePreference = m_GraphicElement.SharedAmbientData.GetData(GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.kDataKey_UserInputAnalogPagePreference) as aaUserInputAnalogPagePreferences;
                    if (m_UserInputAnalogPagePreference == null)
                    {
                        m_UserInputAnalogPagePreference = new aaUserInputAnalogPagePreferences();
                        if (m_UserInputAnalogPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.kDataKey_UserInputAnalogPagePreference, m_UserInputAnalogPagePreference);
                        }
                    }
                }
            }
        }

        #region Overriden members
        /// <summary>
        /// Initialize the animation page.
        /// </summary>
        /// <param name="animationEditor">The animation editor hosting the page</param>
        /// <param name="animation">The aaAnimation to wrap</param>
        public override void Initialize(IAnimationEditor animationEditor,
                                            aaAnimation animation)
        {
            // The base page is initialized first; the extra expression edits are then bound to the
            // same editor and animation.
            base.Initialize(animationEditor, animation);
            m_expressionEdit.Initialize(animationEditor, animation);
            // The main expression is limited to writable attributes, while the message and range
            // edits keep the All filter set by the designer.
            m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;
            // The message edit is paired with the static-text button that sits beside it in the
            // layout.
            m_messageExpressionEdit.Initialize(animationEditor, animation,m_messageStaticTextButton);
            m_minValueExpressionEdit.Initialize(animationEditor, animation);
            m_maxValueExpressionEdit.Initialize(animationEditor, animation);
        }

        /// <summary>
        /// Loads data into  aaAnalogControl.
        /// </summary>
        public override void LoadData()
        {
            // For an animation of any other type the cast yields null and the controls are left
            // unchanged.
            aaUserInputAnimation animation = m_animation as aaUserInputAnimation;
            
            if (animation != null)
            {
                m_expressionEdit.LoadData(animation.Expression);
                m_messageExpressionEdit.LoadData(animation.Message);
                // Raised while the checked states below are set, so keypad or shortcut change
                // events do not call ValidateAnimationPage on a half-loaded page.
                m_suppressRadioChecked = true;
                m_restrictInputValuesCheckBox.Checked = animation.RestrictInputValues;
                // The range edits are enabled only while input is restricted, the same rule the
                // restrict checkbox's click handler applies.
                m_maxValueExpressionEdit.Enabled = animation.RestrictInputValues;
                m_minValueExpressionEdit.Enabled = animation.RestrictInputValues;
                m_minValueExpressionEdit.LoadData(animation.MinValue);
                m_maxValueExpressionEdit.LoadData(animation.MaxValue);

                m_inputOnlyCheckBox.Checked = animation.InputOnly;
                m_shortcutControl.ShortcutKey = animation.ShortcutKey;
                m_keypadCheckBox.Checked = animation.UseKeypad;
                // The text format editor is disabled for input-only animations, the same rule the
                // input-only handler applies.
                textFormatEditor1.Enabled = !m_inputOnlyCheckBox.Checked;

                m_suppressRadioChecked = false;

                // In read-only mode the buttons and checkboxes are disabled; the text format
                // editor is disabled here as well, overriding the value set from the input-only
                // state.
                if (m_animationEditor != null
                       && m_animationEditor.IsReadOnly == true)
                {
                    m_messageStaticTextButton.Enabled = false;
                    m_inputOnlyCheckBox.Enabled = false;
                    m_shortcutControl.Enabled = false;
                    m_keypadCheckBox.Enabled = false;
                    m_restrictInputValuesCheckBox.Enabled = false;
                    
                    textFormatEditor1.Enabled = false;
                    
                }

                // Text formatting is offered only for text boxes and for groups that are not
                // paths; for every other element both the label and the editor are hidden.
                bool isAaTextBox = animation.m_graphicElement is aaTextBox;
                // Check for NG Combined Viewer
                bool isAaGroup = animation.m_graphicElement is aaGroup && !(animation.m_graphicElement is aaPath);
                
                if (!isAaTextBox && !isAaGroup)
                {
                    m_textLabel.Visible = false;
                    textFormatEditor1.Visible = false;
                    // Once cleared, LoadGraphicElementData and SaveGraphicElementData skip the
                    // hidden editor.
                    textFormatEditorVisible = false;
                }

                // The preferences are null when the Load handler found no animation or no shared
                // data, and the splitter then keeps its designer position.
                if (m_UserInputAnalogPagePreference != null)
                {
                    int iDistance = m_UserInputAnalogPagePreference.SplitDistance;
                    // Only a positive stored distance is applied, so a zero or negative value
                    // leaves the layout as it is.
                    if (iDistance > 0)
                    {
                        try
                        {
                            // SplitterDistance throws when the value does not fit the container's
                            // current size and panel minimums; the error is logged so that loading
                            // still completes.
                            m_splitContainer.SplitterDistance = iDistance;
                        }
                        catch (Exception ex)
                        {
                            string Message = (string.Format(
                                "Error: User Input Analog animation session variable settings failed for the following reason: '{0}'",
                                ex.ToString()));
                            Logger.LogError(Message);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves data into aaAnalogControl.
        /// </summary>
        public override void SaveData()
        {
            aaUserInputAnimation animation = m_animation as aaUserInputAnimation;
            
            if (animation != null)
            {
                // Mirrors LoadData field by field. The min and max expressions are saved even when
                // restriction is unchecked, so they survive toggling the checkbox.
                m_expressionEdit.SaveData(animation.Expression);

                m_messageExpressionEdit.SaveData(animation.Message);

                animation.RestrictInputValues = m_restrictInputValuesCheckBox.Checked;

                m_minValueExpressionEdit.SaveData(animation.MinValue);

                m_maxValueExpressionEdit.SaveData(animation.MaxValue);

                animation.InputOnly = m_inputOnlyCheckBox.Checked;
                animation.ShortcutKey = m_shortcutControl.ShortcutKey;
                animation.UseKeypad = m_keypadCheckBox.Checked;
                // Make sure Analog animation.
                animation.AnimationDataType = aaAnimationDataType.Analog;
            }
        }

        /// <summary>
        /// SaveVariables
        /// </summary>
        public override void SaveVariables()
        {
            // Without an element cached by the Load handler, or without shared data on it, no
            // splitter position is saved.
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                    return;
                // Covers the case where Load ran while the shared data was missing, so there is
                // always an object to store.
                if (m_UserInputAnalogPagePreference == null)
                {
                    m_UserInputAnalogPagePreference = new aaUserInputAnalogPagePreferences();
                   
                }
                if (m_UserInputAnalogPagePreference != null)
                {
                    m_GraphicElement.SharedAmbientData.SetData(GraphicLibrary.aaSharedAmbientData.aaSharedDataKey.kDataKey_UserInputAnalogPagePreference, m_UserInputAnalogPagePreference);
                    // The splitter distance recorded here is what LoadData restores, provided it
                    // is positive.
                    m_UserInputAnalogPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            // Skipped when LoadData hid the text format editor for an element that is neither a
            // text box nor a non-path group.
            if (textFormatEditorVisible) textFormatEditor1.LoadGraphicElementData(graphicElement);
        }

        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            if (textFormatEditorVisible) textFormatEditor1.SaveGraphicElementData(graphicElement);
        }
        /// <summary>
        /// Updates Error status for UserInput Expression Edit controls.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            // Following controls are hidden in the UserInput animation.
            // m_usePercentCheckBox, m_trueExpressionEdit, m_falseExpressionEdit
            // Other controls are explicity set to be hidden during a validation mode, 
            m_expressionEdit.UpdateErrorStatus();
            // The message and both range edits refresh their error state as well, not only the
            // main expression.
            m_messageExpressionEdit.UpdateErrorStatus();

            m_minValueExpressionEdit.UpdateErrorStatus();
            m_maxValueExpressionEdit.UpdateErrorStatus();
        }

        #endregion

        #region private Member functions

        /// <summary>
        /// Validates the current animation once the page has finished loading.
        /// </summary>
        /// <param name="sender">System.Object</param>
        /// <param name="e">System.EventArgs</param>
        private void ValidateAnimationPage(object sender, System.EventArgs e)
        {
            // Ignore this method during radio visibility and other
            // "page validation" only operations, because an event can
            // occur in that state and call the VAlidateCurrentAnimation
            // method before the full initialization/loading of the animation 
            // page has occurred.
            if (!m_suppressRadioChecked && !m_animationPageValidated)
            {
                // The validated flag is set only when an editor exists, so a call made without an
                // editor does not use up the single validation.
                if (m_animationEditor != null)
                {
                    m_animationEditor.ValidateCurrentAnimation();
                    m_animationPageValidated = true;
                }
            }
        }
        /// <summary>
        /// member functions to catch the click event for 
        /// m_restrictInputValuesCheckBox
        /// </summary>
        private void m_restrictInputValuesCheckBox_Clicked(object sender, System.EventArgs e)
        {
            // Wired to Click, which fires on a user click but not when LoadData sets Checked, so
            // loading does not trigger validation through this handler.
            m_maxValueExpressionEdit.Enabled = m_restrictInputValuesCheckBox.Checked;
            m_minValueExpressionEdit.Enabled = m_restrictInputValuesCheckBox.Checked;

            if (m_animationEditor != null)
            {
                m_animationEditor.ValidateCurrentAnimation();
            }
        }

        /// <summary>
        /// member functions to catch hte click event 
        /// for m_inputOnlyCheckBox
        /// </summary>
        private void m_inputOnlyCheckBox_Clicked(object sender,
                                            System.EventArgs e)
        {
            // Input-only animations cannot take text formatting, so the editor is disabled
            // whenever the box is checked.
            textFormatEditor1.Enabled = !m_inputOnlyCheckBox.Checked;
            if (m_animationEditor != null)
            {
                m_animationEditor.ValidateCurrentAnimation();
            }
        }
        /// <summary>
        /// Member function to catch ExpressionChanged event of m_maxValueExpressionEdit
        /// </summary>
        private void m_maxValueExpressionEdit_ExpressionChanged(object sender,
                                          ExpressionChangedEventArgs e)
        {

            // Each edit of the maximum revalidates, with no loading guard.
            if (m_animationEditor != null)
            {
                m_animationEditor.ValidateCurrentAnimation();
            }
        }
        /// <summary>
        /// Member function to catch ExpressionChanged event of m_minValueExpressionEdit 
        /// </summary>
        private void m_minValueExpressionEdit_ExpressionChanged(object sender,
                                                ExpressionChangedEventArgs e)
        {

            // Each edit of the minimum revalidates, with no loading guard.
            if (m_animationEditor != null)
            {
                m_animationEditor.ValidateCurrentAnimation();
            }
        }
        #endregion
    }
}
