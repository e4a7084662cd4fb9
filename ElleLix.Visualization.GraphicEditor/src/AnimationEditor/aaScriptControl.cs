/*
 * Lets a user edit the set of trigger-typed scripts of an action-script animation in one text
 * editor. LoadData hands the animation's sorted script list to InitializeTriggerType, which puts
 * the same aaScript objects into the trigger combo box and shows the first script that has text.
 * Picking another trigger saves the editor text and period box into the list entry for
 * m_CurrentTriggerType, then loads and compiles the new script. Edits therefore live in the shared
 * script objects until SaveData writes every item back to the animation. Browser buttons insert
 * references at the caret, and the details panel's shown state is kept in a preference object
 * shared through the graphic element's ambient data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using ElleLix;
using ElleLix.IDE.Extensibility;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryInternal;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.TextFormatter;
using ElleLix.Configuration;
using ElleLix.GalaxyBrowser;
using ElleLix.UI.CommonControls;
using ElleLix.QuickScript.Contracts;

namespace ElleLix.Visualization.AnimationEditor
{
    #region aaScriptEditor

    public partial class aaScriptControl : aaAnimationControl
    {
        #region Data Members
        /// <summary>
        /// The animation being edited, set by Initialize only when the animation is an
        /// aaActionScript; while it is null, LoadData, SaveData and UpdateErrorStatus return
        /// without doing anything.
        /// </summary>
        internal ElleLix.Visualization.GraphicLibrary.aaActionScript m_scriptAnimation = null;
        /// <summary>
        /// Set by every TextChanged of the editor and cleared by SaveData once the editor text has
        /// been copied into the selected script.
        /// </summary>
        private bool m_bScriptDirty;
        /// <summary>
        /// Set by every TextChanged of the period box and cleared by SaveData once the box value
        /// has been copied into the selected script.
        /// </summary>
        private bool m_bTriggerPeriodDirty;
        /// <summary>
        /// Trigger type of the script whose text is in the editor. It is the key used by
        /// SaveCurrentScript and ValidateCurrentScript into m_scriptList, and by UpdateErrorStatus
        /// into the animation, so it must be updated only after the previous script has been saved.
        /// </summary>
        private ElleLix.Visualization.GraphicLibrary.aaScriptType m_CurrentTriggerType;
        private System.Windows.Forms.ToolTip m_ToolTip;
        /// <summary>
        /// Sorted list last passed to InitializeTriggerType, keyed by trigger type; its values are
        /// the same objects as the combo box items. The selection handler does nothing while it is
        /// null.
        /// </summary>
        private SortedList m_scriptList = null;

        /// <summary>
        /// Follows the details panel only through SetDetailsPanelState and the collapse button; the
        /// Load handler sets the panel from preferences without updating it.
        /// </summary>
        bool m_panelVisibleState = true;

        /// <summary>
        /// Collapse image is shown while the details panel is visible, the expand image while it is
        /// hidden.
        /// </summary>
        private Image m_collapseImage;
        private Image m_expandImage;

        private bool m_bShowShortCut;

        /// <summary>
        /// True while InitializeTriggerType fills the combo box, so the selection handler skips
        /// saving and reloading editor text and, unless m_CallingFromContainerScript is set,
        /// compiling.
        /// </summary>
        private bool m_Initializing = false;

        /// <summary>
        /// Set by Initialize when no animation is given; it lets compiling and moving the caret to
        /// the error run even during initialization.
        /// </summary>
        private bool m_CallingFromContainerScript = false;

        /// <summary>
        /// Graphic element and preference object are captured in the Load handler; SaveVariables
        /// writes the panel state back through them.
        /// </summary>
        ElleLix.Visualization.GraphicLibrary.aaGraphicElement m_GraphicElement;
        aaActionScriptPagePreferences m_ActionScriptPagePreference;
        /// <summary>
        /// Set only through the Services property and read by the function browser button to find
        /// the graphic editor site.
        /// </summary>
        ElleLix.Visualization.GraphicLibraryInternal.IaaServices m_Services;
        #endregion

        public aaScriptControl()
        {
            // Designer controls must exist before the shortcut control, tooltips and images below
            // are set up.
            InitializeComponent();
            m_shortcutControl.Initialize();

            m_bScriptDirty = false;
            m_bTriggerPeriodDirty = false;
            m_bShowShortCut = true;

            m_ToolTip = new ToolTip();
            SetToolTip();

            m_collapseImage = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.
                GetLocaleIndependentImage("ScriptEditor_Collapse20.png");

            m_expandImage = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.
                GetLocaleIndependentImage("ScriptEditor_Expand20.png");

            // The details panel starts visible, so the collapse image is the matching default.
            detailsPanelCollapseButton.Image = (Image)m_collapseImage;

            this.Load += new System.EventHandler(this.aaScriptControl_Load);

            // The status strip's ScriptEditor is the same editor control the designer assigned, so
            // this switches off the application list of the script editor itself.
            if (ElleLix.Visualization.GraphicLibrary.aaGraphicContainer.AppNamespace != DefaultNamespaces.Default)
            {
                EditorStatusStrip.ScriptEditor.SuppressAppList = true;
            }
        }

        /// <summary>
        /// Reads the details panel preference when the control loads. An existing preference is
        /// reused; otherwise a new default one is created. Either way it is stored back into the
        /// shared ambient data so SaveVariables and other pages work on the same object. Without an
        /// animation or shared ambient data, neither the panel state nor the script metadata is
        /// set.
        /// </summary>
        void aaScriptControl_Load(object sender, EventArgs e)
        {
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    m_ActionScriptPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.ActionScriptPref) as
                                                     aaActionScriptPagePreferences;
                    if (m_ActionScriptPagePreference == null)
                    {
                        m_ActionScriptPagePreference = new aaActionScriptPagePreferences();
                    }
                    if (m_ActionScriptPagePreference != null)
                    {
                        m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ActionScriptPref, m_ActionScriptPagePreference);
                        detailsPanel.Visible = m_ActionScriptPagePreference.ShowConfiguration;
                        detailsPanelCollapseButton.Image = (detailsPanel.Visible) ? (Image)m_collapseImage : (Image)m_expandImage;
                    }

                    // Action-script context is fixed here; the browser buttons choose their
                    // context from IsActionScript instead.
                    this.SetScriptMetaData(aaCompileContext.ScriptAction, m_GraphicElement);
                }
            }
        }

        /// <summary>
        /// Gives the editor the graphic editor site from the animation editor's services and a
        /// reference manager built from the element, the compile context and the site's galaxy
        /// configuration and browser support. Nothing happens for a null element or missing
        /// services, but m_animationEditor itself must already be set because it is read without a
        /// check.
        /// </summary>
        internal void SetScriptMetaData(aaCompileContext compileContext, aaGraphicElement graphicElement)
        {
            if (graphicElement != null && m_animationEditor.Services != null)
            {
                IGraphicEditorSite graphicEditorSite = this.scriptsRichEditControl.GraphicEditorSite = m_animationEditor.Services[typeof(IGraphicEditorSite)] as IGraphicEditorSite;
                this.scriptsRichEditControl.ReferenceManager = new aaClientScriptReferenceManager(new ArrayList(), graphicElement, compileContext, null, (IGalaxyConfiguration)graphicEditorSite.GetService(typeof(IGalaxyConfiguration)), (IBrowserSupport)graphicEditorSite.GetService(typeof(IBrowserSupport)));
            }
        }

        #region Properties and Methods
        /// <summary>
        /// Returns the same field as GetDetailsPanelState.
        /// </summary>
        public bool PGetpanelVisibleState { get { return this.m_panelVisibleState; } }

        /// <summary>
        /// Shows or hides the details panel, swaps the button image to match and records the state
        /// for GetDetailsPanelState.
        /// </summary>
        public void SetDetailsPanelState(bool bState)
        {
            detailsPanel.Visible = bState;
            detailsPanelCollapseButton.Image = (detailsPanel.Visible) ? (Image)m_collapseImage : (Image)m_expandImage;
            m_panelVisibleState = bState;
        }

        public bool GetDetailsPanelState()
        {
            return m_panelVisibleState;
        }

        /// <summary>
        /// Nine trigger types count as client scripts; every other type, such as Period or Clock,
        /// makes IsActionScript true. The attribute and graphic browsers use this to pick the
        /// compile context.
        /// </summary>
        public bool IsClientScript
        {
            get
            {
                return (m_CurrentTriggerType == aaScriptType.DataChange) ||
                        (m_CurrentTriggerType == aaScriptType.Startup) ||
                        (m_CurrentTriggerType == aaScriptType.LoadTime) ||
                        (m_CurrentTriggerType == aaScriptType.MouseEnter) ||
                        (m_CurrentTriggerType == aaScriptType.MouseLeave) ||
                        (m_CurrentTriggerType == aaScriptType.MouseDown) ||
                        (m_CurrentTriggerType == aaScriptType.MouseUp) ||
                        (m_CurrentTriggerType == aaScriptType.MouseDblClick) ||
                        (m_CurrentTriggerType == aaScriptType.MouseMove);
            }
        }

        public bool IsActionScript
        {
            get { return !IsClientScript; }
        }

        /// <summary>
        /// Setting false moves both rows of the details panel up, the trigger row to 14 and the
        /// scripts-used row to 48. Setting true moves nothing back and nothing here hides the
        /// shortcut control; HideShortcutKeys does that.
        /// </summary>
        [Browsable(true)]
        public bool ShowShortCut
        {
            get { return m_bShowShortCut; }
            set
            {
                m_bShowShortCut = value;
                if (m_bShowShortCut == false)
                {
                    triggerTypeComboBox.Top = 14;
                    triggerTypeLabel.Top = 14;
                    typelabel.Top = 14;
                    this.mslabel.Top = 14;
                    triggerPeriodTextBox.Top = 14;
                    periodLabel.Top = 14;
                    label_ScriptUsed.Top = 48;
                    label_scriptusedvalue.Top = 48;
                }
            }
        }

        [Browsable(false)]
        public ElleLix.Visualization.GraphicLibraryInternal.IaaServices Services
        {
        set
        {
                this.m_Services = value;
            }
            get
            {
                return m_Services;
            }
        }

        internal void HideShortcutKeys()
        {
            m_shortcutControl.Visible = false;
        }

        //refresh the number of valid scripts
        private void UpdateScriptUsed()
        {
            // With no items the label keeps its previous text. Otherwise it counts items whose
            // text is not empty, so six triggers of which two have text show "2".
            if (triggerTypeComboBox.Items.Count > 0)
            {
              int count=0;
                for (int i = 0; i < triggerTypeComboBox.Items.Count; i++)
                {
                    aaScript script = (aaScript)triggerTypeComboBox.Items[i];
                    if (script!= null && script.ScriptText!= string.Empty)
                    {
                        count++;
                    }
                }
              label_scriptusedvalue.Text=count.ToString();
             }
        }

        // clear all scripts before initializing with new ones
        private void ClearAllScripts()
        {
            // Disposes every script object currently in the combo box, which are the values of the
            // previously loaded list, before the box is emptied.
            if (triggerTypeComboBox.Items.Count > 0)
            {
                for (int i = 0; i < triggerTypeComboBox.Items.Count; i++)
                {
                    aaScript script = (aaScript)triggerTypeComboBox.Items[i];
                    if (script != null)
                    {
                        script.Dispose();
                    }
                }
                triggerTypeComboBox.Items.Clear();

            }
        }
        /// <summary>
        /// Fills the combo box with the list's scripts in the list's key order and shows the first
        /// one that has text. A null list leaves the control unchanged.
        /// </summary>
        public void InitializeTriggerType(SortedList sList)
        {

            if (sList == null)
                return;

            m_scriptList = sList;
            bool bScriptLoaded = false;
            // Earlier scripts are disposed before the new ones are added.
            ClearAllScripts();

            // Selecting an index below raises the selection handler; this flag keeps it from
            // saving into or reloading the editor while the list is rebuilt.
            m_Initializing = true;

            //Using for each to make sure values (scripts) are in the correct order
            foreach (DictionaryEntry entry in sList)
            {
                aaScript script = (aaScript)entry.Value;
                int index = triggerTypeComboBox.Items.Add(script);

                if (!bScriptLoaded && script.ScriptText != string.Empty)
                {
                    // When the handler runs here, m_CurrentTriggerType still holds the previous
                    // type. If that equals the new script's type, the handler does nothing at all.
                    triggerTypeComboBox.SelectedIndex = index;
                    scriptsRichEditControl.Text = "";
                    // The handler skips loading text during initialization, so the text is loaded
                    // here; clearing first makes the assignment a change even if the text is the
                    // same.
                    scriptsRichEditControl.Text = script.ScriptText;
                    scriptsRichEditControl.FormatAll();
                    bScriptLoaded = true;
                    m_CurrentTriggerType = script.ScriptType;

                    // Shows the error stored on the script without compiling it.
                    scriptsStatusLabel.Text = script.ScriptSyntaxError;
                }
            }
            m_Initializing = false;

            // When no script has text, the first trigger is selected. m_Initializing is already
            // false here, so the selection handler runs in full: it saves the editor text into the
            // list entry for the previous trigger type, if the new list has one, then loads and
            // compiles the first script.
            if (!bScriptLoaded && triggerTypeComboBox.Items.Count > 0)
            {
                triggerTypeComboBox.SelectedIndex = 0;
                aaScript script = (aaScript)triggerTypeComboBox.Items[0];
                if (script != null)
                {
                    m_CurrentTriggerType = script.ScriptType;
                }
            }
            UpdateScriptUsed();
        }

        private void InitializeShortCut(Keys shortcutKey)
        {
            m_shortcutControl.ShortcutKey = shortcutKey;
        }

        #region Setup form tooltip text and some properties
        private void SetToolTip()
        {
            // Delays are in milliseconds: a tip appears after 1 second, stays 5 seconds and
            // reappears after half a second; ShowAlways shows tips even when the form is not
            // active.
            m_ToolTip.AutoPopDelay = 5000;
            m_ToolTip.InitialDelay = 1000;
            m_ToolTip.ReshowDelay = 500;
            m_ToolTip.ShowAlways = true;
            System.String tooltip = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
               "ToolTip.FunctionBrowser");
            m_ToolTip.SetToolTip(this.scriptsFunctionBrowserButton, tooltip);
            tooltip = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
               "ToolTip.ExpandCollapse");
            m_ToolTip.SetToolTip(this.detailsPanelCollapseButton, tooltip);
            tooltip = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
               "ToolTip.AttributeBrowser");
            m_ToolTip.SetToolTip(this.attributeBrowserButton, tooltip);
            tooltip = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
               "ToolTip.GraphicBrowser");
            m_ToolTip.SetToolTip(this.aaDisplayGraphicBrowserButton, tooltip);
            tooltip = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
               "ToolTip.AutomationObjectBrowser");
            m_ToolTip.SetToolTip(this.aaAutomationObjectBrowserButton, tooltip);
        }
        #endregion

        private void MoveCursorToErrorLocation(aaScriptErrorInfo errorinfo)
        {
            // A script without error info leaves the caret where it is.
            if (errorinfo != null)
            {
                scriptsRichEditControl.Focus();
                scriptsRichEditControl.GoToLineAndColumn(errorinfo.Line, errorinfo.Column);
            }
        }
        #endregion

        #region Event Handlers

        private void detailsPanelCollapseButton_Click(object sender, EventArgs e)
        {
            // Toggles the details panel and keeps the image and the recorded state in step with
            // it.
            detailsPanel.Visible = !detailsPanel.Visible;

            detailsPanelCollapseButton.Image = (detailsPanel.Visible) ? (Image)m_collapseImage : (Image)m_expandImage;
            m_panelVisibleState = detailsPanel.Visible;
        }

        private void scriptsFunctionBrowserButton_Click(object sender, EventArgs e)
        {
            string strFunctionString = null;

            try
            {
                ElleLix.IDE.ScriptFunctionBrowserDlg browser;

                // Needs m_Services, set only through the Services property. The dialog gets the
                // galaxy configuration when a graphic editor site is found, and is built without
                // it otherwise.
                IGraphicEditorSite grapicEditorSite = m_Services.GetService(typeof(IGraphicEditorSite)) as IGraphicEditorSite;
                if (grapicEditorSite != null)
                    browser =
                   new IDE.ScriptFunctionBrowserDlg(grapicEditorSite.GetService(typeof(IGalaxyConfiguration)) as IGalaxyConfiguration);
                else
                {
                    browser = new IDE.ScriptFunctionBrowserDlg();
                }

                if (browser.ShowDialog() == DialogResult.OK)
                {
                    strFunctionString = browser.FunctionString;
                }

                // A cancelled dialog or an empty selection leaves the editor text unchanged.
                if (strFunctionString != null && strFunctionString.Length > 0)
                {
                    scriptsRichEditControl.InsertFunction(strFunctionString);
                }
            }
            catch
            {
            }
            finally
            {
                scriptsRichEditControl.Focus();
            }
        }


        private void scriptsRichEditControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Alt+N opens the same attribute browser as the button.
            if (e.Alt && e.KeyCode == System.Windows.Forms.Keys.N)
            {
                LaunchAttributeBrowser();
            }
        }

        private void scriptsRichEditControl_TextChanged(object sender, EventArgs e)
        {
            m_bScriptDirty = true;
        }

        private void attributeBrowserButton_Click(object sender, EventArgs e)
        {
            LaunchAttributeBrowser();
        }

        private void LaunchAttributeBrowser()
        {
            // Does nothing without an animation editor or when it is read-only. The selected
            // editor text seeds the browser's selection, and the returned reference is inserted at
            // the caret without quotes, unlike the graphic and object browsers.
            if (m_animationEditor != null && !m_animationEditor.IsReadOnly)
            {
                System.String strText = scriptsRichEditControl.SelectionLength > 0 ?
                                     scriptsRichEditControl.SelectedText :
                                     System.String.Empty;

                // ConnectionObject objects must be initialized before galaxy browser window is initialized.
                ElleLix.Visualization.GraphicEditor.aaGalaxyBrowserInitialization galaxyBrowserInit =
                    m_animationEditor.GalaxyBrowserInit;

                galaxyBrowserInit.ExpressionEditType = aaExpressionEditType.AttributeReference;
                galaxyBrowserInit.InitialSelection = strText;
                galaxyBrowserInit.AttributeFilterType = aaAttributeFilterType.All;
                galaxyBrowserInit.GraphicElement = m_animationEditor.GraphicElement;
                galaxyBrowserInit.IsObjectSymbol = false;
                // Compile context follows the current trigger type, so action scripts browse in
                // the action context and client scripts in the client context.
                galaxyBrowserInit.CompileContext = IsActionScript ? aaCompileContext.ScriptAction : aaCompileContext.ClientScript;

                string filePath = ElleLix.Visualization.GraphicEditor.aaGalaxyBrowser.ShowGalaxyBrowser(galaxyBrowserInit);

                if (filePath != null && filePath.Length > 0)
                {
                    scriptsRichEditControl.Insert(filePath);
                }
                scriptsRichEditControl.Focus();
            }
        }


        private void triggerPeriodTextBox_TextChanged(object sender, EventArgs e)
        {
            m_bTriggerPeriodDirty = true;
        }

        private void triggerPeriodTextBox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the Validating event keeps focus in the period box until a valid value is
            // entered.
            if (!this.ValidateTriggerPeriodUIControl())
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Checks the period box against the selected script's kind; a disabled box always passes.
        /// On failure it shows a warning, puts back the script's stored period or timeout, and
        /// selects the text for retyping.
        /// </summary>
        public bool ValidateTriggerPeriodUIControl()
        {
            bool bResult = true;
            string strMessage = "";

            int originalVal = 0;
            if (this.triggerPeriodTextBox.Enabled)
            {
                // Read outside the try, so a trigger must be selected whenever the box is enabled.
                aaScript script = (aaScript)triggerTypeComboBox.Items[triggerTypeComboBox.SelectedIndex];
                try
                {
                    if (script != null)
                    {
                        // The stored value for restoring is the trigger period for frequency
                        // scripts, the data timeout for delayed binding scripts, and 0 otherwise.
                        if (script.isFrequencyEnabled)
                        {
                            originalVal = script.TriggerPeriod;
                        }
                        else if (script.IsDelayedDataBinding)
                        {
                            originalVal = script.DataTimeout;
                        }
                    }
                    // Text that is not a whole number makes this throw, which the catch turns into
                    // the "valid integer" message.
                    int curVal = int.Parse(triggerPeriodTextBox.Text);
                    int lowerbound = 0;
                    if (script != null)
                    {
                        // Period and Clock triggers and delayed binding scripts accept 0, since
                        // the checks below reject only values at or below the lower bound.
                        if ((script.ScriptType == aaScriptType.Period || script.ScriptType == aaScriptType.Clock) || script.IsDelayedDataBinding == true)
                        {
                            lowerbound = -1;
                        }
                    }

                    if (script != null && script.IsDelayedDataBinding)
                    {
                        // Delayed binding timeouts must be 0 to 30000. For example 30001 fails
                        // with the 0 to 30000 message, while 0 passes because the lower bound is
                        // -1.
                        if (curVal <= lowerbound || curVal > 30000)
                        {
                            strMessage = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
                                    "ScriptEditor.ValidIntRange");
                            strMessage = string.Format(strMessage, 0, 30000);
                            bResult = false;
                        }
                    }
                    else
                    {
                        // Other scripts must be at most 360000. A value of 0 passes for Period or
                        // Clock but fails for any other frequency script, which gets the 1 to
                        // 360000 message.
                        if (curVal <= lowerbound || curVal > 360000)
                        {
                            strMessage = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
                                   "ScriptEditor.ValidIntRange");
                            if (lowerbound == 0)
                            {
                                strMessage = string.Format(strMessage, 1, 360000);
                            }
                            else
                            {
                                strMessage = string.Format(strMessage, 0, 360000);
                            }

                            bResult = false;
                        }
                    }
                }
                catch
                {
                    strMessage = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString(
                            "ScriptEditor.ValidInt");
                    bResult = false;
                }
            }

            if (!bResult)
            {
                MessageBox.Show(this, strMessage,
                    ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.GetString("ScriptEditor.Title"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                // Text not yet saved is replaced by the stored value, so the script keeps its old
                // period when validation fails.
                triggerPeriodTextBox.Text = originalVal.ToString();
                triggerPeriodTextBox.Focus();
                triggerPeriodTextBox.Select(0, triggerPeriodTextBox.Text.Length);
            }

            return bResult;
        }

        /// <summary>
        /// Moves the editor to the newly selected trigger. Reselecting a trigger of the current
        /// type does nothing.
        /// </summary>
        private void triggerTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_animationEditor == null || m_scriptList == null)
                return;

            aaScript script = (aaScript)triggerTypeComboBox.Items[triggerTypeComboBox.SelectedIndex];

            if (script != null && script.ScriptType != m_CurrentTriggerType)
            {
                // save the previous script first; while initializing, the current type belongs to the old list
                if (!m_Initializing)
                    this.SaveCurrentScript();

                if (!m_Initializing)
                {
                    this.scriptsRichEditControl.Clear();
                    this.scriptsRichEditControl.Text = script.ScriptText;
                    scriptsRichEditControl.FormatAll();
                }

                if (!m_Initializing || m_CallingFromContainerScript)
                {

                    string ErrorMsg = string.Empty;
                    // Compiles with fresh compiled data only to refresh the script's syntax error;
                    // the label shows the script's own error text rather than the out message.
                    script.Compile(m_animationEditor.Compiler, m_animationEditor.GraphicElement, new aaCompiledData(false), null, out ErrorMsg);
                    scriptsStatusLabel.Text = script.ScriptSyntaxError;
                }

                // The period box is enabled unless the editor is read-only, then filled with the
                // trigger period for frequency scripts or the data timeout for delayed binding
                // scripts; any other script leaves it empty and disabled.
                triggerPeriodTextBox.Enabled = !m_animationEditor.IsReadOnly;
                triggerPeriodTextBox.Text = string.Empty;


                if (script.isFrequencyEnabled)
                {
                    triggerPeriodTextBox.Text = script.TriggerPeriod.ToString();
                }
                else if (script.IsDelayedDataBinding)
                {
                    triggerPeriodTextBox.Text = script.DataTimeout.ToString();
                }
                else
                {
                    triggerPeriodTextBox.Enabled = false;
                }

                // Shortcut keys can be edited only for Local, Global and Library scripts.
                if (script.ScriptType != aaScriptType.Local &&
                    script.ScriptType != aaScriptType.Global &&
                    script.ScriptType != aaScriptType.Library)
                {
                    m_shortcutControl.Enabled = false;
                }
                else
                    m_shortcutControl.Enabled = true;

                m_CurrentTriggerType = script.ScriptType;

                UpdateScriptUsed();

                // The label reads "data timeout" for delayed binding, "after" for Clock and
                // Period, and "every" for all other triggers.
                if (script.IsDelayedDataBinding)
                {
                    this.periodLabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.
                                                                        GetString("ScriptEditor_DataTimeout");
                }
                else
                {
                    switch (m_CurrentTriggerType)
                    {
                        case aaScriptType.Clock:
                        case aaScriptType.Period:
                            this.periodLabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.
                                                                            GetString("ScriptEditor_After_Label");
                            break;
                        default:
                            this.periodLabel.Text = ElleLix.Visualization.GraphicEditor.aaGraphicEditorResource.
                                                                            GetString("ScriptEditor_Every_Label");
                            break;
                    }
                }

                if (!m_Initializing || m_CallingFromContainerScript)
                {
                    MoveCursorToErrorLocation(script.ScriptErrorInfo);
                }
            }
        }

        /// <summary>
        /// Copies the editor text into the list entry for m_CurrentTriggerType; nothing happens if
        /// the list has no entry for that type. m_scriptList must already be set.
        /// </summary>
        internal void SaveCurrentScript()
        {
            aaScript script = null;
            if (m_scriptList.ContainsKey(m_CurrentTriggerType))
            {
                script = m_scriptList[m_CurrentTriggerType] as aaScript;
            }

            if (script != null)
            {
                script.ScriptText = this.scriptsRichEditControl.Text;

                try
                {
                    // An empty or disabled box leaves the stored period and timeout unchanged.
                    if (triggerPeriodTextBox.Enabled && triggerPeriodTextBox.Text.Length > 0)
                    {
                        if (script.isFrequencyEnabled)
                        {
                            script.TriggerPeriod = int.Parse(triggerPeriodTextBox.Text);
                        }
                        else if (script.IsDelayedDataBinding)
                        {
                            script.DataTimeout = int.Parse(triggerPeriodTextBox.Text);
                        }
                    }
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Draws each trigger in the owner-drawn combo box. Scripts with text appear bold on a
        /// light yellow background, empty ones regular on white, and a selected item uses the
        /// system highlight colours. An index of -1, with nothing to draw, is skipped.
        /// </summary>
        protected void triggerTypeComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            Color color = new Color();
            SolidBrush forebrush = null;

            if (e.Index >= 0)
            {
                Font font;
                aaScript script = (aaScript)triggerTypeComboBox.Items[e.Index];


                if (script.ScriptText != "")
                {
                    color = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                                ? SystemColors.Highlight
                                : Color.LightGoldenrodYellow;
                    font = new Font(triggerTypeComboBox.Font, triggerTypeComboBox.Font.Style | FontStyle.Bold);
                }
                else
                {
                    color = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                                ? SystemColors.Highlight
                                : Color.White;

                    font = new Font(triggerTypeComboBox.Font, triggerTypeComboBox.Font.Style);
                }

                forebrush = (e.State & DrawItemState.Selected) == DrawItemState.Selected
                            ? new SolidBrush(SystemColors.HighlightText)
                            : new SolidBrush(Color.Black);

                e.DrawBackground();
                e.Graphics.FillRectangle(new SolidBrush(color), e.Bounds);
                e.Graphics.DrawString(script.ToString(), font, forebrush, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height));
                e.DrawFocusRectangle();

                // The font and text brush are made for each item, so they are disposed after
                // drawing.
                font.Dispose();
                font = null;

                forebrush.Dispose();
                forebrush = null;
            }
        }

        public void SetCurrentReferenceList(ArrayList attributelist)
        {
            // Without a selected trigger the list is not stored anywhere.
            if (this.triggerTypeComboBox.SelectedIndex != -1)
            {
                aaScript script = (aaScript)triggerTypeComboBox.Items[this.triggerTypeComboBox.SelectedIndex];
                if (script != null)
                {
                    script.SetReferenceList(attributelist);
                }
            }
        }

        /// <summary>
        /// Copies the editor text into the current script, compiles it, and shows the error and
        /// caret position. It returns false only when there is no animation editor or no script for
        /// the current type; a script that fails to compile still returns true. m_scriptList must
        /// already be set.
        /// </summary>
        public bool ValidateCurrentScript()
        {

            if (this.m_animationEditor == null)
                return false;

            aaScript script = null;
            if (m_scriptList.ContainsKey(m_CurrentTriggerType))
            {
                script = m_scriptList[m_CurrentTriggerType] as aaScript;
            }

            if (script == null)
                return false;

            script.ScriptText = this.scriptsRichEditControl.Text;
            string strErrorMsg = string.Empty;
            script.Compile(this.m_animationEditor.Compiler, m_animationEditor.GraphicElement, new aaCompiledData(false), null, out strErrorMsg);

            scriptsStatusLabel.Text = script.ScriptSyntaxError;
            MoveCursorToErrorLocation(script.ScriptErrorInfo);
            return true;
        }


        /// <summary>
        /// Clears the currently displayed script text and the syntax error message
        /// </summary>
        public void Clear()
        {
            this.scriptsRichEditControl.Text = String.Empty;
            if (triggerPeriodTextBox.Enabled)
            {
                // Only an enabled period box gets the default 1000, so a script without a period
                // keeps its empty, disabled box.
                triggerPeriodTextBox.Text = "1000";
            }
            m_shortcutControl.ShortcutKey = Keys.None;
            scriptsStatusLabel.Text = System.String.Empty;
            // Repaints the combo box so items are redrawn bold or regular.
            triggerTypeComboBox.Invalidate();
        }

        #region Overrides of aaAnimationControl
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // Base initialization runs first; the fields set there are used by the checks below
            // and by the Load handler.
            base.Initialize(animationEditor, animation);
            if (animation == null)
            {
                // A null animation means the control is hosted for a container script, and
                // compiling then also runs during initialization.
                m_CallingFromContainerScript = true;
            }
            m_scriptAnimation = animation as aaActionScript;

            // A read-only editor disables every input, so the browsers and period validation are
            // not reachable.
            if (animationEditor != null && animationEditor.IsReadOnly)
            {
                triggerPeriodTextBox.Enabled = false;
                scriptsFunctionBrowserButton.Enabled = false;
                attributeBrowserButton.Enabled = false;
                this.aaDisplayGraphicBrowserButton.Enabled = false;
                aaAutomationObjectBrowserButton.Enabled = false;
                m_shortcutControl.Enabled = false;
                scriptsRichEditControl.ReadOnly = true;
            }
            
        }

        public override void LoadData()
        {
            if (m_scriptAnimation == null)
                return;
            // Editor text and status are cleared first, so nothing stale stays shown when no
            // script in the list has text.
            scriptsRichEditControl.Text = System.String.Empty;
            scriptsStatusLabel.Text = System.String.Empty;
            this.InitializeTriggerType(m_scriptAnimation.Scripts);
            this.InitializeShortCut(m_scriptAnimation.ShortcutKey);
            triggerTypeComboBox.Invalidate();
        }

        /// <summary>
        /// Writes every trigger's script back to the animation. Only the selected item takes the
        /// editor text and period box, and only when their dirty flags are set; other items already
        /// hold their edits, because the items are the list objects that SaveCurrentScript updated
        /// when the user switched away. For example, with three triggers and index 1 edited, item 1
        /// gets the editor text and all three are written.
        /// </summary>
        public override void SaveData()
        {
            if (m_scriptAnimation == null)
                return;

            int iCount = triggerTypeComboBox.Items.Count;
            for (int i = 0; i < iCount; i++)
            {
                aaScript script = (aaScript)triggerTypeComboBox.Items[i];
                if (m_bScriptDirty && i == triggerTypeComboBox.SelectedIndex)
                {
                    script.ScriptText = this.scriptsRichEditControl.Text;
                    m_bScriptDirty = false;
                }
                if (m_bTriggerPeriodDirty && i == triggerTypeComboBox.SelectedIndex)
                {
                    // The box value goes to DataTimeout for delayed binding scripts without a
                    // frequency, otherwise to TriggerPeriod; an empty box saves 0.
                    int boxValue = triggerPeriodTextBox.Text.Length > 0 ? int.Parse(triggerPeriodTextBox.Text) : 0;
                    if (!script.isFrequencyEnabled && script.IsDelayedDataBinding)
                        script.DataTimeout = boxValue;
                    else
                        script.TriggerPeriod = boxValue;

                    m_bTriggerPeriodDirty = false;
                }

                // Scripts with a period or delayed binding are written with both trigger period
                // and data timeout, the others with text and references only.
                if (script.isFrequencyEnabled || script.IsDelayedDataBinding)//if period is enabled, data timeout has been synced to trigger period
                {
                    m_scriptAnimation.SetScriptText(script.ScriptType, script.ScriptText, script.TriggerPeriod, script.DataTimeout, script.ReferenceDataList);
                }
                else
                {
                    m_scriptAnimation.SetScriptText(script.ScriptType, script.ScriptText, script.ReferenceDataList);
                }
            }

            ((aaAnimation)m_scriptAnimation).ShortcutKey = m_shortcutControl.ShortcutKey;
        }

        /// <summary>
        /// Stores whether the details panel is visible into the shared preference, creating a
        /// default preference first when the Load handler found none. Without a graphic element or
        /// shared ambient data nothing is stored.
        /// </summary>
        public override void SaveVariables()
        {
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                    return;
                if (m_ActionScriptPagePreference == null)
                {
                    m_ActionScriptPagePreference = new aaActionScriptPagePreferences();
                }
                if (m_ActionScriptPagePreference != null)
                {
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.ActionScriptPref, m_ActionScriptPagePreference);
                    m_ActionScriptPagePreference.ShowConfiguration = detailsPanel.Visible;
                }
            }
        }

        public override void UpdateErrorStatus()
        {
            if (m_scriptAnimation == null)
                return;
            // Looks up the script through the animation's indexer for the current type rather than
            // through the combo box list.
            aaScript script = m_scriptAnimation[m_CurrentTriggerType];
            if (script == null)
                return;
            try
            {
                scriptsStatusLabel.Text = script.ScriptSyntaxError;
                MoveCursorToErrorLocation(script.ScriptErrorInfo);
            }
            catch
            {
            }
        }
        #endregion
        private void aaDisplayGraphicBrowserButton_Click(object sender, EventArgs e)
        {
            // Selected editor text seeds the browser, and the result is inserted at the caret even
            // when it is empty.
            string strdisplay = DisplayGraphicBrowser(m_animationEditor, scriptsRichEditControl.SelectedText,
                                                      this.IsActionScript ? aaCompileContext.ScriptAction : aaCompileContext.ClientScript);
            scriptsRichEditControl.Insert(strdisplay);
            scriptsRichEditControl.Focus();
        }

        /// <summary>
        /// Opens the galaxy browser for symbols only, starting at the template object, and returns
        /// the chosen path in double quotes, so a result of abc becomes "abc". A missing or
        /// read-only editor returns an empty string; an empty or null result is returned unchanged.
        /// Being static, it needs no control instance.
        /// </summary>
        internal static string DisplayGraphicBrowser(IAnimationEditor animationEditor, string selectedText, aaCompileContext compileContext)
        {
            if (animationEditor == null || animationEditor.IsReadOnly)
            {
                return String.Empty;
            }

            // ConnectionObject objects must be initialized before galaxy browser window is initialized.
            ElleLix.Visualization.GraphicEditor.aaGalaxyBrowserInitialization galaxyBrowserInit = animationEditor.GalaxyBrowserInit;

            galaxyBrowserInit.ExpressionEditType = aaExpressionEditType.SymbolsOnly;
            galaxyBrowserInit.InitialSelection = selectedText;
            galaxyBrowserInit.AttributeFilterType = aaAttributeFilterType.All;
            galaxyBrowserInit.GraphicElement = animationEditor.GraphicElement;
            galaxyBrowserInit.IsObjectSymbol = false;
            galaxyBrowserInit.CompileContext = compileContext;

            galaxyBrowserInit.LaunchPoint = ElleLix.Visualization.GraphicEditor.aaLaunchPoint.TemplateObject;

            string filePath = ElleLix.Visualization.GraphicEditor.aaGalaxyBrowser.ShowGalaxyBrowser(galaxyBrowserInit);

            if (filePath != null && filePath.Length > 0)
            {
                filePath = "\"" + filePath + "\"";
            }

            return filePath;
        }

        /// <summary>
        /// Displays the automation object browser.
        /// </summary>
        /// <param name="animationEditor">Animation editor.</param>
        /// <returns>Path to the attribute</returns>
        internal static string DisplayAutomationObjectBrowser(IAnimationEditor animationEditor)
        {
            // Launch the IDE galaxy automation object browser.
            ElleLix.IDE.GalaxyBrowser.Common.IaaReturnValues retObj = null;
            // The browser gets one Object tab, which is also the default tab, using the default
            // object browser control.
            ElleLix.IDE.GalaxyBrowser.Common.IBrowserExtensionInfo extension =
                new ElleLix.IDE.GalaxyBrowser.Public.BrowserExtensionInfo();

            // ConnectionObject objects must be initialized before galaxy browser window is initialized.
            ElleLix.Visualization.GraphicEditor.aaGalaxyBrowserInitialization galaxyBrowserInit =
                animationEditor.GalaxyBrowserInit;

            extension.ExtensionGuid = galaxyBrowserInit.GalaxyBrowser.DefaultGObjectBrowserControlGuid;

            ElleLix.IDE.GalaxyBrowser.Common.IGObjectCustomFilter objectCustomFilter =
                new ElleLix.IDE.GalaxyBrowser.Public.GObjectCustomFilter();

            ElleLix.IDE.GalaxyBrowser.Common.IObjectFilter objectFilter =
                new ElleLix.IDE.GalaxyBrowser.Public.ObjectFilter();
            // Browsing is limited to local objects with an empty name filter, and only one object
            // can be chosen.
            objectFilter.BrowseScope = ElleLix.IDE.GalaxyBrowser.Common.EBrowseScope.EBrowseScope_OnlyLocal;
            objectFilter.ObjectName = String.Empty;

            objectCustomFilter.ObjectFilter = objectFilter;
            extension.Filter = objectCustomFilter;

            ElleLix.IDE.GalaxyBrowser.Common.IGObjectInitializeParams CIPInitializeParam =
                new ElleLix.IDE.GalaxyBrowser.Public.GObjectInitializeParams();

            CIPInitializeParam.InitialSelection = String.Empty;
            CIPInitializeParam.WantMultiSelection = false;
            extension.InitializeParam = CIPInitializeParam;

            ElleLix.IDE.GalaxyBrowser.Public.BrowserInitialState browserInitState =
                new ElleLix.IDE.GalaxyBrowser.Public.BrowserInitialState(
                        ElleLix.IDE.GalaxyBrowser.Common.EBrowserExtensionMask.EBrowserExtensionMask_General,
                        new ElleLix.IDE.GalaxyBrowser.Common.IBrowserExtensionInfo[] { extension }, // Configure the Object tab.
                        null, // Do NOT configure the Favorites tab.
                        extension.ExtensionGuid); // Default tab is the Object tab.

            // Unlike DisplayGraphicBrowser, this method does not check for a read-only editor;
            // Initialize disables its button in that case.
            galaxyBrowserInit.GalaxyBrowser.BrowseGalaxy(browserInitState, out retObj);
            string returnString = string.Empty;

            // If there is valid attribute object, get the attribute reference string.
            if (retObj != null && retObj.ReturnValues != null && retObj.ReturnValues.Length > 0)
            {
                // Only the first return value is used, whether the browser returns object
                // references or plain strings; any other type leaves the result empty.
                Object oRetObj = retObj.ReturnValues;
                if (oRetObj is ElleLix.IDE.GalaxyBrowser.Common.IGObjectReference[])
                {
                    ElleLix.IDE.GalaxyBrowser.Common.IGObjectReference[] objRefs = (ElleLix.IDE.GalaxyBrowser.Common.IGObjectReference[])oRetObj;
                    returnString = objRefs[0].Reference;
                }
                else if (oRetObj is String[])
                {
                    returnString = ((String[])oRetObj)[0];
                }
            }

            if (returnString != null && returnString.Length > 0)
            {
                // A non-empty reference is quoted the same way as in DisplayGraphicBrowser.
                returnString = "\"" + returnString + "\"";
            }

            return returnString;

        }

        private void aaAutomationObjectBrowserButton_Click(object sender, EventArgs e)
        {
            // The quoted reference, or an empty string when nothing was chosen, is inserted at the
            // caret.
            string strdisplay = DisplayAutomationObjectBrowser(m_animationEditor);
            scriptsRichEditControl.Insert(strdisplay);
            scriptsRichEditControl.Focus();
        }

    }

    #endregion

}
