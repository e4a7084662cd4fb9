/*
 * Edits a push-button animation on a binary attribute: which value a press writes (Direct,
 * Reverse, Toggle, Set or Reset), whether it is sent on release or repeatedly while held, the
 * repeat delay, and a shortcut key. LoadData copies the aaPushButtonAnimation into the controls
 * and SaveData copies them back. The radio buttons and check boxes re-run UpdateEnabledState,
 * which keeps "on release" and "continuous" from both being active. UpdatePreview and the
 * preview-button handlers simulate the value sent on press and release. The splitter position is
 * kept in a preferences object in the graphic element's shared ambient data, which the Load
 * handler finds or creates, LoadData restores and SaveVariables stores.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using GraphicEditor;
    using GraphicLibrary;

    public class aaPushButtonBinaryControl : aaBinaryControl
    {
        protected string m_trueString;
        protected string m_falseString;
        /// <summary>
        /// Simulated attribute value shown in m_labelValueSent; UpdatePreview sets its starting
        /// value and HandleMouseDown/HandleMouseUp change it, so Toggle flips whatever the last
        /// press left.
        /// </summary>
        protected bool m_previewValue;
        /// <summary>
        /// True only while LoadData fills the controls, so the CheckedChanged handlers skip their
        /// per-change updates.
        /// </summary>
        private bool m_loadingAnimation;
        /// <summary>
        /// Set by MouseDown so the following Click knows the press was already simulated and does
        /// not run HandleMouseDown again.
        /// </summary>
        private bool m_isMouseDownProcessed;
        /// <summary>
        /// Set by Click after it has run HandleMouseUp, so the MouseUp that follows skips a second
        /// release.
        /// </summary>
        private bool m_isMouseUpProcessed;
        private aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Preferences object held under the sadkPushButtonBooleanPagePreference key; stays null
        /// until the Load handler or SaveVariables finds or creates it, and while null LoadData
        /// does not restore the splitter.
        /// </summary>
        private aaPushButtonBooleanPagePreferences m_PushButtonBooleanPagePreference;
        private System.ComponentModel.IContainer components;

        // controls
        private RadioButton m_radioReset;
        private RadioButton m_radioSet;
        private RadioButton m_radioToggle;
        private RadioButton m_radioReverse;
        private RadioButton m_radioDirect;
        private Label m_labelAction;
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox m_linePreviewSeparator;
        private Panel panel1;
        private Panel panel2;
        private Label m_labelPreviewDescription;
        private Label m_labelValueSent;
        private Label m_labelValue;
        private Button m_buttonPreview;
        private Label m_labelPreview;
        private Label m_labelSendValue;
        private Label m_labelTimeBetweenDataSendNumericMillisecond;
        private CheckBox m_checkOnButtonRelease;
        private Label m_labelTimeBetweenDataSendNumeric;
        private NumericUpDown m_editTimeBetweenDataSend;
        private CheckBox m_checkSendDataContinuous;
        private aaShortcutControl m_shortcutControl;        

        /// <summary>
        /// Preference lookup is deferred to the Load event, so it needs m_animation to be set
        /// before the control loads.
        /// </summary>
        public aaPushButtonBinaryControl()
        {
            this.InitializeComponent();
            this.m_trueString = aaGraphicEditorResource.GetString("PushButtonBinaryControl.False");
            this.m_falseString = aaGraphicEditorResource.GetString("PushButtonBinaryControl.True");

            // find the graphic element and create the shared ambient data
            this.Load += aaPushButtonBinaryControl_Load;
        }

        /// <summary>
        /// Event handler for the load event
        /// </summary>
        private void aaPushButtonBinaryControl_Load(object sender, EventArgs e)
        {
            // Without an animation or shared ambient data nothing is looked up,
            // m_PushButtonBooleanPagePreference stays null and LoadData skips the splitter
            // restore.
            if (this.m_animation != null)
            {
                // find the graphic element and create the shared ambient data
                this.m_GraphicElement = this.m_animation.GraphicElement;

                if (this.m_GraphicElement != null && this.m_GraphicElement.SharedAmbientData != null)
                {
                    // set data in shared object graphic
                    this.m_PushButtonBooleanPagePreference = this.m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.sadkPushButtonBooleanPagePreference) as aaPushButtonBooleanPagePreferences;
                    // When the element has no preferences yet, a new object is created and
                    // registered under the key so that later lookups and SaveVariables find the
                    // same object.
                    if (this.m_PushButtonBooleanPagePreference == null)
                    {
                        this.m_PushButtonBooleanPagePreference = new aaPushButtonBooleanPagePreferences();
                        if (this.m_PushButtonBooleanPagePreference != null)
                        {
                            this.m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.sadkPushButtonBooleanPagePreference, this.m_PushButtonBooleanPagePreference);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Initializes this instance
        /// </summary>
        /// <param name="animationEditor">Animation Editor</param>
        /// <param name="animation">Animation</param>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // base class
            base.Initialize(animationEditor, animation);

            // expression
            this.m_expressionEdit.Initialize(animationEditor, animation);
            this.m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;

            // shortcut control
            this.m_shortcutControl.Initialize();

            // update the state
            this.UpdateEnabledState();
        }

        /// <summary>
        /// Loads data from animation
        /// </summary>
        public override void LoadData()
        {
            // Animations of any other type are ignored and the controls keep their current values.
            aaPushButtonAnimation animation = this.m_animation as aaPushButtonAnimation;
            if (animation == null)
            {
                return;
            }

            // Setting PushButtonAction and the check boxes raises CheckedChanged; the flag stops
            // each of those from running UpdateEnabledState and UpdatePreview on a half-loaded
            // state.
            this.m_loadingAnimation = true;

            this.m_expressionEdit.LoadData(animation.Attribute);

            // load action
            if (this.IsSupportedButtonAction(animation.PushButtonAction))
            {
                this.PushButtonAction = animation.PushButtonAction;
            }
            else
            {
                // A stored action outside the five offered here would leave every radio unchecked,
                // so Direct is selected instead.
                this.PushButtonAction = aaPushButtonAction.Direct; // default to direct
            }

            // load other props
            this.m_checkOnButtonRelease.Checked = animation.TransmitValueOnButtonRelease;
            this.m_checkSendDataContinuous.Checked = animation.ContinuouslyTransmitOnButtonDown;
            // NumericUpDown throws when Value is outside Minimum..Maximum, which
            // InitializeComponent sets to 100..60000, so the stored delay must lie in that range.
            this.m_editTimeBetweenDataSend.Value = animation.ContinuouslyTransmitOnButtonDownDelay;
            this.m_shortcutControl.ShortcutKey = animation.ShortcutKey;

            this.m_loadingAnimation = false;

            // Runs once after all controls are filled, which replaces the updates the load flag
            // suppressed.
            this.UpdateEnabledState();
            this.UpdatePreview();

            if (this.m_PushButtonBooleanPagePreference != null)
            {
                int splitterDistance = this.m_PushButtonBooleanPagePreference.SplitDistance;
                // Zero or negative means no position was saved yet, so the designer's splitter
                // position is kept.
                if (splitterDistance > 0)
                {
                    try
                    {
                        // SplitContainer throws when the distance does not fit the current size,
                        // for example after the page shrinks; the failure is logged and loading
                        // continues.
                        this.m_splitContainer.SplitterDistance = splitterDistance;
                    }
                    catch (Exception Ex)
                    {
                        string msg = string.Format("Error: Push Button Boolean animation session variable settings failed for the following reason: '{0}'", Ex.ToString());
                        ElleLix.Diagnostics.Logger.LogError(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Saves data in animation
        /// </summary>
        public override void SaveData()
        {
            // force the outstanding change on push button on release unchecked
            if (this.m_checkOnButtonRelease.Checked == true)
            {
                // A checked box that UpdateEnabledState disabled is cleared before saving; for
                // example, "on release" checked while "continuous" is checked and enabled is saved
                // as false.
                this.m_checkOnButtonRelease.Checked = m_checkOnButtonRelease.Enabled;
            }

            // force the outstanding change continously unchecked
            if (this.m_checkSendDataContinuous.Checked == true)
            {
                // Same rule for "continuous": it only stays checked if the current action and the
                // release option leave it enabled.
                this.m_checkSendDataContinuous.Checked = m_checkSendDataContinuous.Enabled;
            }



            // The two check-box adjustments above run even when the animation is not a push-button
            // animation, and the save then stops here.
            aaPushButtonAnimation animation = this.m_animation as aaPushButtonAnimation;
            if (animation == null)
            {
                return;
            }

            this.m_expressionEdit.SaveData(animation.Attribute);

            animation.PushButtonAction = this.PushButtonAction;

            // others
            animation.TransmitValueOnButtonRelease = this.m_checkOnButtonRelease.Checked;
            animation.ContinuouslyTransmitOnButtonDown = this.m_checkSendDataContinuous.Checked;
            // The decimal is cast to int; its range of 100..60000 fits.
            animation.ContinuouslyTransmitOnButtonDownDelay = (int)this.m_editTimeBetweenDataSend.Value;
            animation.ShortcutKey = this.m_shortcutControl.ShortcutKey;
        }

        /// <summary>
        /// Saves data to ambient data
        ///  - needs to be updated if any additional controls are used with this page
        /// </summary>
        public override void SaveVariables()
        {
            // With no graphic element or no shared ambient data, the splitter position is not
            // kept.
            if (this.m_GraphicElement != null)
            {
                if (this.m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }

                if (this.m_PushButtonBooleanPagePreference == null)
                {
                    this.m_PushButtonBooleanPagePreference = new aaPushButtonBooleanPagePreferences();
                }

                if (this.m_PushButtonBooleanPagePreference != null)
                {
                    // The object is registered under the key first, then its SplitDistance is
                    // taken from the current splitter.
                    this.m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.sadkPushButtonBooleanPagePreference, this.m_PushButtonBooleanPagePreference);
                    this.m_PushButtonBooleanPagePreference.SplitDistance = this.m_splitContainer.SplitterDistance;
                }
            }
        }

        /// <summary>
        /// Updates error status
        /// </summary>
        public override void UpdateErrorStatus()
        {
            this.m_expressionEdit.UpdateErrorStatus();
        }

        #region Properties

        /// <summary>
        /// Maps the five radio buttons to and from aaPushButtonAction; it is the single source the
        /// enabled-state, preview and save code read.
        /// </summary>
        private aaPushButtonAction PushButtonAction
        {
            get
            {
                aaPushButtonAction action = aaPushButtonAction.Direct;

                // Checks run in order and a later checked radio overrides an earlier one; if none
                // is checked the result stays Direct.
                if (this.m_radioDirect.Checked == true)
                {
                    action = aaPushButtonAction.Direct;
                }

                if (this.m_radioReverse.Checked == true)
                {
                    action = aaPushButtonAction.Reverse;
                }

                if (this.m_radioToggle.Checked == true)
                {
                    action = aaPushButtonAction.Toggle;
                }

                if (this.m_radioSet.Checked == true)
                {
                    action = aaPushButtonAction.Set;
                }

                if (this.m_radioReset.Checked == true)
                {
                    action = aaPushButtonAction.Reset;
                }

                return action;
            }

            set
            {
                // Each radio is set explicitly; each one that changes raises CheckedChanged, which
                // LoadData's flag suppresses.
                this.m_radioDirect.Checked = (value == aaPushButtonAction.Direct);
                this.m_radioReverse.Checked = (value == aaPushButtonAction.Reverse);
                this.m_radioToggle.Checked = (value == aaPushButtonAction.Toggle);
                this.m_radioSet.Checked = (value == aaPushButtonAction.Set);
                this.m_radioReset.Checked = (value == aaPushButtonAction.Reset);
            }
        }

        #endregion

        #region Private helpers

        private bool IsSupportedButtonAction(aaPushButtonAction action)
        {
            // Only the five actions with a radio button on this page are accepted; LoadData falls
            // back to Direct for any other value.
            if (action == aaPushButtonAction.Direct ||
                action == aaPushButtonAction.Reverse ||
                action == aaPushButtonAction.Toggle ||
                action == aaPushButtonAction.Set ||
                action == aaPushButtonAction.Reset)
            {
                return true;
            }
            return false;
        }

        private void UpdateEnabledState()
        {
            // In a read-only editor every option control is disabled, whatever the selected
            // action.
            if (this.m_animationEditor != null && this.m_animationEditor.IsReadOnly)
            {
                // shut it down
                this.m_radioDirect.Enabled = false;
                this.m_radioReverse.Enabled = false;
                this.m_radioToggle.Enabled = false;
                this.m_radioSet.Enabled = false;
                this.m_radioReset.Enabled = false;

                this.m_checkOnButtonRelease.Enabled = false;
                this.m_checkSendDataContinuous.Enabled = false;
                this.m_labelTimeBetweenDataSendNumeric.Enabled = false;
                this.m_editTimeBetweenDataSend.Enabled = false;

                this.m_shortcutControl.Enabled = false;
            }
            else
            {
                // depends on which button action is selected
                aaPushButtonAction action = this.PushButtonAction;

                // aaPushButtonAnimation decides per action whether sending on release is offered.
                bool supportsOnButtonRelease = aaPushButtonAnimation.SupportsTransmitOnButtonRelease(action);
                this.m_checkOnButtonRelease.Enabled = supportsOnButtonRelease;

                // Continuous sending is offered only when the action supports it and "on release"
                // is either unsupported or unchecked; for example, with both supported and "on
                // release" checked, "continuous" is disabled.
                bool supportsContinuously = aaPushButtonAnimation.SupportsContinuousTransmit(action) &&
                                            (supportsOnButtonRelease == false || this.m_checkOnButtonRelease.Checked == false);
                this.m_checkSendDataContinuous.Enabled = supportsContinuously;

                // active send time between outputs if this check box is checked
                this.m_labelTimeBetweenDataSendNumeric.Enabled = this.m_checkSendDataContinuous.Checked && supportsContinuously;
                // The delay controls are enabled only when "continuous" is both enabled and
                // checked.
                this.m_editTimeBetweenDataSend.Enabled = this.m_checkSendDataContinuous.Checked && supportsContinuously;
                this.m_labelTimeBetweenDataSendNumericMillisecond.Enabled = this.m_checkSendDataContinuous.Checked && supportsContinuously;

                // rules:
                // if the continuous checkbox is checked then the on relase transmit checkbox
                // is disabled and un checked

                if (m_checkSendDataContinuous.Enabled && m_checkSendDataContinuous.Checked)
                {
                    // The reverse rule: an enabled, checked "continuous" disables "on release", so
                    // at most one of the two stays active.
                    m_checkOnButtonRelease.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Resets the preview to the value shown before any press and shows the action's
        /// description text.
        /// </summary>
        private void UpdatePreview()
        {
            // update preview description
            string desc = string.Empty;
            m_labelValueSent.Text = string.Empty;
            // For example, with Direct the preview starts at False, a press shows True and a
            // release shows False again; with Set it starts at False and a press shows True.
            switch (this.PushButtonAction)
            {
                case aaPushButtonAction.Direct:
                    desc = aaGraphicEditorResource.GetString("PushButtonBinaryControl.aaPushButtonAction.Direct"); 
                    // Each case sets the value opposite to what the first press of that action
                    // shows, so the press visibly changes the value.
                    this.m_previewValue = false; // flip
                    break;
                case aaPushButtonAction.Reverse:
                    desc = aaGraphicEditorResource.GetString("PushButtonBinaryControl.aaPushButtonAction.Reverse");
                    this.m_previewValue = true; // flip
                    break;
                case aaPushButtonAction.Set:
                    desc = aaGraphicEditorResource.GetString("PushButtonBinaryControl.aaPushButtonAction.Set");
                    this.m_previewValue = false; // flip
                    break;
                case aaPushButtonAction.Reset:
                    desc = aaGraphicEditorResource.GetString("PushButtonBinaryControl.aaPushButtonAction.Reset");
                    this.m_previewValue = true; // flip
                    break;
                case aaPushButtonAction.Toggle:
                    desc = aaGraphicEditorResource.GetString("PushButtonBinaryControl.aaPushButtonAction.Toggle");
                    this.m_previewValue = true; // flip
                    break;
            }

            // update description
            this.m_labelPreviewDescription.Text = desc;
            // Shows the simulated value as "True" or "False".
            this.m_labelValueSent.Text = this.m_previewValue.ToString();
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Changing the action can change which options are enabled and what the preview starts
        /// from.
        /// </summary>
        private void m_radioActionCheckedChanged(object sender, EventArgs e)
        {
            if (this.m_loadingAnimation)
            {
                return;
            }
            this.UpdateEnabledState();
            this.UpdatePreview();
        }

        /// <summary>
        /// "On release" checked or unchecked changes whether "continuous" may be enabled.
        /// </summary>
        private void m_checkOnButtonRelease_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_loadingAnimation)
            {
                return;
            }
            this.UpdateEnabledState();
        }

        /// <summary>
        /// Also enables or disables the delay controls and "on release".
        /// </summary>
        private void m_checkSendDataContinuous_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_loadingAnimation)
            {
                return;
            }
            this.UpdateEnabledState();
        }

        #endregion

        #region Preview button event handlers

        /// <summary>
        /// WinForms raises MouseDown, then Click, then MouseUp for a button; the flag lets Click
        /// know the press was already simulated.
        /// </summary>
        private void m_buttonPreview_MouseDown(object sender, MouseEventArgs e)
        {
            HandleMouseDown();
            m_isMouseDownProcessed = true;
        }

        /// <summary>
        /// When Click has already simulated the release, this MouseUp only clears the flag so the
        /// next click starts clean.
        /// </summary>
        private void m_buttonPreview_MouseUp(object sender, MouseEventArgs e)
        {
            if (!m_isMouseUpProcessed)
            {
                HandleMouseUp();
            }
            else
            {
                m_isMouseUpProcessed = false;
            }
        }

        /// <summary>
        /// Click guarantees one press and one release per click even if MouseDown was not received;
        /// for example, with Toggle and "on release" unchecked, MouseDown flips True to False,
        /// Click clears the flag and its HandleMouseUp leaves False, and MouseUp is skipped.
        /// </summary>
        private void m_buttonPreview_Click(object sender, EventArgs e)
        {
            // when button is clicked chances are that either the mouse down or the
            // mouse up event were not properly captured and we need to handle them
            // we know this because otherwise flag will be true
            if (false == this.m_isMouseDownProcessed)
            {
                HandleMouseDown();
            }
            else
            {
                m_isMouseDownProcessed = false;
            }

            HandleMouseUp();
            m_isMouseUpProcessed = true;
        }

        /// <summary>
        /// Space simulates the press from the keyboard; other keys are ignored.
        /// </summary>
        private void m_buttonPreview_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                HandleMouseDown();
            }
        }

        /// <summary>
        /// Space release simulates the button release.
        /// </summary>
        private void m_buttonPreview_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space)
            {
                HandleMouseUp();
            }
        }

        /// <summary>
        /// Handles the mouse up
        /// </summary>
        private void HandleMouseUp()
        {
            // based on the type of action and the option specified get
            // the value we should be showing
            switch (this.PushButtonAction)
            {
                // Direct and Reverse always return to their released value; Set, Reset and Toggle
                // change the value on release only when "on release" is checked.
                case aaPushButtonAction.Direct:
                    this.m_previewValue = false;
                    break;
                case aaPushButtonAction.Reverse:
                    this.m_previewValue = true;
                    break;
                case aaPushButtonAction.Set:
                    // With "on release" unchecked, Set already wrote True on the press and the
                    // release leaves it.
                    if (this.m_checkOnButtonRelease.Checked)
                    {
                        this.m_previewValue = true;
                    }
                    break;
                case aaPushButtonAction.Reset:
                    if (this.m_checkOnButtonRelease.Checked)
                    {
                        this.m_previewValue = false;
                    }
                    break;
                case aaPushButtonAction.Toggle:
                    if (this.m_checkOnButtonRelease.Checked)
                    {
                        // With "on release" checked, the toggle happens here instead of on the
                        // press, so each click flips the value once.
                        this.m_previewValue = !this.m_previewValue;
                    }
                    break;
            }

            this.m_labelValueSent.Text = this.m_previewValue.ToString();
        }

        /// <summary>
        /// Handles the mouse down
        /// </summary>
        private void HandleMouseDown()
        {
            // Mirror of HandleMouseUp: Direct and Reverse always change the value on the press,
            // while Set, Reset and Toggle do so only when "on release" is unchecked.
            switch (this.PushButtonAction)
            {
                case aaPushButtonAction.Direct:
                    this.m_previewValue = true;
                    break;
                case aaPushButtonAction.Reverse:
                    this.m_previewValue = false;
                    break;
                case aaPushButtonAction.Set:
                    // When "on release" is checked the press leaves the value and HandleMouseUp
                    // applies it.
                    if (!this.m_checkOnButtonRelease.Checked)
                    {
                        this.m_previewValue = true;
                    }
                    break;
                case aaPushButtonAction.Reset:
                    if (!this.m_checkOnButtonRelease.Checked)
                    {
                        this.m_previewValue = false;
                    }
                    break;
                case aaPushButtonAction.Toggle:
                    if (!this.m_checkOnButtonRelease.Checked)
                    {
                        // For example, with Toggle starting at True (from UpdatePreview), the
                        // first press shows False and the next shows True.
                        this.m_previewValue = !this.m_previewValue;
                    }
                    break;
            }

            this.m_labelValueSent.Text = this.m_previewValue.ToString();
        }

        #endregion

        #region dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is disposed only on an explicit Dispose and only if one was created;
            // the base class then disposes the rest.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaPushButtonBinaryControl));
            this.m_radioReset = new System.Windows.Forms.RadioButton();
            this.m_radioSet = new System.Windows.Forms.RadioButton();
            this.m_radioToggle = new System.Windows.Forms.RadioButton();
            this.m_radioReverse = new System.Windows.Forms.RadioButton();
            this.m_radioDirect = new System.Windows.Forms.RadioButton();
            this.m_labelAction = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.m_linePreviewSeparator = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_labelSendValue = new System.Windows.Forms.Label();
            this.m_labelTimeBetweenDataSendNumericMillisecond = new System.Windows.Forms.Label();
            this.m_checkOnButtonRelease = new System.Windows.Forms.CheckBox();
            this.m_labelTimeBetweenDataSendNumeric = new System.Windows.Forms.Label();
            this.m_editTimeBetweenDataSend = new System.Windows.Forms.NumericUpDown();
            this.m_checkSendDataContinuous = new System.Windows.Forms.CheckBox();
            this.m_shortcutControl = new aaShortcutControl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_labelPreviewDescription = new System.Windows.Forms.Label();
            this.m_labelValueSent = new System.Windows.Forms.Label();
            this.m_labelValue = new System.Windows.Forms.Label();
            this.m_buttonPreview = new System.Windows.Forms.Button();
            this.m_labelPreview = new System.Windows.Forms.Label();
            this.m_bottomHostPanel.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editTimeBetweenDataSend)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_expressionEdit
            // 
            this.m_expressionEdit.AttributeFilterType = aaAttributeFilterType.Writable;
            this.m_expressionEdit.ExpressionEditType = aaExpressionEditType.AttributeReference;
            resources.ApplyResources(this.m_expressionEdit, "m_expressionEdit");
            // 
            // m_bottomHostPanel
            // 
            resources.ApplyResources(this.m_bottomHostPanel, "m_bottomHostPanel");
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_bottomHostPanel.Controls.Add(this.m_radioReset);
            this.m_bottomHostPanel.Controls.Add(this.m_radioSet);
            this.m_bottomHostPanel.Controls.Add(this.m_radioToggle);
            this.m_bottomHostPanel.Controls.Add(this.m_radioReverse);
            this.m_bottomHostPanel.Controls.Add(this.m_radioDirect);
            this.m_bottomHostPanel.Controls.Add(this.m_labelAction);
            this.m_bottomHostPanel.MinimumSize = new System.Drawing.Size(0, 272);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_labelAction, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioDirect, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioReverse, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioToggle, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioSet, 0);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.m_radioReset, 0);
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
            // m_radioReset
            // 
            resources.ApplyResources(this.m_radioReset, "m_radioReset");
            this.m_radioReset.Name = "m_radioReset";
            this.m_radioReset.UseVisualStyleBackColor = true;
            this.m_radioReset.CheckedChanged += new System.EventHandler(this.m_radioActionCheckedChanged);
            // 
            // m_radioSet
            // 
            resources.ApplyResources(this.m_radioSet, "m_radioSet");
            this.m_radioSet.Name = "m_radioSet";
            this.m_radioSet.UseVisualStyleBackColor = true;
            this.m_radioSet.CheckedChanged += new System.EventHandler(this.m_radioActionCheckedChanged);
            // 
            // m_radioToggle
            // 
            resources.ApplyResources(this.m_radioToggle, "m_radioToggle");
            this.m_radioToggle.Name = "m_radioToggle";
            this.m_radioToggle.UseVisualStyleBackColor = true;
            this.m_radioToggle.CheckedChanged += new System.EventHandler(this.m_radioActionCheckedChanged);
            // 
            // m_radioReverse
            // 
            resources.ApplyResources(this.m_radioReverse, "m_radioReverse");
            this.m_radioReverse.Name = "m_radioReverse";
            this.m_radioReverse.UseVisualStyleBackColor = true;
            this.m_radioReverse.CheckedChanged += new System.EventHandler(this.m_radioActionCheckedChanged);
            // 
            // m_radioDirect
            // 
            resources.ApplyResources(this.m_radioDirect, "m_radioDirect");
            this.m_radioDirect.Checked = true;
            this.m_radioDirect.Name = "m_radioDirect";
            this.m_radioDirect.TabStop = true;
            this.m_radioDirect.UseVisualStyleBackColor = true;
            this.m_radioDirect.CheckedChanged += new System.EventHandler(this.m_radioActionCheckedChanged);
            // 
            // m_labelAction
            // 
            resources.ApplyResources(this.m_labelAction, "m_labelAction");
            this.m_labelAction.Name = "m_labelAction";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.m_linePreviewSeparator, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 2, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // m_linePreviewSeparator
            // 
            this.m_linePreviewSeparator.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            resources.ApplyResources(this.m_linePreviewSeparator, "m_linePreviewSeparator");
            this.m_linePreviewSeparator.Name = "m_linePreviewSeparator";
            this.m_linePreviewSeparator.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_labelSendValue);
            this.panel1.Controls.Add(this.m_labelTimeBetweenDataSendNumericMillisecond);
            this.panel1.Controls.Add(this.m_checkOnButtonRelease);
            this.panel1.Controls.Add(this.m_labelTimeBetweenDataSendNumeric);
            this.panel1.Controls.Add(this.m_editTimeBetweenDataSend);
            this.panel1.Controls.Add(this.m_checkSendDataContinuous);
            this.panel1.Controls.Add(this.m_shortcutControl);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // m_labelSendValue
            // 
            resources.ApplyResources(this.m_labelSendValue, "m_labelSendValue");
            this.m_labelSendValue.Name = "m_labelSendValue";
            // 
            // m_labelTimeBetweenDataSendNumericMillisecond
            // 
            resources.ApplyResources(this.m_labelTimeBetweenDataSendNumericMillisecond, "m_labelTimeBetweenDataSendNumericMillisecond");
            this.m_labelTimeBetweenDataSendNumericMillisecond.Name = "m_labelTimeBetweenDataSendNumericMillisecond";
            // 
            // m_checkOnButtonRelease
            // 
            resources.ApplyResources(this.m_checkOnButtonRelease, "m_checkOnButtonRelease");
            this.m_checkOnButtonRelease.Name = "m_checkOnButtonRelease";
            this.m_checkOnButtonRelease.CheckedChanged += new System.EventHandler(this.m_checkOnButtonRelease_CheckedChanged);
            // 
            // m_labelTimeBetweenDataSendNumeric
            // 
            resources.ApplyResources(this.m_labelTimeBetweenDataSendNumeric, "m_labelTimeBetweenDataSendNumeric");
            this.m_labelTimeBetweenDataSendNumeric.Name = "m_labelTimeBetweenDataSendNumeric";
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
            // m_checkSendDataContinuous
            // 
            resources.ApplyResources(this.m_checkSendDataContinuous, "m_checkSendDataContinuous");
            this.m_checkSendDataContinuous.Name = "m_checkSendDataContinuous";
            this.m_checkSendDataContinuous.CheckedChanged += new System.EventHandler(this.m_checkSendDataContinuous_CheckedChanged);
            // 
            // m_shortcutControl
            // 
            resources.ApplyResources(this.m_shortcutControl, "m_shortcutControl");
            this.m_shortcutControl.Name = "m_shortcutControl";
            this.m_shortcutControl.ShortcutKey = System.Windows.Forms.Keys.None;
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
            // aaPushButtonBinaryControl
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "aaPushButtonBinaryControl";
            this.m_bottomHostPanel.ResumeLayout(false);
            this.m_bottomHostPanel.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.Panel2.PerformLayout();
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_linePreviewSeparator)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_editTimeBetweenDataSend)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
