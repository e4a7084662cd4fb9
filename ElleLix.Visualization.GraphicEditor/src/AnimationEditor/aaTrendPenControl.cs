/*
 * Edits a trend pen animation in a WinForms user control. Five expression editors hold the
 * reference, time, server, minimum and maximum, and five radio-button pairs choose the data
 * source, server detection, Y-axis scaling, plot type and time mode. Initialize binds the editors
 * to the animation, the Load event finds or registers page preferences in the graphic element's
 * shared data, LoadData copies the animation into the controls and SaveData copies them back. Most
 * enabling, hiding and read-only switching is done by the CheckedChanged handlers that LoadData's
 * Checked assignments set off, not by LoadData itself. The handlers share m_IsAuto and the browse
 * subscription on the server editor, and the static text button and the source buttons must keep
 * both consistent. SaveVariables keeps the splitter position in the shared preferences, and
 * LoadData applies it.
 */
using System;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.CommonUI;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// aaTrendPenControl provides an editor for Trend Pen animation.
    /// </summary>
    public class aaTrendPenControl : aaAnimationControl
    {
        #region Declaration

        /// <summary>
        /// Used by the handlers to set browse tooltips and to run ValidateCurrentAnimation. It
        /// stays null until Initialize gets a non-null editor, and every use in this class checks
        /// for null first.
        /// </summary>
        protected IAnimationEditor m_AnimationEditor;
        /// <summary>
        /// LoadData reads from this animation and SaveData writes to it. m_staticTextButton_Click
        /// also sets ServerExpression.ExpectedExpressionOrReference on it directly, so that flag
        /// changes as soon as the button is clicked, not only on save.
        /// </summary>
        protected aaTrendPenAnimation m_sTrendAnimation;
        /// <summary>
        /// Taken from the animation in Load. SaveVariables tests it first, so the splitter is never
        /// stored when Load found no animation.
        /// </summary>
        private aaGraphicElement m_GraphicElement;
        /// <summary>
        /// Found or created in Load and registered again on each SaveVariables call. LoadData reads
        /// SplitDistance from it.
        /// </summary>
        private aaTrendPenPagePreferences m_TrendPagePreference;
        protected bool m_disposed;
        /// <summary>
        /// Inclusive bounds for a numeric time value, checked after rounding in
        /// m_TimeExpressionEdit_ExpressionChanged.
        /// </summary>
        internal const int DEFAULT_TIME_MIN = 1;
        internal const int DEFAULT_TIME_MAX = 10080;
        /// <summary>
        /// The last auto/expression choice made while the historian was the source, restored when
        /// the historian is selected again.
        /// </summary>
        internal bool m_IsAuto;

        
        #endregion

        #region Private/Protected variables

        protected string m_expressionMesg;

        #endregion

        /// <summary>
        /// Returns the default editing control.
        /// </summary>
        public override Control DefaultControl
        {
            // The reference editor is the control offered as the default for editing.
            get { return m_ReferenceExpressionEdit; }
        }

        /// <summary>
        /// Builds the designer layout, pins the lower panel's minimum height, styles the two
        /// divider panels and hooks the Load event.
        /// </summary>
        public aaTrendPenControl()
        {
            // InitializeComponent must run first, because the next statement reads the Height,
            // Panel1MinSize and SplitterWidth it sets. At the design size this gives 360 - 55 - 3
            // = 302.
            InitializeComponent();
            
            // set the min height for Panel2 based on animation control height
            this.m_splitContainer.Panel2MinSize = this.m_splitContainer.Height - this.m_splitContainer.Panel1MinSize - this.m_splitContainer.SplitterWidth;

            // m_borderLinePanel1 is docked to the bottom of the top pane and m_borderLinePanel2 to
            // the top of the lower pane. Both are drawn as horizontal lines in the theme border
            // color, one on each side of the splitter.
            m_borderLinePanel1.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            m_borderLinePanel1.BorderColor = ThemeColor.BorderColor;
            m_borderLinePanel2.PanelBorderStyle = aaBorderStyle.HorizontalLine;
            m_borderLinePanel2.BorderColor = ThemeColor.BorderColor;

            // Load is raised before the control is first shown. The preferences lookup therefore
            // depends on Initialize having been called before the control is displayed.
            this.Load += new EventHandler(aaTrendPenControl_Load);
        }

        /// <summary>
        /// Fetches the page preferences from the graphic element's shared data, creating and
        /// registering them under the TrendPenPagePreference key on first use. This does anything
        /// only if Initialize already supplied a trend pen animation. LoadData restores the
        /// splitter only after this has found the preferences.
        /// </summary>
        void aaTrendPenControl_Load(object sender, EventArgs e)
        {
            if (m_sTrendAnimation != null)
            {
                m_GraphicElement = m_sTrendAnimation.GraphicElement;
                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    // The as cast yields null both when the key holds nothing and when it holds
                    // another type. In either case a fresh preferences object is created and
                    // registered under the key.
                    m_TrendPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.TrendPenPagePreference) as aaTrendPenPagePreferences;
                    if (m_TrendPagePreference == null)
                    {
                        m_TrendPagePreference = new aaTrendPenPagePreferences();
                        if (m_TrendPagePreference != null)
                        {
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.TrendPenPagePreference, m_TrendPagePreference);
                        }
                    }
                }

                // The static text button is repainted whenever an animation is present, whether or
                // not a graphic element or shared data was found.
                m_staticTextButton.Refresh();
            }
        }

        protected bool ShouldProcessGridKeyboardShortcuts()
        {
            return true;
        }

        /// <summary>
        /// Nothing is set up when animationEditor is null. m_sTrendAnimation stays null if the
        /// animation is not a trend pen, and then LoadData and SaveData return early.
        /// </summary>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            if (animationEditor != null)
            {
                base.Initialize(animationEditor, animation);
                m_AnimationEditor = animationEditor;
                m_sTrendAnimation = (animation as aaTrendPenAnimation);

                // initialize the reference expression.
                m_ReferenceExpressionEdit.Initialize(animationEditor, animation);

                // initialize the time expression.
                m_TimeExpressionEdit.Initialize(animationEditor, animation);

                // initialize the server name expression.
                m_ExpressionServer.Initialize(animationEditor, animation);

                // initialize the min and max values
                m_ExpressionMin.Initialize(animationEditor, animation);
                // Min and max get the same editor and animation as the other three editors. Only
                // their enabled state differs, set later by the Y-axis radio handlers.
                m_ExpressionMax.Initialize(animationEditor, animation);

                // initialize the static text button.
                m_staticTextButton.Initialize(animationEditor);

                // by default static text button is pressed.
                m_staticTextButton.IsStaticText = true;

                // This check reads the inherited m_animationEditor, not the m_AnimationEditor
                // field assigned above. Only the server-detection and Y-axis pairs are disabled;
                // the source, plot type and time mode buttons and the expression editors are left
                // as they are.
                if (m_animationEditor.IsReadOnly == true)
                {
                    m_rbAuto.Enabled = false;
                    m_rbAutoY.Enabled = false;
                    m_rbClip.Enabled = false;
                    m_rbExpression.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Load animation data. It is called when animation creation begins
        /// or an animation object is attached to a control.
        /// </summary>
        public override void LoadData()
        {
            if (m_sTrendAnimation == null)
                return;

            // Each editor is filled from the same expression object that SaveData writes it back
            // to, so the five pairs must stay matched in both methods.
            m_ReferenceExpressionEdit.LoadData(m_sTrendAnimation.Expression);
            m_TimeExpressionEdit.LoadData(m_sTrendAnimation.TimeExpression);
            m_ExpressionServer.LoadData(m_sTrendAnimation.ServerExpression);
            m_ExpressionMin.LoadData(m_sTrendAnimation.MinExpression);
            m_ExpressionMax.LoadData(m_sTrendAnimation.MaxExpression);
            // A string-literal server expression means the static text button starts pressed.
            m_staticTextButton.IsStaticText = 
                m_sTrendAnimation.ServerExpression.ExpectedExpressionType == aaExpressionType.StringLiteral;

            // Setting Checked raises CheckedChanged only when the value changes, and checking one
            // radio button clears its sibling in the same panel. So these assignments run the
            // handlers below that enable, disable and hide the source, server and Y-axis fields.
            // The source pair is set before the auto/expression pair because the Intouch handler
            // forces m_rbExpression on; the later AutoDetectHistorian assignment decides the final
            // state.
            if (m_sTrendAnimation.EnableHistFileRead)
            {
                m_rbIntouch.Checked = true;
                m_rbHistorian.Checked = false;
            }
            else
            {
                m_rbIntouch.Checked = false;
                m_rbHistorian.Checked = true;
            }

            if (m_sTrendAnimation.AutoDetectHistorian)
            {
                m_rbAuto.Checked = true;
            }
            else
            {
                m_rbExpression.Checked = true;
            }

            if (m_sTrendAnimation.AutoYAxis)
            {
                m_rbAutoY.Checked = true;
            }
            else
            {
                m_rbClip.Checked = true;
            }

            if (m_sTrendAnimation.PlotType == TrendPenPlotType.StepLine)
            {
                m_rbStepLine.Checked = true;
            }
            else
            {
                m_rbLine.Checked = true;
            }

            if (m_sTrendAnimation.TimeMode == TrendPenTimeMode.Moving)
            {
                this.radioButtonMoving.Checked = true;
            }
            else
            {
                this.radioButtonFixed.Checked = true;
            }
            
            if (m_TrendPagePreference != null)
            {
                //restore the stored split distance.
                int splitDistance = m_TrendPagePreference.SplitDistance;
                // A stored value of 0 means nothing was saved yet, so the designer position stays.
                // Setting SplitterDistance throws when the value conflicts with the panel minimum
                // sizes or the current height. In that case the error is logged and the splitter
                // keeps its position.
                if (splitDistance > 0)
                {
                    try
                    {
                        // With the constructor's design-size minimums, 55 for the top pane and 302
                        // for the lower pane, and a 3-pixel splitter, a stored value of 120 fits
                        // only when the container is at least 120 + 3 + 302 = 425 pixels high.
                        m_splitContainer.SplitterDistance = splitDistance;
                    }
                    catch (System.Exception ex)
                    {
                        // ex.ToString() puts the exception type, message and stack trace into the
                        // log entry.
                        string errMsg = string.Format(
                            "Error: Trend Pen animation session variable settings failed for the following reason: '{0}'",
                            ex.ToString() );
                        ElleLix.Diagnostics.Logger.LogError(errMsg);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the current splitter position in the shared page preferences so LoadData can
        /// restore it. Does nothing when Load found no graphic element or the element has no shared
        /// data.
        /// </summary>
        public override void SaveVariables()
        {
            if (m_GraphicElement != null)
            {
                if (m_GraphicElement.SharedAmbientData == null)
                {
                    return;
                }
                if (m_TrendPagePreference == null)
                {
                    // This runs when Load never ran with an animation or did not register
                    // preferences, so a first save still has an object to hold the distance.
                    m_TrendPagePreference = new aaTrendPenPagePreferences();
                }
                if (m_TrendPagePreference != null)
                {
                    // SetData runs on every save, so the key holds this object even when it was
                    // created just above rather than in Load.
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.TrendPenPagePreference, m_TrendPagePreference);
                    m_TrendPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        /// <summary>
        /// Save animation data. It is called when animation data needs to be applied
        /// to the animation object.
        /// </summary>
        public override void SaveData()
        {
            if (m_sTrendAnimation == null)
                return;

            m_ReferenceExpressionEdit.SaveData(m_sTrendAnimation.Expression);
            m_TimeExpressionEdit.SaveData(m_sTrendAnimation.TimeExpression);
            m_ExpressionServer.SaveData(m_sTrendAnimation.ServerExpression);
            m_ExpressionMin.SaveData(m_sTrendAnimation.MinExpression);
            m_ExpressionMax.SaveData(m_sTrendAnimation.MaxExpression);

            // Each pair is saved from one button only. If neither button of a pair is checked, the
            // second value is stored: expression mode, clipping, line, fixed time and the
            // historian source.
            if (m_rbAuto.Checked)
            {
                m_sTrendAnimation.AutoDetectHistorian = true;
            }
            else
            {
                m_sTrendAnimation.AutoDetectHistorian = false;
            }

            if (m_rbAutoY.Checked)
            {
                m_sTrendAnimation.AutoYAxis = true;
            }
            else
            {
                m_sTrendAnimation.AutoYAxis = false;
            }
            
            if (m_rbStepLine.Checked)
            {
                m_sTrendAnimation.PlotType = TrendPenPlotType.StepLine;
            }
            else
            {
                m_sTrendAnimation.PlotType = TrendPenPlotType.Line;
            }

            if (radioButtonMoving.Checked)
            {
                m_sTrendAnimation.TimeMode = TrendPenTimeMode.Moving;
            }
            else
            {
                m_sTrendAnimation.TimeMode = TrendPenTimeMode.Fixed;
            }

            // Intouch checked maps to true. Historian checked, or neither checked, maps to false.
            m_sTrendAnimation.EnableHistFileRead = m_rbIntouch.Checked;
        }

        /// <summary>
        /// The server name is checked only in expression mode, and min/max only when clipping. This
        /// keeps disabled fields from raising errors.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            m_ReferenceExpressionEdit.UpdateErrorStatus();
            m_TimeExpressionEdit.UpdateErrorStatus();

            // only check the server name when the user wish to 
            // override with it's own server name.
            if (!m_rbAuto.Checked)
            {
                m_ExpressionServer.UpdateErrorStatus();
            }
            
            // only check the min and max when the user wish to be 
            // clip the Y-axes.
            if (!m_rbAutoY.Checked)
            {
                m_ExpressionMin.UpdateErrorStatus();
                m_ExpressionMax.UpdateErrorStatus();
            }
        }

        #region Eventhandlers

        /// <summary>
        /// This handler and m_rbExpression_CheckedChanged ignore the sender's Checked value. Both
        /// run when their button is set and when it is cleared, so the handler that runs last
        /// decides the server field's state.
        /// </summary>
        private void m_rbAuto_CheckedChanged(object sender, EventArgs e)
        {
            m_ExpressionServer.Enabled = false;
            m_ExpressionServer.InlineTextBox.ReadOnly = true;
            // The static text toggle is disabled with the field, so the server name's edit type
            // cannot change while auto is chosen.
            m_staticTextButton.Enabled = false;

            labelServerName.Enabled = false;

            // m_IsAuto is updated only while the historian is the source. Switching to Intouch
            // forces m_rbExpression on, which clears m_rbAuto and runs this handler. Skipping the
            // update in that case keeps the historian choice for m_rbHistorian_CheckedChanged to
            // restore.
            if (m_rbHistorian.Checked == true)
            {
                m_IsAuto = m_rbAuto.Checked;
            }
        }

        /// <summary>
        /// The browse button is not touched here. It keeps whatever the source handlers or
        /// m_staticTextButton_Click last gave it.
        /// </summary>
        private void m_rbExpression_CheckedChanged(object sender, EventArgs e)
        {
            m_ExpressionServer.Enabled = true;
            m_staticTextButton.Enabled = true;
            m_ExpressionServer.InlineTextBox.ReadOnly = false;

            labelServerName.Enabled = true;
        }

        /// <summary>
        /// Like the other handlers, this one does not test Checked. It also runs when the historian
        /// button is cleared, and the Intouch handler likewise runs when Intouch is cleared.
        /// </summary>
        private void m_rbHistorian_CheckedChanged(object sender, EventArgs e)
        {
            label4.Visible = true;
            labelServerName.Visible = true;
            lblUNCPath.Visible = false;
            
            // panel2 holds the auto/expression pair and was disabled by the Intouch handler;
            // enabling it makes both buttons usable again.
            panel2.Enabled = true;
            // Assigning null drops every browse handler, including the folder picker added for the
            // Intouch source.
            m_ExpressionServer.OnBrowseButtonPressed = null;
            
            if (m_AnimationEditor != null)
            {
                m_AnimationEditor.ToolTip.SetToolTip(m_ExpressionServer.BrowserButton, 
                    aaGraphicEditorResource.GetString("ToolTip.BrowseGalaxy"));
            }

            // Restores the auto/expression choice remembered in m_IsAuto. While m_IsAuto is still
            // false, this only clears m_rbAuto.
            m_rbAuto.Checked = this.m_IsAuto;
            // Setting m_rbAuto.Checked raises CheckedChanged only when the value changes. When
            // m_IsAuto already matches, no handler runs, so the field state is set explicitly
            // here.
            if (m_rbAuto.Checked)
            {
                m_staticTextButton.Enabled = false;
                m_ExpressionServer.Enabled = false;
                m_ExpressionServer.InlineTextBox.ReadOnly = true;
            }
            else
            {
                m_staticTextButton.Enabled = true;
                m_ExpressionServer.Enabled = true;
                m_ExpressionServer.InlineTextBox.ReadOnly = false;
            }

            if (m_staticTextButton.IsStaticText)
            {
                // This matches the historian branch of m_staticTextButton_Click: a static-text
                // server name under the historian has no browse action.
                m_ExpressionServer.BrowserButton.Enabled = false;
            }
            else
            {
                m_ExpressionServer.BrowserButton.Enabled = true;
            }
        }

        private void m_rbIntouch_CheckedChanged(object sender, EventArgs e)
        {
            label4.Visible = false;
            lblUNCPath.Visible = true;
            labelServerName.Visible = false;

            // With Intouch as the source, the auto/expression choice is locked to expression. The
            // server field then takes the folder path, so it is always editable.
            panel2.Enabled = false;
            m_rbExpression.Checked = true;
            m_staticTextButton.Enabled = true;
            m_ExpressionServer.Enabled = true;
            m_ExpressionServer.InlineTextBox.ReadOnly = false;
            // Under Intouch the browse button is enabled for both edit types. Which action it has
            // depends on the static text check below.
            m_ExpressionServer.BrowserButton.Enabled = true;

            // In expression mode there is no folder picker: all browse handlers are cleared and
            // the tooltip is left as it was.
            if (!m_staticTextButton.IsStaticText)
            {
                m_ExpressionServer.OnBrowseButtonPressed = null;
                return;
            }

            if (m_AnimationEditor != null)
            {
                m_AnimationEditor.ToolTip.SetToolTip(m_ExpressionServer.BrowserButton, 
                    aaGraphicEditorResource.GetString("ToolTip.UNCPath"));
            }

            // show the local folder.
            m_ExpressionServer.OnBrowseButtonPressed -= new OnBrowseButtonPressedDelegate(IntouchLGHFolder);
            // Together with the removal just above, this keeps IntouchLGHFolder subscribed at most
            // once however often the source is toggled. Removing a handler that is not subscribed
            // does nothing.
            m_ExpressionServer.OnBrowseButtonPressed += new OnBrowseButtonPressedDelegate(IntouchLGHFolder);

        }

        /// <summary>
        /// Writes the chosen folder path into the server field; Cancel leaves the text as it was.
        /// The dialog is disposed on return.
        /// </summary>
        private bool IntouchLGHFolder(object sender)
        {
            using (FolderBrowserDialogEx folderBrowserDialog = new FolderBrowserDialogEx())
            {
                // Only existing folders can be picked, because the dialog offers no button to
                // create one.
                folderBrowserDialog.ShowNewFolderButton = false;
                folderBrowserDialog.Description = aaGraphicEditorResource.GetString("UNCFolderDescription");

                if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    m_ExpressionServer.InlineTextBox.Text = folderBrowserDialog.SelectedPath;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Like the Clip handler, this ignores Checked and always applies its own state, so the
        /// handler that runs last decides whether min and max are editable.
        /// </summary>
        private void m_rbAutoY_CheckedChanged(object sender, EventArgs e)
        {
            m_ExpressionMin.Enabled = false;
            m_ExpressionMax.Enabled = false;
            m_ExpressionMin.InlineTextBox.ReadOnly = true;
            m_ExpressionMax.InlineTextBox.ReadOnly = true;

            // label2 and label3 sit in rows 11 and 13 of the bottom table, beside the min and max
            // editors, so they are dimmed together with them.
            label2.Enabled = false;
            label3.Enabled = false;
        }

        private void m_rbClip_CheckedChanged(object sender, EventArgs e)
        {
            m_ExpressionMin.Enabled = true;
            m_ExpressionMax.Enabled = true;
            m_ExpressionMin.InlineTextBox.ReadOnly = false;
            m_ExpressionMax.InlineTextBox.ReadOnly = false;

            label2.Enabled = true;
            label3.Enabled = true;
        }

        /// <summary>
        /// Validates the whole current animation through the editor, not just the field that
        /// changed. It does nothing before Initialize has supplied an editor.
        /// </summary>
        private void ValidateExpression()
        {
            if (m_AnimationEditor != null)
            {
                m_AnimationEditor.ValidateCurrentAnimation();
            }
        }

        /// <summary>
        /// Numeric text is rounded to a whole number, e.g. "2.6" becomes "3". Math.Round rounds
        /// halves to even, so "2.5" becomes "2" and "3.5" becomes "4". Text that does not parse as
        /// a number, such as a reference, is left unchanged.
        /// </summary>
        private void m_TimeExpressionEdit_ExpressionValidate(object sender, EventArgs e)
        {
            // round a numeric time value to the nearest integer.
            string str = m_TimeExpressionEdit.Expression;
            float timeValue = 0;
            if( float.TryParse(str,out timeValue) )
            {
                int timeValueInt = (int)Math.Round(timeValue,0);
                // The stored expression and the visible text both get the rounded string, so what
                // is shown matches what SaveData will write.
                m_TimeExpressionEdit.Expression = timeValueInt.ToString();
 
                // set the expression text to be the time value.
                m_TimeExpressionEdit.InlineTextBox.Text = timeValueInt.ToString();
            }
        }

        /// <summary>
        /// Sets an error when a numeric time lies outside DEFAULT_TIME_MIN..DEFAULT_TIME_MAX
        /// (1..10080). Non-numeric text is left to the expression's own checks.
        /// </summary>
        private void m_TimeExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            // Check if the expression string is numeric
            string str = m_TimeExpressionEdit.Expression;
            float timeValue = 0;

            if (float.TryParse(str, out timeValue))
            {
                // If it is an integer, check the conditions
                int timeValueInt = 0;
                // Text such as "1e3" or "7.4" fails int parsing but parses as float. It is then
                // checked at its rounded value, 1000 or 7, and "0.4" rounds to 0 and is flagged.
                if (int.TryParse(str, out timeValueInt))
                {
                    // For example "0" and "10081" set the range error, while "1" and "10080" clear
                    // it.
                    if (timeValueInt < DEFAULT_TIME_MIN || timeValueInt > DEFAULT_TIME_MAX)
                    {
                        string errror = aaGraphicLibraryResource.GetString("TrendPen.TimeRange");
                        m_TimeExpressionEdit.m_expression.ErrorString = errror;
                    }
                    else
                    {
                        m_TimeExpressionEdit.m_expression.ErrorString = string.Empty;
                    }
                }
                else
                {
                    // If it is a float, used the nearest rounded integer to check
                    // the range.
                    int timeValuefloat = (int)Math.Round(timeValue, 0);
                    if (timeValuefloat < DEFAULT_TIME_MIN || timeValuefloat > DEFAULT_TIME_MAX)
                    {
                        string errror = aaGraphicLibraryResource.GetString("TrendPen.TimeRange");
                        m_TimeExpressionEdit.m_expression.ErrorString = errror;
                    }
                    else  // Mark no error for non integer values.
                    {
                        m_TimeExpressionEdit.m_expression.ErrorString = string.Empty;
                    }
                }
            }

            // The error status is refreshed after every change, including text that did not parse
            // as a number.
            m_TimeExpressionEdit.UpdateErrorStatus();
        }

        /// <summary>
        /// Of the five editors, only min, max and time have ExpressionChanged handlers wired in
        /// InitializeComponent.
        /// </summary>
        private void m_ExpressionMin_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
        }

        private void m_ExpressionMax_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
        }

        #endregion

        private void m_staticTextButton_Click(object sender, EventArgs e)
        {
            // The folder handler is dropped first and re-added below only for static text with
            // Intouch as the source, so repeated clicks never stack subscriptions.
            if (m_ExpressionServer.OnBrowseButtonPressed != null)
            {
                m_ExpressionServer.OnBrowseButtonPressed -= new OnBrowseButtonPressedDelegate(IntouchLGHFolder);
            }
            
            // A pressed button makes the server field a string literal; otherwise it is an
            // expression.
            m_ExpressionServer.ExpressionEditType =
                m_staticTextButton.IsStaticText ?
                aaExpressionEditType.StringLiteral : aaExpressionEditType.Expression;

            // Intellisense is suppressed while the field holds literal text and comes back in
            // expression mode.
            m_ExpressionServer.InlineTextBox.SuppressIntellisense = m_staticTextButton.IsStaticText;

            if (!m_staticTextButton.IsStaticText)
            {
                // server name is a expression. disable showing the folder browser.
                m_ExpressionServer.OnBrowseButtonPressed = null;
                m_ExpressionServer.BrowserButton.Enabled = true;
                // ExpectedExpressionOrReference is false only for a static-text server name with
                // the historian as the source.
                m_sTrendAnimation.ServerExpression.ExpectedExpressionOrReference = true;
            }
            else
            {
                // Under Intouch a static-text server name is treated as a folder path, so the
                // folder picker is attached again below.
                if (m_rbIntouch.Checked)
                {
                    // allow browse to select folder when Intouch as source.
                    m_ExpressionServer.BrowserButton.Enabled = true;
                    m_sTrendAnimation.ServerExpression.ExpectedExpressionOrReference = true;

                    if (m_AnimationEditor != null)
                    {
                        m_AnimationEditor.ToolTip.SetToolTip(m_ExpressionServer.BrowserButton,
                            aaGraphicEditorResource.GetString("ToolTip.UNCPath"));
                    }

                    m_ExpressionServer.OnBrowseButtonPressed += new OnBrowseButtonPressedDelegate(IntouchLGHFolder);
                }
                else
                {
                    m_sTrendAnimation.ServerExpression.ExpectedExpressionOrReference = false;

                    // disable folder browse when historian as source.
                    m_ExpressionServer.BrowserButton.Enabled = false;
                }
            }

            // Re-validate because the edit type and the expected expression kind have just
            // changed.
            ValidateExpression();
        }

        /// <summary>
        /// components is disposed only on an explicit dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // Pairs with the Load subscription made in the constructor.
            this.Load -= new EventHandler(aaTrendPenControl_Load);
            // base.Dispose runs last, after the designer components and the Load handler are
            // released.
            base.Dispose(disposing);
        }

        #region Designer Generated Code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private aaExpressionEdit m_ReferenceExpressionEdit;
        private Label m_labelHistorian;
        private Label m_labelHeader1;
        /// <summary>
        /// Each radio pair has its own panel because WinForms groups radio buttons by container.
        /// The pairs in panel1, panel2, panel7, panel8 and panel9 therefore clear only their own
        /// sibling.
        /// </summary>
        private Panel panel1;
        private RadioButton m_rbClip;
        private RadioButton m_rbAutoY;
        private Label label1;
        /// <summary>
        /// labelServerName and lblUNCPath share cell (0, 5) of the bottom table. The source
        /// handlers show exactly one of them.
        /// </summary>
        private Label labelServerName;
        private Label lblUNCPath;
        private aaExpressionEdit m_TimeExpressionEdit;
        /// <summary>
        /// label4 heads row 4 beside panel2. It is hidden under Intouch, when panel2 is disabled
        /// and expression mode is forced.
        /// </summary>
        private Label label4;
        private Label lblHistorianSource;
        private Panel panel2;
        private Panel panel7;
        private RadioButton m_rbExpression;
        private RadioButton m_rbAuto;
        private RadioButton m_rbHistorian;
        private RadioButton m_rbIntouch;
        private aaExpressionEdit m_ExpressionServer;
        private TableLayoutPanel tableLayoutPanelBottom;
        private Panel panelTop;
        /// <summary>
        /// Public, unlike the other designer fields, so code outside this class can reach the
        /// splitter.
        /// </summary>
        public SplitContainer m_splitContainer;
        private Panel m_bottomHostPanel;
        private Label label3;
        private Label label2;
        private aaExpressionEdit m_ExpressionMax;
        private Label label5;
        private aaExpressionEdit m_ExpressionMin;
        /// <summary>
        /// Placed in column 1 of row 5, between the server label and the server editor, whose edit
        /// type it switches.
        /// </summary>
        private aaStaticTextButton m_staticTextButton;
        private Panel panel5;
        private Panel panel4;
        private Panel panel6;
        private aaCustomBorderPanel m_borderLinePanel1;
        private aaCustomBorderPanel m_borderLinePanel2;
        private Panel panel8;
        private RadioButton m_rbLine;
        private RadioButton m_rbStepLine;
        private Label label6;
        private Label label7;
        private Panel panel9;
        private RadioButton radioButtonFixed;
        private RadioButton radioButtonMoving;
        private Panel panel10;
        private Label lblNote;

        /// <summary>
        /// Required method for Designer support -
        /// do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaTrendPenControl));
            this.m_splitContainer = new System.Windows.Forms.SplitContainer();
            this.panelTop = new System.Windows.Forms.Panel();
            this.m_borderLinePanel1 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.label5 = new System.Windows.Forms.Label();
            this.m_labelHistorian = new System.Windows.Forms.Label();
            this.m_ReferenceExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_borderLinePanel2 = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaCustomBorderPanel();
            this.m_bottomHostPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanelBottom = new System.Windows.Forms.TableLayoutPanel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.m_rbLine = new System.Windows.Forms.RadioButton();
            this.m_rbStepLine = new System.Windows.Forms.RadioButton();
            this.labelServerName = new System.Windows.Forms.Label();
            this.lblUNCPath = new System.Windows.Forms.Label();
            this.m_staticTextButton = new ElleLix.Visualization.AnimationEditor.aaStaticTextButton();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.m_ExpressionMin = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_ExpressionServer = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_rbClip = new System.Windows.Forms.RadioButton();
            this.m_rbAutoY = new System.Windows.Forms.RadioButton();
            this.m_labelHeader1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lblHistorianSource = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.m_rbExpression = new System.Windows.Forms.RadioButton();
            this.m_rbAuto = new System.Windows.Forms.RadioButton();
            this.m_rbHistorian = new System.Windows.Forms.RadioButton();
            this.m_rbIntouch = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_TimeExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.panel6 = new System.Windows.Forms.Panel();
            this.m_ExpressionMax = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.lblNote = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel9 = new System.Windows.Forms.Panel();
            this.radioButtonFixed = new System.Windows.Forms.RadioButton();
            this.radioButtonMoving = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.tableLayoutPanelBottom.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel9.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            this.m_splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_splitContainer.Location = new System.Drawing.Point(0, 0);
            this.m_splitContainer.Margin = new System.Windows.Forms.Padding(0);
            this.m_splitContainer.Name = "m_splitContainer";
            this.m_splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.panelTop);
            this.m_splitContainer.Panel1MinSize = 55;
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_borderLinePanel2);
            this.m_splitContainer.Panel2.Controls.Add(this.m_bottomHostPanel);
            this.m_splitContainer.Size = new System.Drawing.Size(600, 360);
            this.m_splitContainer.SplitterDistance = 60;
            this.m_splitContainer.SplitterWidth = 3;
            this.m_splitContainer.TabIndex = 3;
            this.m_splitContainer.TabStop = false;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.m_borderLinePanel1);
            this.panelTop.Controls.Add(this.label5);
            this.panelTop.Controls.Add(this.m_labelHistorian);
            this.panelTop.Controls.Add(this.m_ReferenceExpressionEdit);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(600, 60);
            // 
            // m_borderLinePanel1
            // 
            this.m_borderLinePanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_borderLinePanel1.GradientStopPosition = 0;
            this.m_borderLinePanel1.Location = new System.Drawing.Point(0, 59);
            this.m_borderLinePanel1.Name = "m_borderLinePanel1";
            this.m_borderLinePanel1.Size = new System.Drawing.Size(600, 1);
            this.m_borderLinePanel1.TabIndex = 3;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.AutoSize = true;
            this.label5.Margin = new System.Windows.Forms.Padding(0);
            this.label5.Name = "label5";
            this.label5.TabIndex = 1;
            // 
            // m_labelHistorian
            // 
            resources.ApplyResources(this.m_labelHistorian, "m_labelHistorian");
            this.m_labelHistorian.AutoSize = true;
            this.m_labelHistorian.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.m_labelHistorian.Name = "m_labelHistorian";
            this.m_labelHistorian.TabIndex = 0;
            // 
            // m_ReferenceExpressionEdit
            // 
            this.m_ReferenceExpressionEdit.AccessibleDescription = "aaExpressionEdit";
            this.m_ReferenceExpressionEdit.AccessibleName = "aaExpressionEdit";
            this.m_ReferenceExpressionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ReferenceExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_ReferenceExpressionEdit.Expression = "";
            this.m_ReferenceExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_ReferenceExpressionEdit.IsStaticText = true;
            this.m_ReferenceExpressionEdit.Location = new System.Drawing.Point(122, 24);
            this.m_ReferenceExpressionEdit.Margin = new System.Windows.Forms.Padding(0);
            this.m_ReferenceExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_ReferenceExpressionEdit.Name = "m_ReferenceExpressionEdit";
            this.m_ReferenceExpressionEdit.Padding = new System.Windows.Forms.Padding(0, 0, 0, 5);
            this.m_ReferenceExpressionEdit.Size = new System.Drawing.Size(475, 32);
            this.m_ReferenceExpressionEdit.TabIndex = 2;
            // 
            // m_borderLinePanel2
            // 
            this.m_borderLinePanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_borderLinePanel2.GradientStopPosition = 0;
            this.m_borderLinePanel2.Location = new System.Drawing.Point(0, 0);
            this.m_borderLinePanel2.Name = "m_borderLinePanel2";
            this.m_borderLinePanel2.Size = new System.Drawing.Size(600, 1);
            this.m_borderLinePanel2.TabIndex = 5;
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanelBottom);
            this.m_bottomHostPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_bottomHostPanel.Location = new System.Drawing.Point(0, 0);
            this.m_bottomHostPanel.Name = "m_bottomHostPanel";
            this.m_bottomHostPanel.Size = new System.Drawing.Size(600, 297);
            this.m_bottomHostPanel.TabIndex = 4;
            // 
            // tableLayoutPanelBottom
            // 
            this.tableLayoutPanelBottom.ColumnCount = 3;
            this.tableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanelBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelBottom.Controls.Add(this.panel8, 2, 15);
            this.tableLayoutPanelBottom.Controls.Add(this.labelServerName, 0, 5);
            this.tableLayoutPanelBottom.Controls.Add(this.lblUNCPath, 0, 5);
            this.tableLayoutPanelBottom.Controls.Add(this.m_staticTextButton, 1, 5);
            this.tableLayoutPanelBottom.Controls.Add(this.panel5, 2, 11);
            this.tableLayoutPanelBottom.Controls.Add(this.label3, 0, 13);
            this.tableLayoutPanelBottom.Controls.Add(this.label2, 0, 11);
            this.tableLayoutPanelBottom.Controls.Add(this.panel10, 2, 5);
            this.tableLayoutPanelBottom.Controls.Add(this.lblNote, 2, 6);
            this.tableLayoutPanelBottom.Controls.Add(this.label1, 0, 8);
            this.tableLayoutPanelBottom.Controls.Add(this.panel1, 2, 10);
            this.tableLayoutPanelBottom.Controls.Add(this.m_labelHeader1, 0, 10);
            this.tableLayoutPanelBottom.Controls.Add(this.lblHistorianSource, 0, 1);
            this.tableLayoutPanelBottom.Controls.Add(this.panel7, 2, 1);
            this.tableLayoutPanelBottom.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanelBottom.Controls.Add(this.panel2, 2, 4);
            this.tableLayoutPanelBottom.Controls.Add(this.panel4, 2, 8);
            this.tableLayoutPanelBottom.Controls.Add(this.panel6, 2, 13);
            this.tableLayoutPanelBottom.Controls.Add(this.label6, 0, 15);
            this.tableLayoutPanelBottom.Controls.Add(this.label7, 0, 7);
            this.tableLayoutPanelBottom.Controls.Add(this.panel9, 2, 7);
            this.tableLayoutPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelBottom.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelBottom.Name = "tableLayoutPanelBottom";
            this.tableLayoutPanelBottom.RowCount = 17;
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 1F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 1F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 2F));
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tableLayoutPanelBottom.Size = new System.Drawing.Size(600, 297);
            this.tableLayoutPanelBottom.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.m_rbLine);
            this.panel8.Controls.Add(this.m_rbStepLine);
            this.panel8.Location = new System.Drawing.Point(113, 260);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(472, 29);
            this.panel8.TabIndex = 22;
            // 
            // m_rbLine
            // 
            resources.ApplyResources(this.m_rbLine, "m_rbLine");
            this.m_rbLine.AutoSize = true;
            this.m_rbLine.Name = "m_rbLine";
            this.m_rbLine.TabIndex = 1;
            this.m_rbLine.TabStop = true;
            this.m_rbLine.UseVisualStyleBackColor = true;
            // 
            // m_rbStepLine
            // 
            resources.ApplyResources(this.m_rbStepLine, "m_rbStepLine");
            this.m_rbStepLine.AutoSize = true;
            this.m_rbStepLine.Name = "m_rbStepLine";
            this.m_rbStepLine.TabIndex = 0;
            this.m_rbStepLine.TabStop = true;
            this.m_rbStepLine.UseVisualStyleBackColor = true;
            // 
            // labelServerName
            // 
            resources.ApplyResources(this.labelServerName, "labelServerName");
            this.labelServerName.Location = new System.Drawing.Point(0, 0);
            this.labelServerName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelServerName.Margin = new System.Windows.Forms.Padding(0);
            this.labelServerName.Name = "labelServerName";
            this.labelServerName.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.labelServerName.Size = new System.Drawing.Size(85, 23);
            this.labelServerName.TabIndex = 7;
            // 
            // lblUNCPath
            // 
            resources.ApplyResources(this.lblUNCPath, "lblUNCPath");
            this.lblUNCPath.Location = new System.Drawing.Point(0, 0);
            this.lblUNCPath.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblUNCPath.Margin = new System.Windows.Forms.Padding(0);
            this.lblUNCPath.Name = "lblUNCPath";
            this.lblUNCPath.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.lblUNCPath.Size = new System.Drawing.Size(85, 23);
            this.lblUNCPath.TabIndex = 7;
            this.lblUNCPath.Visible = false;
            // 
            // m_staticTextButton
            // 
            this.m_staticTextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_staticTextButton.Location = new System.Drawing.Point(0, 0);
            this.m_staticTextButton.Name = "m_staticTextButton";
            this.m_staticTextButton.Size = new System.Drawing.Size(25, 25);
            this.m_staticTextButton.TabIndex = 3;
            this.m_staticTextButton.Click += new System.EventHandler(this.m_staticTextButton_Click);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.m_ExpressionMin);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(110, 203);
            this.panel5.Margin = new System.Windows.Forms.Padding(0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(490, 22);
            this.panel5.TabIndex = 19;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.m_ExpressionServer);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel10.Location = new System.Drawing.Point(110, 203);
            this.panel10.Margin = new System.Windows.Forms.Padding(0);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(490, 40);
            this.panel10.TabIndex = 8;
            // 
            // m_ExpressionMin
            // 
            this.m_ExpressionMin.AccessibleDescription = "aaExpressionEdit";
            this.m_ExpressionMin.AccessibleName = "aaExpressionEdit";
            this.m_ExpressionMin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExpressionMin.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_ExpressionMin.Expression = "2";
            this.m_ExpressionMin.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_ExpressionMin.IsStaticText = true;
            this.m_ExpressionMin.Location = new System.Drawing.Point(0, 0);
            this.m_ExpressionMin.Margin = new System.Windows.Forms.Padding(0);
            this.m_ExpressionMin.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_ExpressionMin.Name = "m_ExpressionMin";
            this.m_ExpressionMin.Size = new System.Drawing.Size(475, 24);
            this.m_ExpressionMin.TabIndex = 0;
            this.m_ExpressionMin.ExpressionChanged += new ElleLix.Visualization.AnimationEditor.ExpressionChangedEventHandler(this.m_ExpressionMin_ExpressionChanged);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 230);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(15, 5, 0, 0);
            this.label3.TabIndex = 19;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 203);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(15, 5, 0, 0);
            this.label2.TabIndex = 17;
            // 
            // m_ExpressionServer
            // 
            this.m_ExpressionServer.AccessibleDescription = "aaExpressionEdit";
            this.m_ExpressionServer.AccessibleName = "aaExpressionEdit";
            this.m_ExpressionServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExpressionServer.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_ExpressionServer.Expression = "";
            this.m_ExpressionServer.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_ExpressionServer.IsStaticText = true;
            this.m_ExpressionServer.Location = new System.Drawing.Point(0, 0);
            this.m_ExpressionServer.Margin = new System.Windows.Forms.Padding(0);
            this.m_ExpressionServer.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_ExpressionServer.Name = "m_ExpressionServer";
            this.m_ExpressionServer.Size = new System.Drawing.Size(475, 24);
            this.m_ExpressionServer.TabIndex = 0;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(0, 122);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.label1.TabIndex = 12;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.m_rbClip);
            this.panel1.Controls.Add(this.m_rbAutoY);
            this.panel1.Location = new System.Drawing.Point(113, 154);
            this.panel1.Name = "panel1";
            this.panel1.TabIndex = 16;
            // 
            // m_rbClip
            // 
            resources.ApplyResources(this.m_rbClip, "m_rbClip");
            this.m_rbClip.AutoSize = true;
            this.m_rbClip.Name = "m_rbClip";
            this.m_rbClip.TabIndex = 16;
            this.m_rbClip.TabStop = true;
            this.m_rbClip.UseVisualStyleBackColor = true;
            this.m_rbClip.CheckedChanged += new System.EventHandler(this.m_rbClip_CheckedChanged);
            // 
            // m_rbAutoY
            // 
            resources.ApplyResources(this.m_rbAutoY, "m_rbAutoY");
            this.m_rbAutoY.AutoSize = true;
            this.m_rbAutoY.Name = "m_rbAutoY";
            this.m_rbAutoY.TabIndex = 15;
            this.m_rbAutoY.TabStop = true;
            this.m_rbAutoY.UseVisualStyleBackColor = true;
            this.m_rbAutoY.CheckedChanged += new System.EventHandler(this.m_rbAutoY_CheckedChanged);
            // 
            // m_labelHeader1
            // 
            resources.ApplyResources(this.m_labelHeader1, "m_labelHeader1");
            this.m_labelHeader1.AutoSize = true;
            this.m_labelHeader1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.m_labelHeader1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_labelHeader1.Location = new System.Drawing.Point(0, 151);
            this.m_labelHeader1.Margin = new System.Windows.Forms.Padding(0);
            this.m_labelHeader1.Name = "m_labelHeader1";
            this.m_labelHeader1.Padding = new System.Windows.Forms.Padding(5, 7, 0, 0);
            this.m_labelHeader1.TabIndex = 14;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.label4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label4.Location = new System.Drawing.Point(0, 8);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.label4.TabIndex = 4;
            // 
            // lblHistorianSource
            // 
            resources.ApplyResources(this.lblHistorianSource, "lblHistorianSource");
            this.lblHistorianSource.AutoSize = true;
            this.lblHistorianSource.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.lblHistorianSource.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHistorianSource.Location = new System.Drawing.Point(0, 8);
            this.lblHistorianSource.Margin = new System.Windows.Forms.Padding(0);
            this.lblHistorianSource.Name = "lblHistorianSource";
            this.lblHistorianSource.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.lblHistorianSource.TabIndex = 3;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Controls.Add(this.m_rbExpression);
            this.panel2.Controls.Add(this.m_rbAuto);
            this.panel2.Location = new System.Drawing.Point(113, 8);
            this.panel2.Name = "panel2";
            this.panel2.TabIndex = 2;
            // 
            // panel7
            // 
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Controls.Add(this.m_rbHistorian);
            this.panel7.Controls.Add(this.m_rbIntouch);
            this.panel7.Location = new System.Drawing.Point(113, 8);
            this.panel7.Name = "panel7";
            this.panel7.TabIndex = 1;
            // 
            // m_rbExpression
            // 
            resources.ApplyResources(this.m_rbExpression, "m_rbExpression");
            this.m_rbExpression.AutoSize = true;
            this.m_rbExpression.Name = "m_rbExpression";
            this.m_rbExpression.TabIndex = 1;
            this.m_rbExpression.TabStop = true;
            this.m_rbExpression.UseVisualStyleBackColor = true;
            this.m_rbExpression.CheckedChanged += new System.EventHandler(this.m_rbExpression_CheckedChanged);
            // 
            // m_rbAuto
            // 
            resources.ApplyResources(this.m_rbAuto, "m_rbAuto");
            this.m_rbAuto.AutoSize = true;
            this.m_rbAuto.Name = "m_rbAuto";
            this.m_rbAuto.TabIndex = 0;
            this.m_rbAuto.TabStop = true;
            this.m_rbAuto.UseVisualStyleBackColor = true;
            this.m_rbAuto.CheckedChanged += new System.EventHandler(this.m_rbAuto_CheckedChanged);
            // 
            // m_rbHistorian
            // 
            resources.ApplyResources(this.m_rbHistorian, "m_rbHistorian");
            this.m_rbHistorian.AutoSize = true;
            this.m_rbHistorian.Name = "m_rbHistorian";
            this.m_rbHistorian.TabIndex = 0;
            this.m_rbHistorian.TabStop = true;
            this.m_rbHistorian.UseVisualStyleBackColor = true;
            this.m_rbHistorian.CheckedChanged += new System.EventHandler(this.m_rbHistorian_CheckedChanged);
            // 
            // m_rbIntouch
            // 
            resources.ApplyResources(this.m_rbIntouch, "m_rbIntouch");
            this.m_rbIntouch.AutoSize = true;
            this.m_rbIntouch.Name = "m_rbIntouch";
            this.m_rbIntouch.TabIndex = 1;
            this.m_rbIntouch.TabStop = true;
            this.m_rbIntouch.UseVisualStyleBackColor = true;
            this.m_rbIntouch.CheckedChanged += new System.EventHandler(this.m_rbIntouch_CheckedChanged);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_TimeExpressionEdit);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(110, 122);
            this.panel4.Margin = new System.Windows.Forms.Padding(0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(490, 22);
            this.panel4.TabIndex = 13;
            // 
            // m_TimeExpressionEdit
            // 
            this.m_TimeExpressionEdit.AccessibleDescription = "aaExpressionEdit";
            this.m_TimeExpressionEdit.AccessibleName = "aaExpressionEdit";
            this.m_TimeExpressionEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_TimeExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_TimeExpressionEdit.Expression = "5";
            this.m_TimeExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_TimeExpressionEdit.IsStaticText = true;
            this.m_TimeExpressionEdit.Location = new System.Drawing.Point(0, 0);
            this.m_TimeExpressionEdit.Margin = new System.Windows.Forms.Padding(0);
            this.m_TimeExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_TimeExpressionEdit.Name = "m_TimeExpressionEdit";
            this.m_TimeExpressionEdit.Size = new System.Drawing.Size(475, 24);
            this.m_TimeExpressionEdit.TabIndex = 0;
            this.m_TimeExpressionEdit.ExpressionChanged += new ElleLix.Visualization.AnimationEditor.ExpressionChangedEventHandler(this.m_TimeExpressionEdit_ExpressionChanged);
            this.m_TimeExpressionEdit.ExpressionValidate += new System.EventHandler(this.m_TimeExpressionEdit_ExpressionValidate);
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.m_ExpressionMax);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(110, 230);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(490, 22);
            this.panel6.TabIndex = 20;
            // 
            // m_ExpressionMax
            // 
            this.m_ExpressionMax.AccessibleDescription = "aaExpressionEdit";
            this.m_ExpressionMax.AccessibleName = "aaExpressionEdit";
            this.m_ExpressionMax.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_ExpressionMax.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            this.m_ExpressionMax.Expression = "100";
            this.m_ExpressionMax.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_ExpressionMax.IsStaticText = true;
            this.m_ExpressionMax.Location = new System.Drawing.Point(0, 0);
            this.m_ExpressionMax.Margin = new System.Windows.Forms.Padding(0);
            this.m_ExpressionMax.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_ExpressionMax.Name = "m_ExpressionMax";
            this.m_ExpressionMax.Size = new System.Drawing.Size(475, 24);
            this.m_ExpressionMax.TabIndex = 0;
            this.m_ExpressionMax.ExpressionChanged += new ElleLix.Visualization.AnimationEditor.ExpressionChangedEventHandler(this.m_ExpressionMax_ExpressionChanged);
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(0, 257);
            this.label6.Margin = new System.Windows.Forms.Padding(0);
            this.label6.Name = "label6";
            this.label6.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.label6.Size = new System.Drawing.Size(66, 13);
            this.label6.TabIndex = 9;
            // 
            // lblNote
            // 
            resources.ApplyResources(this.lblNote, "lblNote");
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(0, 31);
            this.lblNote.Margin = new System.Windows.Forms.Padding(0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Padding = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.lblNote.Size = new System.Drawing.Size(66, 13);
            this.lblNote.TabStop = true;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(3, 87);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(74, 13);
            this.label7.Padding = new System.Windows.Forms.Padding(0, 7, 0, 0);
            this.label7.TabIndex = 2;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.radioButtonFixed);
            this.panel9.Controls.Add(this.radioButtonMoving);
            this.panel9.Location = new System.Drawing.Point(113, 90);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(472, 29);
            this.panel9.TabIndex = 9;
            // 
            // radioButtonFixed
            // 
            resources.ApplyResources(this.radioButtonFixed, "radioButtonFixed");
            this.radioButtonFixed.AutoSize = true;
            this.radioButtonFixed.Name = "radioButtonFixed";
            this.radioButtonFixed.TabIndex = 1;
            this.radioButtonFixed.TabStop = true;
            this.radioButtonFixed.UseVisualStyleBackColor = true;
            // 
            // radioButtonMoving
            // 
            resources.ApplyResources(this.radioButtonMoving, "radioButtonMoving");
            this.radioButtonMoving.AutoSize = true;
            this.radioButtonMoving.Name = "radioButtonMoving";
            this.radioButtonMoving.TabIndex = 0;
            this.radioButtonMoving.TabStop = true;
            this.radioButtonMoving.UseVisualStyleBackColor = true;
            // 
            // aaTrendPenControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.m_splitContainer);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(500, 350);
            this.Name = "aaTrendPenControl";
            this.Size = new System.Drawing.Size(600, 360);
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.m_bottomHostPanel.ResumeLayout(false);
            this.tableLayoutPanelBottom.ResumeLayout(false);
            this.tableLayoutPanelBottom.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel9.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
