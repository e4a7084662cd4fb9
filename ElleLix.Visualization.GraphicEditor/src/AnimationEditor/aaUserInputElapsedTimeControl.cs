/*
 * Edits a user input animation of elapsed-time type: LoadData copies the aaUserInputAnimation
 * settings into checkboxes, a shortcut control and two expression editors, and SaveData copies
 * them back. The constructor routes every option change to ValidateAnimationPage, with the keypad
 * box first updating the day and millisecond boxes. The Load handler fetches a preference object
 * from the graphic element's shared ambient data, and LoadData uses it to restore the splitter
 * position. SaveVariables writes the current position back into that object. The splitter is
 * restored only if Load has run before LoadData, because the preference field is set only in Load
 * or SaveVariables.
 */
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Fields such as m_animation, m_animationEditor, m_expressionEdit, m_splitContainer and
    /// m_bottomHostPanel are not declared in this non-partial class, so they come from
    /// aaElapsedTimeControl.
    /// </summary>
    public class aaUserInputElapsedTimeControl : aaElapsedTimeControl
    {
        public aaUserInputElapsedTimeControl()
        {
            InitializeComponent();
            // This call has to follow InitializeComponent, which is what creates
            // m_shortcutControl.
            m_shortcutControl.Initialize();
            m_shortcutControl.ShortcutChanged += new ShortcutChangedEventHandler(ValidateAnimationPage);
            m_inputOnlyCheckBox.CheckedChanged += new EventHandler(ValidateAnimationPage);
            // The keypad box gets its own handler because it must also change the enabled state of
            // two other boxes, and that handler then validates as well.
            m_useKeypadCheckBox.CheckedChanged += new EventHandler(UseKeyPad_CheckedChanged);
            m_showDaysCheckBox.CheckedChanged += new EventHandler(ValidateAnimationPage);
            m_showMilliSecondsCheckBox.CheckedChanged += new EventHandler(ValidateAnimationPage);
            Load += new EventHandler(aaUserInputElapsedTimeControl_Load);
        }

        /// <summary>
        /// Reads the splitter preference from the element's shared ambient data. If none exists
        /// yet, it creates one and stores it, so later sessions on the element reuse the same
        /// object.
        /// </summary>
        private void aaUserInputElapsedTimeControl_Load(object sender, EventArgs e)
        {
            // get the panel preferrence
            if (m_animation != null)
            {
                // SaveVariables later checks this field, so it saves nothing when Load saw no
                // animation.
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    // The as cast yields null both when no entry exists and when the entry has
                    // another type. In either case the next branch stores a new object under the
                    // same key.
                    m_UserInputElapsedTimePagePreference =
                        m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.UserInputElapsedTimeAnimation) as aaUserInputElapsedTimePagePreferences;
                    if (m_UserInputElapsedTimePagePreference == null)
                    {
                        m_UserInputElapsedTimePagePreference = new aaUserInputElapsedTimePagePreferences();
                        if (m_UserInputElapsedTimePagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.UserInputElapsedTimeAnimation, m_UserInputElapsedTimePagePreference);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base class is set up first, and then each expression editor gets the same editor and
        /// animation. The main expression is limited to writable attributes. The message editor is
        /// paired with m_messageStaticTextButton, which LoadData disables on a read-only editor.
        /// </summary>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            base.Initialize(animationEditor, animation);
            m_expressionEdit.Initialize(animationEditor, animation);
            m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;
            m_messageExpressionEdit.Initialize(animationEditor, animation, m_messageStaticTextButton);
        }

        public override void LoadData()
        {
            // If the animation is not an aaUserInputAnimation, nothing is loaded and the controls
            // keep their designer defaults: all four boxes checked and shortcut Keys.None.
            aaUserInputAnimation userInputAnimation = m_animation as aaUserInputAnimation;

            if (userInputAnimation != null)
            {
                m_expressionEdit.LoadData(userInputAnimation.Expression);
                m_messageExpressionEdit.LoadData(userInputAnimation.Message);
                // Suppresses validation while the controls are filled from the model, because the
                // Checked assignments raise CheckedChanged.
                m_suppressRadioChecked = true;                
                m_inputOnlyCheckBox.Checked = userInputAnimation.InputOnly;
                // The shortcut is assigned inside the suppressed block like the checkboxes, so any
                // ShortcutChanged it raises does not trigger validation.
                m_shortcutControl.ShortcutKey = userInputAnimation.ShortcutKey;
                m_showDaysCheckBox.Checked = userInputAnimation.ShowDays;
                m_showMilliSecondsCheckBox.Checked = userInputAnimation.ShowMilliseconds;
                bool useKeypadChecked = userInputAnimation.UseKeypad;
                m_useKeypadCheckBox.Checked = useKeypadChecked;
                // Set explicitly because CheckedChanged does not fire when the loaded value equals
                // the current one, and then UseKeyPad_CheckedChanged would not update these.
                m_showDaysCheckBox.Enabled = useKeypadChecked;
                m_showMilliSecondsCheckBox.Enabled = useKeypadChecked;
                m_suppressRadioChecked = false;

                // Must come after the keypad-based enabling above, or that code would re-enable
                // the checkboxes on a read-only editor.
                if (m_animationEditor != null && m_animationEditor.IsReadOnly)
                {
                    m_messageStaticTextButton.Enabled = false;
                    m_inputOnlyCheckBox.Enabled = false;
                    m_shortcutControl.Enabled = false;
                    m_useKeypadCheckBox.Enabled = false;
                    m_showDaysCheckBox.Enabled = false;
                    m_showMilliSecondsCheckBox.Enabled = false;
                }

                // Set the expression edit split distance based on preferences from the shared ambient object
                if (m_UserInputElapsedTimePagePreference != null)
                {
                    // For example, a saved value of 250 moves the splitter to 250 pixels, provided
                    // the container is large enough.
                    int userInputElapsedTimeExpressionSplitDistance = m_UserInputElapsedTimePagePreference.SplitDistance;
                    // Zero or negative means no position has been saved, so the designer layout is
                    // kept.
                    if (userInputElapsedTimeExpressionSplitDistance > 0)
                    {
                        try
                        {
                            // SplitterDistance throws if the value does not fit the container's
                            // current size. The failure is only logged and the default position
                            // stays.
                            m_splitContainer.SplitterDistance = userInputElapsedTimeExpressionSplitDistance;
                        }
                        catch (Exception exc)
                        {
                            // The full exception text, stack included, goes into the log line.
                            string strLog = $"Error: User Input Elapsed Time animation session variable settings failed for the following reason: '{exc.ToString()}'";
                            Logger.LogError(strLog);
                        }
                    }
                }
            }
        }

        public override void SaveData()
        {
            // This mirrors LoadData: when the cast fails, nothing is written.
            aaUserInputAnimation userInputAnimation = m_animation as aaUserInputAnimation;

            if (userInputAnimation != null)
            {
                m_expressionEdit.SaveData(userInputAnimation.Expression);
                m_messageExpressionEdit.SaveData(userInputAnimation.Message);
                // Show days and show milliseconds are saved even when their checkboxes are
                // disabled because the keypad is off.
                userInputAnimation.InputOnly = m_inputOnlyCheckBox.Checked;
                userInputAnimation.ShortcutKey = m_shortcutControl.ShortcutKey;
                userInputAnimation.UseKeypad = m_useKeypadCheckBox.Checked;
                userInputAnimation.ShowDays = m_showDaysCheckBox.Checked;
                userInputAnimation.ShowMilliseconds = m_showMilliSecondsCheckBox.Checked;
                // The data type is always stored as ElapsedTime, whatever was set before.
                userInputAnimation.AnimationDataType = aaAnimationDataType.ElapsedTime;
            }
        }

        /// <summary>
        /// Does nothing unless Load found a graphic element with shared ambient data.
        /// </summary>
        public override void SaveVariables()
        {
            // If the Load handler found no preference object, a new one is created and stored
            // here. After the user drags the splitter to 320, the next LoadData on this element
            // restores 320.
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }

                // save the preferrence for the expression edit sizes
                if (m_UserInputElapsedTimePagePreference == null)
                {
                    m_UserInputElapsedTimePagePreference = new aaUserInputElapsedTimePagePreferences();
                }

                if (m_UserInputElapsedTimePagePreference != null)
                {
                    // The same object is stored, so assigning SplitDistance after SetData still
                    // reaches the shared data.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.UserInputElapsedTimeAnimation, m_UserInputElapsedTimePagePreference);
                    m_UserInputElapsedTimePagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }

            }
        }

        /// <summary>
        /// Only the two expression editors report errors; the checkboxes and the shortcut have no
        /// error state.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            m_expressionEdit.UpdateErrorStatus();
            m_messageExpressionEdit.UpdateErrorStatus();
        }

        /// <summary>
        /// Validates at most once per control instance, since m_animationPageValidated is never
        /// cleared here. It is skipped while LoadData is filling the controls.
        /// </summary>
        private void ValidateAnimationPage(object sender, EventArgs e)
        {
            // If m_animationEditor is null, the flag stays false, so a later change can still
            // validate.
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
        /// The day and millisecond options apply only to keypad entry, so their checkboxes follow
        /// the keypad checkbox.
        /// </summary>
        private void UseKeyPad_CheckedChanged(object sender, EventArgs e)
        {
            // The value is read from the checkbox itself rather than from the event arguments, so
            // this code gives the same result whoever raises the event.
            bool useKeypad = m_useKeypadCheckBox.Checked;
            m_showDaysCheckBox.Enabled = useKeypad;
            m_showMilliSecondsCheckBox.Enabled = useKeypad;

            ValidateAnimationPage(sender, e);
        }

        /// <summary>
        /// The components container is released before the base class disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout from localized resources. Each SetChildIndex(…, 0) moves a control to
        /// the front, so the final order is the reverse of the calls, with
        /// m_messageStaticTextButton first. The four checkboxes start checked and the shortcut
        /// starts at Keys.None.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaUserInputElapsedTimeControl));
            m_trueMessageExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            m_showDaysCheckBox = new System.Windows.Forms.CheckBox();
            m_inputOnlyCheckBox = new System.Windows.Forms.CheckBox();
            m_interactionLabel = new System.Windows.Forms.Label();
            m_shortcutControl = new ElleLix.Visualization.AnimationEditor.aaShortcutControl();
            m_messageExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            m_messageLabel = new System.Windows.Forms.Label();
            m_useKeypadCheckBox = new System.Windows.Forms.CheckBox();
            m_showMilliSecondsCheckBox = new System.Windows.Forms.CheckBox();
            m_messageStaticTextButton = new ElleLix.Visualization.AnimationEditor.aaStaticTextButton();
            m_bottomHostPanel.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Controls.Add(this.m_messageStaticTextButton);
            this.m_bottomHostPanel.Controls.Add(this.m_showMilliSecondsCheckBox);
            this.m_bottomHostPanel.Controls.Add(this.m_inputOnlyCheckBox);
            this.m_bottomHostPanel.Controls.Add(this.m_useKeypadCheckBox);
            this.m_bottomHostPanel.Controls.Add(this.m_showDaysCheckBox);
            this.m_bottomHostPanel.Controls.Add(this.m_interactionLabel);
            this.m_bottomHostPanel.Controls.Add(this.m_shortcutControl);
            this.m_bottomHostPanel.Controls.Add(this.m_messageExpressionEdit);
            this.m_bottomHostPanel.Controls.Add(this.m_messageLabel);
            this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 300);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageLabel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageExpressionEdit, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_shortcutControl, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_interactionLabel, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_showDaysCheckBox, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_useKeypadCheckBox, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_inputOnlyCheckBox, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_showMilliSecondsCheckBox, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_messageStaticTextButton, 0);
            // 
            // m_labelTime
            // 
            resources.ApplyResources(this.m_labelTime, "m_labelTime");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            // 
            // m_trueMessageExpressionEdit
            // 
            this.m_trueMessageExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_trueMessageExpressionEdit, "m_trueMessageExpressionEdit");
            this.m_trueMessageExpressionEdit.Expression = "";
            this.m_trueMessageExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_trueMessageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_trueMessageExpressionEdit.Name = "m_trueMessageExpressionEdit";
            // 
            // m_showDaysCheckBox
            // 
            resources.ApplyResources(this.m_showDaysCheckBox, "m_showDaysCheckBox");
            this.m_showDaysCheckBox.Checked = true;
            this.m_showDaysCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_showDaysCheckBox.Name = "m_showDaysCheckBox";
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
            this.m_messageExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_messageExpressionEdit.Expression = "";
            this.m_messageExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_messageExpressionEdit.MinimumSize = new System.Drawing.Size(0, 24);
            this.m_messageExpressionEdit.Name = "m_messageExpressionEdit";
            // 
            // m_messageLabel
            // 
            resources.ApplyResources(this.m_messageLabel, "m_messageLabel");
            this.m_messageLabel.Name = "m_messageLabel";
            // 
            // m_useKeypadCheckBox
            // 
            resources.ApplyResources(this.m_useKeypadCheckBox, "m_useKeypadCheckBox");
            this.m_useKeypadCheckBox.Checked = true;
            this.m_useKeypadCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_useKeypadCheckBox.Name = "m_useKeypadCheckBox";
            // 
            // m_showMilliSecondsCheckBox
            // 
            resources.ApplyResources(this.m_showMilliSecondsCheckBox, "m_showMilliSecondsCheckBox");
            this.m_showMilliSecondsCheckBox.Checked = true;
            this.m_showMilliSecondsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_showMilliSecondsCheckBox.Name = "m_showMilliSecondsCheckBox";
            // 
            // m_messageStaticTextButton
            // 
            resources.ApplyResources(this.m_messageStaticTextButton, "m_messageStaticTextButton");
            this.m_messageStaticTextButton.Name = "m_messageStaticTextButton";
            // 
            // aaUserInputElapsedTimeControl
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaUserInputElapsedTimeControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel1.PerformLayout();
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.Panel2.PerformLayout();
            this.m_splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Stays null until the Load handler finds an animation with a graphic element.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        /// <summary>
        /// This is the same instance that is stored in the shared ambient data, so changes to it
        /// are visible to later sessions on that element.
        /// </summary>
        private aaUserInputElapsedTimePagePreferences m_UserInputElapsedTimePagePreference;
        private IContainer components;
        private aaExpressionEdit m_trueMessageExpressionEdit;
        /// <summary>
        /// These checkboxes are internal, so other code in the assembly can reach them directly.
        /// </summary>
        internal CheckBox m_showDaysCheckBox;
        internal CheckBox m_inputOnlyCheckBox;
        private Label m_interactionLabel;
        private aaShortcutControl m_shortcutControl;
        private aaExpressionEdit m_messageExpressionEdit;
        private Label m_messageLabel;
        /// <summary>
        /// True only while LoadData is filling the controls.
        /// </summary>
        protected bool m_suppressRadioChecked;
        /// <summary>
        /// Once set, it is never cleared in this class, but it is protected, so derived classes can
        /// reset it.
        /// </summary>
        protected bool m_animationPageValidated;
        internal CheckBox m_useKeypadCheckBox;
        internal CheckBox m_showMilliSecondsCheckBox;
        private aaStaticTextButton m_messageStaticTextButton;
    }
}
