/*
 * Edits an orientation animation. Four expression editors hold the counterclockwise and clockwise
 * end values and rotation amounts, integer boxes hold the element's relative origin and angle
 * offset, and a preview control draws the resulting range. Initialize stores the editor and the
 * animation and passes both to each expression editor that exists. LoadData copies the animation
 * into the editors, restores the saved splitter position and sets up the preview, and SaveData
 * writes the editors back. The Load event finds or creates the shared page preferences, which
 * SaveVariables stores with the current splitter distance, and any expression change revalidates
 * through the editor and refreshes both preview limits.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.Common;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
    public partial class aaOrientationLinearControl : aaLinearControl
    {
        #region member data
        /// <summary>
        /// Set by Initialize only when the animation passed in is an aaOrientationAnimation. While
        /// it is null, LoadData and SaveData do nothing, and UpdateMin and UpdateMax skip their
        /// expression-type and error checks.
        /// </summary>
        private aaOrientationAnimation m_orientationAnimation = null;
        /// <summary>
        /// Kept so ValidateExpression can ask the editor to revalidate after an expression change.
        /// It is assigned only when Initialize receives a non-null editor.
        /// </summary>
        protected IAnimationEditor m_AnimationEditor = null;
        /// <summary>
        /// Taken from the animation when the control loads. SaveVariables does nothing while this
        /// element or its shared ambient data is null.
        /// </summary>
        private aaGraphicElement m_GraphicElement = null;
        /// <summary>
        /// Preferences shared through the element's ambient data and holding the splitter distance.
        /// They are found or created on load, read by LoadData and written by SaveVariables.
        /// </summary>
        private aaOrientationPagePreferences m_OrientationPagePreference = null;
        #endregion

        #region constructor/destructor

        public aaOrientationLinearControl()
        {
            // Creates the designer controls first, because the handler wiring and tooltips below
            // all refer to them.
            InitializeComponent();

            // Only the replace button is wired. Both radio buttons sit in one panel, so checking
            // either one changes the replace button's state and reaches this handler.
            this.m_replaceCurrentRadioButton.CheckedChanged += new System.EventHandler(this.m_replaceCurrentRadioButton_CheckedChanged);
            // Each of the four expression editors triggers revalidation and a refresh of both
            // preview limits when its text changes.
            this.m_cCWEndExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_cCWEndExpressionEdit_ExpressionChanged);
            this.m_cWEndExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_cWEndExpressionEdit_ExpressionChanged);
            this.m_cWExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_cWExpressionEdit_ExpressionChanged);
            this.m_cCWExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.m_cCWExpressionEdit_ExpressionChanged);
            // Typing an offset moves the preview's current-angle marker through UpdateCurrent.
            this.m_OffsetTextBox.TextChanged += new System.EventHandler(this.m_OffsetTextBox_TextChanged);

            m_toolTip.SetToolTip(m_OffsetTextBox, aaGraphicEditorResource.GetString("Orientation.OrientationOffset.HelpText"));
            // The dX and dY boxes share the same relative-origin help text.
            m_toolTip.SetToolTip(m_dXTextBox, aaGraphicEditorResource.GetString("Orientation.RelativeOrigin.HelpText"));
            m_toolTip.SetToolTip(m_dYTextBox, aaGraphicEditorResource.GetString("Orientation.RelativeOrigin.HelpText"));
            m_toolTip.SetToolTip(m_aaOrientationPreviewControl.PreviewTrackBar, aaGraphicEditorResource.GetString("Preview.TrackBar.HelpText"));

            // The preference lookup runs when the control first loads, reading m_animation as it
            // stands at that moment.
            this.Load += new System.EventHandler(this.aaOrientationLinearControl_Load);
        }

        #endregion

        #region events

        private void aaOrientationLinearControl_Load(object sender, EventArgs e)
        {
            // Without an animation the preferences stay null, so LoadData skips restoring the
            // splitter.
            if (m_animation != null)
            {
                m_GraphicElement = m_animation.GraphicElement;

                if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
                {
                    // The 'as' cast yields null when nothing is stored under the key or the stored
                    // object is of another type. Either case falls through to creating fresh
                    // preferences.
                    m_OrientationPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.OrientationPagePreferences) as aaOrientationPagePreferences;
                    if (m_OrientationPagePreference == null)
                    {
                        //not in the project ambient data, so get a new one
                        m_OrientationPagePreference = new aaOrientationPagePreferences();
                        if (m_OrientationPagePreference != null)
                        {
                            // Registers the fresh instance under the orientation key, so the
                            // shared ambient data holds it from now on.
                            m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.OrientationPagePreferences, m_OrientationPagePreference);
                        }
                    }
                }
            }
        }
        #endregion

        #region override methods

        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // A null editor makes the whole call a no-op, leaving base state, the stored animation
            // and the child editors uninitialized.
            if (animationEditor != null)
            {
                base.Initialize(animationEditor, animation);

                this.m_AnimationEditor = animationEditor;

                //store animation locally for later use
                if (animation != null)
                {
                    // A non-orientation animation yields null here, which turns LoadData and
                    // SaveData into no-ops.
                    m_orientationAnimation = animation as aaOrientationAnimation;
                }
                // Every expression editor receives the same editor and animation, so they all bind
                // to one animation object.
                if (m_expressionEdit != null)
                {
                    m_expressionEdit.Initialize(animationEditor, animation);
                }

                if (m_cCWEndExpressionEdit != null)
                {
                    m_cCWEndExpressionEdit.Initialize(animationEditor, animation);
                }

                if (m_cWEndExpressionEdit != null)
                {
                    m_cWEndExpressionEdit.Initialize(animationEditor, animation);
                }

                if (m_cCWExpressionEdit != null)
                {
                    m_cCWExpressionEdit.Initialize(animationEditor, animation);
                }

                if (m_cWExpressionEdit != null)
                {
                    m_cWExpressionEdit.Initialize(animationEditor, animation);
                }
                // check for read-only mode
                if (m_animationEditor.IsReadOnly)
                {
                    // Read-only mode locks the three numeric boxes and disables the radio buttons
                    // and the preview. The expression editors are not changed here.
                    m_dXTextBox.ReadOnly = true;
                    m_dYTextBox.ReadOnly = true;
                    m_OffsetTextBox.ReadOnly = true;
                    m_replaceCurrentRadioButton.Enabled = false;
                    m_useCurrentRadioButton.Enabled = false;
                    m_aaOrientationPreviewControl.Enabled = false;
                }
            }
        }

        public override void LoadData()
        {
            // Nothing is loaded unless Initialize received an orientation animation.
            if (m_orientationAnimation != null)
            {
                if (m_expressionEdit != null)
                {
                    m_expressionEdit.LoadData(m_orientationAnimation.Expression);
                }

                if (m_cCWEndExpressionEdit != null)
                {
                    // The pairing is fixed: CCW end maps to CCwMax, CW end to CWMax, CCW to
                    // CCwRotation and CW to CWRotation. SaveData uses the same pairing.
                    m_cCWEndExpressionEdit.LoadData(m_orientationAnimation.CCwMax);
                }

                if (m_cWEndExpressionEdit != null)
                {
                    m_cWEndExpressionEdit.LoadData(m_orientationAnimation.CWMax);
                }

                if (m_cCWExpressionEdit != null)
                {
                    m_cCWExpressionEdit.LoadData(m_orientationAnimation.CCwRotation);
                }

                if (m_cWExpressionEdit != null)
                {
                    m_cWExpressionEdit.LoadData(m_orientationAnimation.CWRotation);
                }

                // Setting both buttons keeps exactly one checked. A change here can raise the
                // replace handler, which may force use-current back on if the offset text is
                // empty, unparseable or above 360.
                m_replaceCurrentRadioButton.Checked = m_orientationAnimation.ReplaceCurrentAngle;
                m_useCurrentRadioButton.Checked = !m_orientationAnimation.ReplaceCurrentAngle;
                // CheckedChanged fires only when the state actually changes, so the offset box is
                // disabled explicitly rather than relying on the handler.
                if (m_orientationAnimation.ReplaceCurrentAngle == true)
                {
                    m_OffsetTextBox.Enabled = false;
                }

                //load the orientation preferences - splitter distance
                if (m_OrientationPagePreference != null)
                {
                    int splitDistance = m_OrientationPagePreference.SplitDistance;
                    // A distance of zero or less counts as no saved value and leaves the designer
                    // layout as it is.
                    if (splitDistance > 0)
                    {
                        // SplitterDistance throws when the value does not fit the container's
                        // current size. The failure is logged and the existing split is kept.
                        try
                        {
                            m_splitContainer.SplitterDistance = splitDistance;
                        }
                        catch (Exception ex)
                        {
                            string failDetail = string.Format("Error: Orientation animation session variable settings failed for the following reason: '{0}'", ex.ToString());
                            Logger.LogError(failDetail);
                        }
                    }
                }

                // Runs after the editors are loaded, because the preview parses their expression
                // text.
                InitializePreview();
            }
        }

        public override void SaveData()
        {
            // Writes back through the same four pairings LoadData reads. The relative origin and
            // angle offset are saved separately by SaveGraphicElementData.
            if (m_orientationAnimation != null)
            {
                if (m_expressionEdit != null)
                {
                    m_expressionEdit.SaveData(m_orientationAnimation.Expression);
                }

                if (m_cCWEndExpressionEdit != null)
                {
                    m_cCWEndExpressionEdit.SaveData(m_orientationAnimation.CCwMax);
                }

                if (m_cWEndExpressionEdit != null)
                {
                    m_cWEndExpressionEdit.SaveData(m_orientationAnimation.CWMax);
                }

                if (m_cCWExpressionEdit != null)
                {
                    m_cCWExpressionEdit.SaveData(m_orientationAnimation.CCwRotation);
                }

                if (m_cWExpressionEdit != null)
                {
                    m_cWExpressionEdit.SaveData(m_orientationAnimation.CWRotation);
                }

                // Only the replace button is read, since use-current is always its complement.
                m_orientationAnimation.ReplaceCurrentAngle = m_replaceCurrentRadioButton.Checked;
            }
        }

        public override void SaveVariables()
        {
            // Without a graphic element or its shared ambient data, the splitter position is not
            // remembered.
            if (m_GraphicElement != null && m_GraphicElement.SharedAmbientData != null)
            {
                if (m_OrientationPagePreference == null)
                {
                    //not in the project ambient data, so get a new one
                    m_OrientationPagePreference = new aaOrientationPagePreferences();
                }

                //remember the session variables
                if (m_OrientationPagePreference != null)
                {
                    m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.OrientationPagePreferences, m_OrientationPagePreference);
                    // The distance is read at save time, so it reflects the splitter as the user
                    // left it.
                    m_OrientationPagePreference.SplitDistance = m_splitContainer.SplitterDistance;
                }
            }
        }

        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            if (graphicElement != null)
            {
                // Float values are rounded and cast to fit the integer boxes. The designer limits
                // dX and dY to -2000 through 2000 and the offset to 0 through 360.
                this.m_dXTextBox.Count = (int)(aaMath.Round(graphicElement.RelativeOrigin.X));
                this.m_dYTextBox.Count = (int)(aaMath.Round(graphicElement.RelativeOrigin.Y));
                this.m_OffsetTextBox.Count = (int)(aaMath.Round(graphicElement.Angle_Internal));
            }
        }

        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            if (graphicElement != null)
            {
                // The whole-number counts go back as floats, so any fractional part of the
                // original values is lost over a load and save round trip.
                graphicElement.RelativeOrigin = new PointF((float)m_dXTextBox.Count, (float)m_dYTextBox.Count);
                graphicElement.Angle_Internal = (float)m_OffsetTextBox.Count;
            }
        }

        /// <summary>
        /// Error status management
        /// </summary>
        public override void UpdateErrorStatus()
        {
            // Each editor that exists refreshes its own error indicator.
            if (m_expressionEdit != null)
            {
                m_expressionEdit.UpdateErrorStatus();
            }

            if (m_cCWEndExpressionEdit != null)
            {
                m_cCWEndExpressionEdit.UpdateErrorStatus();
            }

            if (m_cWEndExpressionEdit != null)
            {
                m_cWEndExpressionEdit.UpdateErrorStatus();
            }

            if (m_cCWExpressionEdit != null)
            {
                m_cCWExpressionEdit.UpdateErrorStatus();
            }

            if (m_cWExpressionEdit != null)
            {
                m_cWExpressionEdit.UpdateErrorStatus();
            }
        }

        #endregion

        #region event handlers

        private void m_replaceCurrentRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // An empty, unparseable or above-360 offset forces use-current back on. For
                // example, text "400" parses to 400, which is over 360, so replace is unchecked
                // again. That uncheck re-enters this handler once, and use-current is already
                // checked by then.
                if (m_OffsetTextBox.Text == "")
                {
                    m_useCurrentRadioButton.Checked = true;
                }
                else
                {
                    float textValue = float.Parse(m_OffsetTextBox.Text);
                    if (textValue > 360.0f)
                    {
                        m_useCurrentRadioButton.Checked = true;
                    }
                }
            }
            catch
            {
                m_useCurrentRadioButton.Checked = true;
            }
            // The offset is editable only while the element's current angle is kept rather than
            // replaced.
            m_OffsetTextBox.Enabled = !m_replaceCurrentRadioButton.Checked;
            UpdateCurrent();
        }

        /// <summary>
        /// Validation runs before the preview updates, which read the animation's HasError flags.
        /// Both limits are refreshed whichever editor changed, because each update also sets
        /// Enabled from the other side's flag.
        /// </summary>
        private void m_cCWEndExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
            UpdateMax(true);
            UpdateMin(true);
        }

        private void m_cWEndExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
            UpdateMin(true);
            UpdateMax(true);
        }

        private void m_cCWExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
            UpdateMax(true);
            UpdateMin(true);
        }

        private void m_cWExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            ValidateExpression();
            UpdateMin(true);
            UpdateMax(true);
        }

        private void m_OffsetTextBox_TextChanged(object sender, EventArgs e)
        {
            // Any edit, even partial text, re-parses the offset for the preview.
            UpdateCurrent();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Sets up the preview from the editors' text alone, without the expression-type and error
        /// checks that UpdateMin and UpdateMax apply when bChecked is true.
        /// </summary>
        private void InitializePreview()
        {
            if (m_aaOrientationPreviewControl != null)
            {
                bool bShowMin = false;
                bool bShowMax = false;
                float ccwMax = 0;
                float cwMax = 0;

                // A parse failure leaves that side hidden. Min may already be assigned before a
                // failing rotation parse.
                try
                {
                    m_aaOrientationPreviewControl.Min = float.Parse(m_cCWEndExpressionEdit.Expression, aaData.NUMBER_INFO);
                    ccwMax = float.Parse(m_cCWExpressionEdit.Expression, aaData.NUMBER_INFO);
                    // A rotation outside 0 to 360 hides that side even though it parsed.
                    if (ccwMax >= 0.0f && ccwMax <= 360.0f)
                    {
                        m_aaOrientationPreviewControl.CcWRotation = ccwMax;
                        bShowMin = true;
                    }
                }
                catch
                {
                }

                try
                {
                    m_aaOrientationPreviewControl.Max = float.Parse(m_cWEndExpressionEdit.Expression, aaData.NUMBER_INFO);
                    cwMax = float.Parse(m_cWExpressionEdit.Expression, aaData.NUMBER_INFO);
                    if (cwMax >= 0.0f && cwMax <= 360.0f)
                    {
                        m_aaOrientationPreviewControl.CWRotation = cwMax;
                        bShowMax = true;
                    }
                }
                catch
                {
                }

                m_aaOrientationPreviewControl.ShowMin = bShowMin;
                m_aaOrientationPreviewControl.ShowMax = bShowMax;

                // For example, rotations of 200 and 150 sum to 350 and enable the preview, while
                // 200 and 200 sum to 400 and hide both markers.
                if (bShowMin && bShowMax)
                {
                    //prevent spin more then 360 degrees
                    if (ccwMax + cwMax <= 360.0f)
                    {
                        m_aaOrientationPreviewControl.Enabled = true;
                    }
                    else
                    {
                        m_aaOrientationPreviewControl.ShowMin = false;
                        m_aaOrientationPreviewControl.ShowMax = false;
                        m_aaOrientationPreviewControl.Enabled = false;
                    }
                }
                else
                {
                    m_aaOrientationPreviewControl.Enabled = false;
                }

                // The current-angle marker follows the radio buttons and offset text, whatever
                // happened to the limits.
                UpdateCurrent();

                // check for read-only mode
                if (m_animationEditor.IsReadOnly)
                {
                    // Read-only mode overrides every enabling decision above.
                    m_aaOrientationPreviewControl.Enabled = false;
                }

            }
        }

        private void UpdateCurrent()
        {
            if (m_aaOrientationPreviewControl != null)
            {
                // When the current angle is kept, the preview shows the offset. Text that fails to
                // parse leaves the previous offset in place, with ShowCurrent already set to true.
                if (m_replaceCurrentRadioButton.Checked == false)
                {
                    try
                    {
                        m_aaOrientationPreviewControl.ShowCurrent = true;
                        m_aaOrientationPreviewControl.RotationOffset = float.Parse(m_OffsetTextBox.Text, aaData.NUMBER_INFO);
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Replacing the angle hides the current marker and zeroes its offset.
                    m_aaOrientationPreviewControl.ShowCurrent = false;
                    m_aaOrientationPreviewControl.RotationOffset = 0.0f;
                }
            }
        }

        /// <summary>
        /// Refreshes the counterclockwise side of the preview. With bChecked set, both CCW
        /// expressions on the animation must be plain values without errors, and anything else
        /// hides the marker.
        /// </summary>
        private void UpdateMin(bool bChecked)
        {
            bool bShowMin = false;
            bool bValid = true;
            if (bChecked)
            {
                if (m_orientationAnimation != null)
                {
                    if (m_orientationAnimation.CCwMax.ExpressionType != aaExpressionType.Value
                       || m_orientationAnimation.CCwRotation.ExpressionType != aaExpressionType.Value
                       || m_orientationAnimation.CCwRotation.HasError == true
                       || m_orientationAnimation.CCwMax.HasError == true)
                    {
                        bValid = false;
                    }
                }
            }

            if (m_aaOrientationPreviewControl != null)
            {
                if (bValid == true)
                {
                    try
                    {
                        m_aaOrientationPreviewControl.Min = float.Parse(m_cCWEndExpressionEdit.Expression, aaData.NUMBER_INFO);
                        // For example, an end of 90 with a rotation of 45 sets Min to 90 and
                        // CcWRotation to 45 and shows the marker. A rotation of 400 parses but is
                        // out of range, so the marker stays hidden.
                        float ccwMax = float.Parse(m_cCWExpressionEdit.Expression, aaData.NUMBER_INFO);
                        if (ccwMax >= 0.0f && ccwMax <= 360.0f)
                        {
                            m_aaOrientationPreviewControl.CcWRotation = ccwMax;
                            bShowMin = true;
                        }
                    }
                    catch
                    {
                    }
                }

                if (bShowMin)
                {
                    m_aaOrientationPreviewControl.ShowMin = true;
                    // The preview is enabled only when the clockwise side is also shown.
                    m_aaOrientationPreviewControl.Enabled = m_aaOrientationPreviewControl.ShowMax;
                }
                else
                {
                    m_aaOrientationPreviewControl.ShowMin = false;
                    m_aaOrientationPreviewControl.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Mirrors UpdateMin for the clockwise end and rotation, driving Max, CWRotation and
        /// ShowMax.
        /// </summary>
        private void UpdateMax(bool bChecked)
        {
            bool bShowMax = false;
            bool bValid = true;
            if (bChecked)
            {
                if (m_orientationAnimation != null)
                {
                    if (m_orientationAnimation.CWMax.ExpressionType != aaExpressionType.Value
                       || m_orientationAnimation.CWRotation.ExpressionType != aaExpressionType.Value
                       || m_orientationAnimation.CWMax.HasError == true
                       || m_orientationAnimation.CWRotation.HasError == true)
                    {
                        bValid = false;
                    }
                }
            }

            if (m_aaOrientationPreviewControl != null)
            {
                if (bValid == true)
                {
                    try
                    {
                        m_aaOrientationPreviewControl.Max = float.Parse(m_cWEndExpressionEdit.Expression, aaData.NUMBER_INFO);
                        float cwMax = float.Parse(m_cWExpressionEdit.Expression, aaData.NUMBER_INFO);
                        if (cwMax >= 0.0f && cwMax <= 360.0f)
                        {
                            m_aaOrientationPreviewControl.CWRotation = cwMax;
                            bShowMax = true;
                        }
                    }
                    catch
                    {
                    }
                }

                if (bShowMax)
                {
                    m_aaOrientationPreviewControl.ShowMax = true;
                    // The preview is enabled only when the counterclockwise side is also shown.
                    m_aaOrientationPreviewControl.Enabled = m_aaOrientationPreviewControl.ShowMin;
                }
                else
                {
                    m_aaOrientationPreviewControl.ShowMax = false;
                    m_aaOrientationPreviewControl.Enabled = false;
                }
            }
        }

        private void ValidateExpression()
        {
            // Skipped when Initialize was never given an editor.
            if (m_AnimationEditor != null)
            {
                m_AnimationEditor.ValidateCurrentAnimation();
            }
        }

        #endregion

    }
}
