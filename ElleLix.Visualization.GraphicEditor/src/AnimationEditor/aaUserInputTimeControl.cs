using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.TextFormatter;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Control that manages epoch time animation.  This control will be used
    /// for both read and write of the value.
    /// </summary>
    public class aaUserInputTimeControl : aaTimeControl
    {
        /// <summary>
        /// The graphic element to which the animation is attached
        /// </summary>
        private aaGraphicElement m_GraphicElement;

        /// <summary>
        /// user preferences for user input time animation
        /// </summary>
        private aaUserInputTimePagePreferences m_UserInputTimePagePreference;

        /// <summary>
        ///  Default constructor
        /// </summary>
        public aaUserInputTimeControl()
        {
            this.InitializeComponent();

            // wheter the shortcut Key changed
            m_shortcutControl.Initialize();
            // Shortcut edits go through the same once-only validation as the other settings.
            m_shortcutControl.ShortcutChanged += new ShortcutChangedEventHandler(
                this.ValidateAnimationPage);

            // wheter input only animation changed
            m_inputOnlyCheckBox.CheckedChanged += m_inputOnlyCheckBox_Clicked;
            // wheter the DateTimeDisplayType changed
            m_calendarRadioButton.CheckedChanged += this.ValidateAnimationPage;
            // The keypad and calendar buttons share panel1, so the calendar button's
            // CheckedChanged fires in both switch directions.
            m_dateAndTimeRadioButton.CheckedChanged += this.ValidateAnimationPage;
            // wheter the ShowSeconds changed
            m_showSecondsCheckBox.CheckedChanged += this.ValidateAnimationPage;
            // wheter the CurrentTimeAsDefault changed
            m_currentTimeAsDefaultCheckBox.CheckedChanged += this.ValidateAnimationPage;

            // Preferences are read at Load, because the graphic element comes from m_animation,
            // which Initialize sets.
            this.Load +=  new EventHandler(aaUserInputTimeControl_Load);
        }

        #region Private methods

        /// <summary>
        /// Handles the Load event of the aaUserInputTimeControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        void aaUserInputTimeControl_Load(object sender, EventArgs e)
        {
            // Page preferences are kept in the element's shared ambient data under
            // UserInputTimeAnimationPreference. Other pages using the same ambient data see the
            // same split distance.
            if (null != m_animation)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (null != m_GraphicElement && null != m_GraphicElement.SharedAmbientData)
                {
                    object graphicElementData = m_GraphicElement.SharedAmbientData.GetData(
                    aaSharedAmbientData.aaSharedDataKey.UserInputTimeAnimationPreference);

                    // If the stored data is missing or has another type, "as" yields null and a
                    // new preference object replaces it.
                    m_UserInputTimePagePreference = graphicElementData as aaUserInputTimePagePreferences;
                    if (null ==  m_UserInputTimePagePreference)
                    {
                        m_UserInputTimePagePreference = new aaUserInputTimePagePreferences();
                        if (null != m_UserInputTimePagePreference)
                        {
                            // The new object is registered at once, so SaveVariables and later
                            // loads use this instance.
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.UserInputTimeAnimationPreference,
                                m_UserInputTimePagePreference);
                        }
                    }
                }
            }
        }

        #endregion


        #region Animation editor control

        /// <summary>
        /// Initializes this control.
        /// </summary>
        /// <param name="animationEditor">The animation editor.</param>
        /// <param name="animation">The animation.</param>
        public override void Initialize(
            IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_expressionEdit.Initialize(animationEditor, animation);
            // Only writable attributes are offered, because the user's date/time is written to
            // this expression.
            m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;
            m_messageExpressionEdit.Initialize(animationEditor, animation,
                m_messageStaticTextButton);
        }

        /// <summary>
        /// Loads data from this animation control's animation object.
        /// </summary>
        public override void LoadData()
        {
            aaUserInputAnimation anim = m_animation as aaUserInputAnimation;
            if (anim != null)
            {
                // expression and message
                m_expressionEdit.LoadData(anim.Expression);
                m_messageExpressionEdit.LoadData(anim.Message);
                // suppress the radio checked events
                m_suppressRadioChecked = true;
                // input only
                m_inputOnlyCheckBox.Checked = anim.InputOnly;
                // shortcut
                m_shortcutControl.ShortcutKey = anim.ShortcutKey;
                // DateTimeDisplayType
                if (anim.DateTimeDisplayType == eDateTimeDisplayType.CalendarDate)
                {
                    // Setting these radio buttons fires CheckedChanged. ValidateAnimationPage is
                    // muted by m_suppressRadioChecked, but m_dateAndTimeRadioButton_CheckedChanged
                    // and UseKeyPad_CheckedChanged ignore that flag and still run. The display
                    // type is set before the keypad choice so that the keypad handler runs last
                    // and decides what is enabled.
                    m_dateOnlyRadioButton.Checked = true;
                }
                else if (anim.DateTimeDisplayType == eDateTimeDisplayType.TimeOfDay)
                {
                    m_timeOnlyRadioButton.Checked = true;
                }
                else
                {
                    // Both, and any value other than CalendarDate or TimeOfDay, shows as date and
                    // time.
                    m_dateAndTimeRadioButton.Checked = true;
                }
                // ShowSeconds
                m_showSecondsCheckBox.Checked = anim.ShowSeconds;
                // CurrentTimeAsDefault
                m_currentTimeAsDefaultCheckBox.Checked = anim.CurrentTimeAsDefault;
                // UseKeypad
                if (anim.UseKeypad)
                {
                    m_useKeypadRadioButton.Checked = true;
                    // The keypad button is checked by default in the designer. Setting Checked to
                    // true again raises no CheckedChanged, so UseKeyPad_CheckedChanged may not
                    // run, and the date-only rule for seconds is applied here directly.
                    if (m_dateOnlyRadioButton.Checked)
                    {
                        m_showSecondsCheckBox.Enabled = false;
                    }
                }
                else
                {
                    // Checking the calendar button raises UseKeyPad_CheckedChanged, which disables
                    // the display-type and seconds controls. Their checked values are kept and
                    // still saved.
                    m_calendarRadioButton.Checked = true;
                }
                //text
                m_text.Enabled = !m_inputOnlyCheckBox.Checked;
                // put back the radio checked events
                m_suppressRadioChecked = false;
                // check to see if the IsReadOnly has been set to true
                // make sure the expression button is disabled
                if ((null != m_animationEditor) && (true == m_animationEditor.IsReadOnly))
                {
                    // This runs after all the handlers above, so any control they re-enabled is
                    // disabled again. Disabling raises no CheckedChanged.
                    m_messageStaticTextButton.Enabled = false;
                    // Forcing to write only
                    m_inputOnlyCheckBox.Enabled = false;
                    // shortcut key
                    m_shortcutControl.Enabled = false;
                    // DateTimeDisplayType
                    m_useKeypadRadioButton.Enabled = false;
                    m_dateAndTimeRadioButton.Enabled = false;
                    m_dateOnlyRadioButton.Enabled = false;
                    m_timeOnlyRadioButton.Enabled = false;
                    // Seconds
                    m_showSecondsCheckBox.Enabled = false;
                    // CurrentTimeAsDefault
                    m_currentTimeAsDefaultCheckBox.Enabled = false;
                    // UseKeypad
                    m_calendarRadioButton.Enabled = false;

                    m_text.Enabled = false;
                }
                // only show these stuff when it is an text
                bool isText = anim.m_graphicElement is aaTextBox;
                // Paths are excluded even when they are groups. The text field is shown only for
                // text boxes and for groups that are not paths.
                bool isGroup = anim.m_graphicElement is aaGroup && !(anim.m_graphicElement is aaPath);
                if (!isText && !isGroup)
                {
                    m_textLabel.Visible = false;
                    m_text.Visible = false;
                }

                // set the splitter to b4 value
                if (null != m_UserInputTimePagePreference)
                {
                    int splitDistance = m_UserInputTimePagePreference.SplitDistance;
                    // Zero or a negative value means no stored distance, so the designer layout is
                    // kept. The preference is only present if the Load handler has already run.
                    if (splitDistance > 0)
                    {
                        try
                        {
                            // The SplitContainer setter throws when the distance does not fit the
                            // current size and panel minimums. The failure is only logged, so the
                            // page still loads.
                            m_splitContainer.SplitterDistance = splitDistance;
                        }
                        catch (System.Exception exp)
                        {
                            string ErrorMesg = string.Format(
                                "Error: User Input Time animation session variable settings failed " +
                                "for the following reason: '{0}'", exp.ToString());
                            ElleLix.Diagnostics.Logger.LogError(ErrorMesg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves data to this animation control's animation object.
        /// </summary>
        public override void SaveData()
        {
            aaUserInputAnimation anim = m_animation as aaUserInputAnimation;
            if (anim != null)
            {
                // expression and message
                m_expressionEdit.SaveData(anim.Expression);
                m_messageExpressionEdit.SaveData(anim.Message);
                // input only
                anim.InputOnly = m_inputOnlyCheckBox.Checked;
                // shortcut key
                anim.ShortcutKey = m_shortcutControl.ShortcutKey;
                // UseKeypad
                anim.UseKeypad = m_useKeypadRadioButton.Checked;
                // CurrentTimeAsDefault
                anim.CurrentTimeAsDefault = m_currentTimeAsDefaultCheckBox.Checked;
                // DateTimeDisplayType
                if (m_dateOnlyRadioButton.Checked)
                {
                    anim.DateTimeDisplayType = eDateTimeDisplayType.CalendarDate;
                }
                else if (m_timeOnlyRadioButton.Checked)
                {
                    anim.DateTimeDisplayType = eDateTimeDisplayType.TimeOfDay;
                }
                else
                {
                    // Any state other than date-only or time-only saves as Both. This matches the
                    // fallback in LoadData.
                    anim.DateTimeDisplayType = eDateTimeDisplayType.Both;
                }
                // ShowSeconds
                anim.ShowSeconds = m_showSecondsCheckBox.Checked;
                // Here we must set the animation type as user input time
                anim.AnimationDataType = aaAnimationDataType.UserInputTime;
            }
        }

        /// <summary>
        /// Saves the state of the ui to the session variable
        /// </summary>
        public override void SaveVariables()
        {
            // If no graphic element was found at load, nothing is saved.
            if (null != m_GraphicElement)
            {
                if (null == m_GraphicElement.SharedAmbientData)
                    return;

                if (null == m_UserInputTimePagePreference)
                {
                    m_UserInputTimePagePreference = new aaUserInputTimePagePreferences();
                }

                if (null != m_UserInputTimePagePreference)
                {
                    // The object is registered under the same key that the Load handler reads.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.UserInputTimeAnimationPreference,
                        m_UserInputTimePagePreference);

                    // save the splitter distance
                    m_UserInputTimePagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        /// <summary>
        /// Loads the graphic element data.
        /// </summary>
        /// <param name="graphicElement">The graphic element.</param>
        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            // aaText is tested first. A group that is also a path falls through every branch and
            // leaves the field unchanged.
            if (graphicElement is aaText)
            {
                aaText text = graphicElement as aaText;
                if (null != text)
                {
                    m_text.Text = text.Text;
                }
            }
            else if (graphicElement is aaTextBox)
            {
                aaTextBox textBox = graphicElement as aaTextBox;
                if (null != textBox)
                {
                    m_text.Text = textBox.TextFormat;
                }
            }
            else if (graphicElement is aaGroup &&
                     !(graphicElement is aaPath))
            {
                aaGroup group = graphicElement as aaGroup;
                if (null != group)
                {
                    m_text.Text = group.TextFormat;
                }
            }
        }

        /// <summary>
        /// Saves the graphic element data.
        /// </summary>
        /// <param name="graphicElement">The graphic element.</param>
        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            // The branches mirror LoadGraphicElementData, so a value read from one property is
            // written back to the same property.
            if (graphicElement is aaText)
            {
                aaText text = graphicElement as aaText;
                if (null != text)
                {
                    //This code is added to fix issues with languages which mark the text as a formatted text just because
                    //it contains a single carriage return or line feed char even though there are no other formatted text involved
                    text.TextFormatInfo.FormatType = ETextFormatType.ENone;
                    // Assigning TextFormat to itself runs the setter again after FormatType was
                    // reset to ENone. Text is then written from the field.
                    text.TextFormat = text.TextFormat;

                    text.Text = m_text.Text;
                }
            }
            else if (graphicElement is aaTextBox)
            {
                aaTextBox textBox = graphicElement as aaTextBox;
                if (null != textBox)
                {
                    //This code is added to fix issues with languages which mark the text as a formatted text just because
                    //it contains a single carriage return or line feed char even though there are no other formatted text involved
                    textBox.TextFormatInfo.FormatType = ETextFormatType.ENone;
                    // For text boxes and groups, the field edits TextFormat, while for aaText it
                    // edits Text. This matches LoadGraphicElementData.
                    textBox.TextFormat = m_text.Text;
                }
            }
            else if (graphicElement is aaGroup &&
                     !(graphicElement is aaPath))
            {
                aaGroup group = graphicElement as aaGroup;
                if (null != group)
                {
                    //This code is added to fix issues with languages which mark the text as a formatted text just because
                    //it contains a single carriage return or line feed char even though there are no other formatted text involved
                    group.TextFormatInfo.FormatType = ETextFormatType.ENone;
                    group.TextFormat = m_text.Text;
                }
            }
        }


        /// <summary>
        /// Updates the error status.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            m_expressionEdit.UpdateErrorStatus();
            m_messageExpressionEdit.UpdateErrorStatus();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Validates the animation page.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ValidateAnimationPage(object sender, EventArgs e)
        {
            // Validation is requested at most once per page. Within this class the flag is only
            // ever set, never cleared. It stays false while loading or when there is no editor, so
            // a later change can still trigger validation.
            if (!m_suppressRadioChecked && !m_animationPageValidated)
            {
                if (m_animationEditor != null)
                {
                    m_animationEditor.ValidateCurrentAnimation();
                    m_animationPageValidated = true;
                }
            }
        }

        /// <summary>
        /// Handles the CheckedChanged event of the UseKeyPad control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void UseKeyPad_CheckedChanged(object sender, EventArgs e)
        {
            // This handler is wired to both the keypad and calendar buttons, so it runs twice per
            // switch. It reads the keypad state rather than the sender, so both calls end in the
            // same state.
            bool boolChecked = m_useKeypadRadioButton.Checked;
            // date time display settings are enabled only with the keypad
            m_dateAndTimeRadioButton.Enabled = boolChecked;
            m_dateOnlyRadioButton.Enabled = boolChecked;
            m_timeOnlyRadioButton.Enabled = boolChecked;
            // seconds
            m_showSecondsCheckBox.Enabled = boolChecked;
            // we always disable the seconds when date only been checked
            if (boolChecked)
            {
                if (m_dateOnlyRadioButton.Checked)
                {
                    // Date-only has no seconds to show. Disabling the box leaves its checked value
                    // as is.
                    m_showSecondsCheckBox.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Handles the input only clicked event. The m_text box is enabled
        /// only when input only is not checked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_inputOnlyCheckBox_Clicked(object sender, EventArgs e)
        {
            // Unlike ValidateAnimationPage, this validates on every change and ignores
            // m_suppressRadioChecked, so it also runs when LoadData sets the box.
            m_text.Enabled = !m_inputOnlyCheckBox.Checked;

            if(m_animationEditor != null)
                m_animationEditor.ValidateCurrentAnimation();
        }

        /// <summary>
        /// Handles the Enter event of the m_text control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_text_Enter(object sender, EventArgs e)
        {
            // Selects the whole text on entry so that typing replaces it.
            m_text.SelectionStart = 0;
            m_text.SelectionLength = m_text.Text.Length;
        }

        // Event when changed from data and time, or to date only or time only
        
        /// <summary>
        /// Handles the CheckedChanged event of the m_dateAndTimeRadioButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void m_dateAndTimeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // we always disable the seconds when date only been checked
            if (m_dateOnlyRadioButton.Checked)
            {
                // This handler is wired to all three display-type buttons and fires for both the
                // one unchecked and the one checked. It reads the date-only state rather than the
                // sender. It enables seconds even when the calendar is chosen.
                m_showSecondsCheckBox.Enabled = false;
                return;
            }
            // otherwise we enable it
            m_showSecondsCheckBox.Enabled = true;
        }
        #endregion

        #region windows designer
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaUserInputTimeControl));
            this.m_trueMessageExpressionEdit = new aaExpressionEdit();
            this.m_showSecondsCheckBox = new System.Windows.Forms.CheckBox();
            this.m_inputOnlyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_interactionLabel = new System.Windows.Forms.Label();
            this.m_shortcutControl = new aaShortcutControl();
            this.m_messageExpressionEdit = new aaExpressionEdit();
            this.m_messageLabel = new System.Windows.Forms.Label();
            this.m_useKeypadRadioButton = new System.Windows.Forms.RadioButton();
            this.m_calendarRadioButton = new System.Windows.Forms.RadioButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_timeOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.m_dateOnlyRadioButton = new System.Windows.Forms.RadioButton();
            this.m_dateAndTimeRadioButton = new System.Windows.Forms.RadioButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.m_currentTimeAsDefaultCheckBox = new System.Windows.Forms.CheckBox();
            this.m_text = new System.Windows.Forms.TextBox();
            this.m_textLabel = new System.Windows.Forms.Label();
            this.m_messageStaticTextButton = new aaStaticTextButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_bottomHostPanel.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Controls.Add(this.panel1);
            this.m_bottomHostPanel.Controls.Add(this.m_messageStaticTextButton);
            this.m_bottomHostPanel.Controls.Add(this.m_text);
            this.m_bottomHostPanel.Controls.Add(this.m_textLabel);
            this.m_bottomHostPanel.Controls.Add(this.panel3);
            this.m_bottomHostPanel.Controls.Add(this.panel2);
            this.m_bottomHostPanel.Controls.Add(this.m_showSecondsCheckBox);
            this.m_bottomHostPanel.Controls.Add(this.m_currentTimeAsDefaultCheckBox);
            this.m_bottomHostPanel.Controls.Add(this.m_inputOnlyCheckBox);
            this.m_bottomHostPanel.Controls.Add(this.m_interactionLabel);
            this.m_bottomHostPanel.Controls.Add(this.m_shortcutControl);
            this.m_bottomHostPanel.Controls.Add(this.m_messageExpressionEdit);
            this.m_bottomHostPanel.Controls.Add(this.m_messageLabel);
            this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 300);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageLabel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageExpressionEdit, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_shortcutControl, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_interactionLabel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_inputOnlyCheckBox, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_currentTimeAsDefaultCheckBox, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_showSecondsCheckBox, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.panel2, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.panel3, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_textLabel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_text, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageStaticTextButton, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.panel1, 0);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            // 
            // m_trueMessageExpressionEdit
            // 
            this.m_trueMessageExpressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            resources.ApplyResources(this.m_trueMessageExpressionEdit, "m_trueMessageExpressionEdit");
            this.m_trueMessageExpressionEdit.Expression = "";
            this.m_trueMessageExpressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_trueMessageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_trueMessageExpressionEdit.Name = "m_trueMessageExpressionEdit";
            // 
            // m_showSecondsCheckBox
            // 
            resources.ApplyResources(this.m_showSecondsCheckBox, "m_showSecondsCheckBox");
            this.m_showSecondsCheckBox.Checked = true;
            this.m_showSecondsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_showSecondsCheckBox.Name = "m_showSecondsCheckBox";
            // 
            // m_inputOnlyCheckBox
            // 
            resources.ApplyResources(this.m_inputOnlyCheckBox, "m_inputOnlyCheckBox");
            this.m_inputOnlyCheckBox.Checked = true;
            this.m_inputOnlyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_inputOnlyCheckBox.Name = "m_inputOnlyCheckBox";
            // 
            // m_interactionLabel
            // 
            resources.ApplyResources(this.m_interactionLabel, "m_interactionLabel");
            this.m_interactionLabel.Name = "m_interactionLabel";
            // 
            // m_shortcutControl
            // 
            resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
            this.m_shortcutControl.Name = "m_shortcutControl";
            this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
            // 
            // m_messageExpressionEdit
            // 
            resources.ApplyResources(this.m_messageExpressionEdit, "m_messageExpressionEdit");
            this.m_messageExpressionEdit.AttributeFilterType = aaAttributeFilterType.All;
            this.m_messageExpressionEdit.Expression = "";
            this.m_messageExpressionEdit.ExpressionEditType = aaExpressionEditType.Expression;
            this.m_messageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_messageExpressionEdit.Name = "m_messageExpressionEdit";
            // 
            // m_messageLabel
            // 
            resources.ApplyResources(this.m_messageLabel, "m_messageLabel");
            this.m_messageLabel.Name = "m_messageLabel";
            // 
            // m_useKeypadRadioButton
            // 
            resources.ApplyResources(this.m_useKeypadRadioButton, "m_useKeypadRadioButton");
            this.m_useKeypadRadioButton.Checked = true;
            this.m_useKeypadRadioButton.Name = "m_useKeypadRadioButton";
            this.m_useKeypadRadioButton.TabStop = true;
            this.m_useKeypadRadioButton.UseVisualStyleBackColor = true;
            this.m_useKeypadRadioButton.CheckedChanged += new System.EventHandler(this.UseKeyPad_CheckedChanged);
            // 
            // m_calendarRadioButton
            // 
            resources.ApplyResources(this.m_calendarRadioButton, "m_calendarRadioButton");
            this.m_calendarRadioButton.Name = "m_calendarRadioButton";
            this.m_calendarRadioButton.TabStop = true;
            this.m_calendarRadioButton.UseVisualStyleBackColor = true;
            this.m_calendarRadioButton.CheckedChanged += new System.EventHandler(this.UseKeyPad_CheckedChanged);
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.m_timeOnlyRadioButton);
            this.panel2.Controls.Add(this.m_dateOnlyRadioButton);
            this.panel2.Controls.Add(this.m_dateAndTimeRadioButton);
            this.panel2.Name = "panel2";
            // 
            // m_timeOnlyRadioButton
            // 
            resources.ApplyResources(this.m_timeOnlyRadioButton, "m_timeOnlyRadioButton");
            this.m_timeOnlyRadioButton.Name = "m_timeOnlyRadioButton";
            this.m_timeOnlyRadioButton.UseVisualStyleBackColor = true;
            this.m_timeOnlyRadioButton.CheckedChanged += new System.EventHandler(this.m_dateAndTimeRadioButton_CheckedChanged);
            // 
            // m_dateOnlyRadioButton
            // 
            resources.ApplyResources(this.m_dateOnlyRadioButton, "m_dateOnlyRadioButton");
            this.m_dateOnlyRadioButton.Name = "m_dateOnlyRadioButton";
            this.m_dateOnlyRadioButton.UseVisualStyleBackColor = true;
            this.m_dateOnlyRadioButton.CheckedChanged += new System.EventHandler(this.m_dateAndTimeRadioButton_CheckedChanged);
            // 
            // m_dateAndTimeRadioButton
            // 
            resources.ApplyResources(this.m_dateAndTimeRadioButton, "m_dateAndTimeRadioButton");
            this.m_dateAndTimeRadioButton.Checked = true;
            this.m_dateAndTimeRadioButton.Name = "m_dateAndTimeRadioButton";
            this.m_dateAndTimeRadioButton.TabStop = true;
            this.m_dateAndTimeRadioButton.UseVisualStyleBackColor = true;
            this.m_dateAndTimeRadioButton.CheckedChanged += new System.EventHandler(this.m_dateAndTimeRadioButton_CheckedChanged);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.Gray;
            this.panel3.Name = "panel3";
            // 
            // m_currentTimeAsDefaultCheckBox
            // 
            resources.ApplyResources(this.m_currentTimeAsDefaultCheckBox, "m_currentTimeAsDefaultCheckBox");
            this.m_currentTimeAsDefaultCheckBox.Checked = true;
            this.m_currentTimeAsDefaultCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_currentTimeAsDefaultCheckBox.Name = "m_currentTimeAsDefaultCheckBox";
            // 
            // m_text
            // 
            resources.ApplyResources(this.m_text, "m_text");
            this.m_text.Name = "m_text";
            this.m_text.Enter += new System.EventHandler(this.m_text_Enter);
            // 
            // m_textLabel
            // 
            resources.ApplyResources(this.m_textLabel, "m_textLabel");
            this.m_textLabel.Name = "m_textLabel";
            // 
            // m_messageStaticTextButton
            // 
            resources.ApplyResources(this.m_messageStaticTextButton, "m_messageStaticTextButton");
            this.m_messageStaticTextButton.Name = "m_messageStaticTextButton";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.m_calendarRadioButton);
            this.panel1.Controls.Add(this.m_useKeypadRadioButton);
            this.panel1.Name = "panel1";
            // 
            // aaUserInputTimeControl
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaUserInputTimeControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.Panel2.PerformLayout();
            this.m_splitContainer.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        private aaExpressionEdit m_trueMessageExpressionEdit;

        internal System.Windows.Forms.CheckBox m_showSecondsCheckBox;
        internal System.Windows.Forms.CheckBox m_inputOnlyCheckBox;
        private System.Windows.Forms.Label m_interactionLabel;
        private aaShortcutControl m_shortcutControl;
        private aaExpressionEdit m_messageExpressionEdit;
        private System.Windows.Forms.Label m_messageLabel;
        private System.Windows.Forms.RadioButton m_calendarRadioButton;
        private System.Windows.Forms.RadioButton m_useKeypadRadioButton;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton m_dateAndTimeRadioButton;
        private System.Windows.Forms.RadioButton m_timeOnlyRadioButton;
        private System.Windows.Forms.RadioButton m_dateOnlyRadioButton;
        private System.Windows.Forms.Panel panel3;
        internal System.Windows.Forms.CheckBox m_currentTimeAsDefaultCheckBox;
        /// <summary>
        /// True while LoadData pushes values into the controls, so ValidateAnimationPage ignores
        /// the resulting events.
        /// </summary>
        protected bool m_suppressRadioChecked;
        /// <summary>
        /// Set after the first successful validation request. ValidateAnimationPage then skips
        /// further requests.
        /// </summary>
        protected bool m_animationPageValidated;
        private System.Windows.Forms.TextBox m_text;
        private System.Windows.Forms.Label m_textLabel;
        private aaStaticTextButton m_messageStaticTextButton;
        private System.Windows.Forms.Panel panel1;
        #endregion
    }
}
