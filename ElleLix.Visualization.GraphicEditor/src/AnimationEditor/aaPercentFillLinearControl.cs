/*
 * Provides the edit panel for a linear percent fill animation. It holds four expression editors
 * for the value and percent minimum and maximum, fill and unfilled color buttons, direction and
 * orientation radio buttons, and a preview strip. Initialize must run first: it stores the editor
 * and casts the animation, and LoadData and SaveData do nothing until that cast succeeds. LoadData
 * copies the animation's expressions into the editors and then builds the preview from their text,
 * while LoadGraphicElementData and SaveGraphicElementData move direction, orientation and fill
 * styles between the element and the controls. Any expression edit revalidates the animation and
 * reparses min and max into the preview, while color and direction changes are pushed to the
 * preview directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicEditor.ColorPicker;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
namespace ElleLix.Visualization.AnimationEditor
{
    #region Class - aaPercentFillLinearControl
    /// <summary>
    ///Percent fill linear edit interface.
    /// </summary>
    public class aaPercentFillLinearControl : aaLinearControl
    {
        #region Private Members
        /// <summary>
        /// Designer component container; Dispose releases it, and the panel2 MouseMove handler is
        /// detached in that same branch.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        /// <summary>
        /// The four expression editors hold percent min, percent max, value min and value max.
        /// Their Expression text is parsed as a float for the preview, and the percent text is read
        /// as a whole percentage and divided by 100.
        /// </summary>
        private aaExpressionEdit m_minPercentExpressionEdit;
        private Label label6;
        private aaExpressionEdit m_maxPercentExpressionEdit;
        private aaExpressionEdit m_minValExpressionEdit;
        private aaExpressionEdit m_maxValExpressionEdit;
        /// <summary>
        /// Set by Initialize through an 'as' cast, so it stays null when the animation is not a
        /// percent fill animation; LoadData and SaveData return at once while it is null.
        /// </summary>
        private aaPercentFillAnimationBase m_percentFillAnimationBase = null;
        private Panel panel1;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel panel2;
        private Panel panel3;
        private PictureBox pictureBox1;
        private Label label13;
        /// <summary>The percent fill preview control.</summary>
        protected aaPercentFillPreviewControl m_percentFillPreviewControl;
        /// <summary>
        /// Fill and unfilled style pickers; the constructor switches both to full fill styles, and
        /// each FillStyleChanged event gives the preview a clone of the chosen style.
        /// </summary>
        private aaColorButton m_unfilledColorButton;
        private aaColorButton m_fillColorButton;
        /// <summary>The screen picture box</summary>
        protected PictureBox m_screenPictureBox;
        /// <summary>The graphic picture box</summary>
        protected PictureBox m_graphicPictureBox;
        private Panel panel4;
        /// <summary>
        /// Graphic and screen orientation choices; SaveGraphicElementData writes FillGraphic when
        /// the graphic button is checked and FillObject otherwise, so the screen button is only
        /// read through that else branch.
        /// </summary>
        private RadioButton m_screenRadioButton;
        private RadioButton m_graphicRadioButton;
        private Label label12;
        private Panel panel5;
        /// <summary>The left radio button</summary>
        protected RadioButton m_leftRadioButton;
        /// <summary>The right radio button</summary>
        protected RadioButton m_rightRadioButton;
        private Label label11;
        private Label label8;
        private Label label7;
        private Label label9;

        /// <summary> The IAnimationEditor for supporting various operations</summary>
        protected IAnimationEditor m_AnimationEditor = null;

        /// <summary>
        /// Used to remember the animation type for horizontal and vertical linear percent fill animations
        /// When changing between types we need to remeber because there are no properties we can check to 
        /// determine the type
        /// </summary>
        protected aaAnimationType m_animationType;
        
        /// <summary>Track whether the disabled fill color help text was shown</summary>
        private bool toolTipShown = false;
        #endregion

        #region Constructor

        /// <summary>
        /// Every event is wired after InitializeComponent, because the controls are only created
        /// there and the fields would still be null before that call.
        /// </summary>
        public aaPercentFillLinearControl()
        {
            //The following call is required by Microsoft to support the form designer.
            InitializeComponent();

            // The designer sets ColorOnly to true on both buttons; these assignments replace that
            // value once InitializeComponent has run.
            m_fillColorButton.ColorOnly = false;
            m_unfilledColorButton.ColorOnly = false;

            m_fillColorButton.FillStyleChanged +=
                new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(m_fillColorButton_FillStyleChanged);

            m_unfilledColorButton.FillStyleChanged +=
               new ElleLix.Visualization.GraphicEditor.ColorPicker.aaStyleChangedEventHandler(m_unfilledColorButton_FillStyleChanged);

            // Only the right button is watched: left and right share panel5, so checking either
            // one changes the right button's state and raises this event for every switch.
            m_rightRadioButton.CheckedChanged +=
                new EventHandler(m_rightRadioButton_CheckedChanged);

            // All four expression editors feed into the same pattern of ValidateExpression
            // followed by UpdateMin and UpdateMax.
            m_minValExpressionEdit.ExpressionChanged += 
                new ExpressionChangedEventHandler(m_minValExpressionEdit_ExpressionChanged);

            m_maxValExpressionEdit.ExpressionChanged +=
                new ExpressionChangedEventHandler(m_maxValExpressionEdit_ExpressionChanged);

            m_minPercentExpressionEdit.ExpressionChanged +=
                 new ExpressionChangedEventHandler(m_minPercentExpressionEdit_ExpressionChanged);

            m_maxPercentExpressionEdit.ExpressionChanged +=
                 new ExpressionChangedEventHandler(m_maxPercentExpressionEdit_ExpressionChanged);

            // Clicking either orientation picture checks its radio button, so the image works as
            // part of the choice.
            m_graphicPictureBox.Click +=
                new System.EventHandler(m_graphicPictureBox_Click);

            m_screenPictureBox.Click +=
                new System.EventHandler(m_screenPictureBox_Click);

            // Mouse moves are taken from panel2, the container of the color buttons, so the
            // disabled-fill help can still be shown while the fill button itself is disabled.
            panel2.MouseMove += new MouseEventHandler(FillColor_MouseMove);

            // Both color buttons share one help text for the enabled state; the disabled-state
            // text is shown separately by FillColor_MouseMove.
            m_toolTip.SetToolTip(this.m_fillColorButton, aaGraphicEditorResource.GetString("PercentFill.ColorButtons.HelpText"));
            m_toolTip.SetToolTip(this.m_unfilledColorButton, aaGraphicEditorResource.GetString("PercentFill.ColorButtons.HelpText"));
        }

        #endregion

        /// <summary>
        ///Initialize this class with specified AnimationEditor and animation. 
        /// </summary>
        /// <param name="animationEditor">Instance of aAnimationEditor.</param>
        /// <param name="animation">Instance of Animation.</param>
        public override void Initialize(IAnimationEditor animationEditor, aaAnimation animation)
        {
            // A null editor skips everything, including the base Initialize, so the animation
            // field keeps its previous value and no editor is set up.
            if (animationEditor != null)
            {
                // Make sure to pass the call to the base class.
                base.Initialize(animationEditor, animation);
                // Stored for ValidateExpression, which does nothing while this field is null.
                m_AnimationEditor = animationEditor;

                // Initialize the animationEditor and cast 
                // the animation pass in to aaPercentFillAnimationBase
                if (animation != null)
                {
                    // A null animation leaves the earlier cast result in place; a non-null
                    // animation of another type sets the field to null.
                    m_percentFillAnimationBase = animation as aaPercentFillAnimationBase;
                }

                // See if there is an ExpressionEditor in the control.
                // If so Initialize it.
                if (this.m_expressionEdit != null)
                {
                    this.m_expressionEdit.Initialize(animationEditor, animation);
                }

                // If there are min/max enabled, we know there are the following expressions, 
                // initialize them all as well. (The enable checkboxes are disabled when no 
                // min/max are enabled.)
                if (this.m_minValExpressionEdit != null)
                {
                    // Every expression editor is given the same editor and animation here, before
                    // LoadData hands each one its own expression object.
                    this.m_minValExpressionEdit.Initialize(animationEditor, animation);
                }

                if (this.m_maxValExpressionEdit != null)
                {
                    this.m_maxValExpressionEdit.Initialize(animationEditor, animation);
                }

                if (this.m_minPercentExpressionEdit != null)
                {
                    this.m_minPercentExpressionEdit.Initialize(animationEditor, animation);
                }

                if (this.m_maxPercentExpressionEdit != null)
                {
                    this.m_maxPercentExpressionEdit.Initialize(animationEditor, animation);
                }

                // In read-only mode the color buttons and all four radio buttons are locked; the
                // preview itself is disabled later, in InitializePreview.
                if (this.m_animationEditor.IsReadOnly)
                {
                    this.m_fillColorButton.ReadOnly = true;
                    this.m_unfilledColorButton.ReadOnly = true;
                    this.m_graphicRadioButton.Enabled = false;
                    this.m_screenRadioButton.Enabled = false;
                    this.m_leftRadioButton.Enabled = false;
                    this.m_rightRadioButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Initialize animation editor controls with animation.
        /// </summary>
        public override void LoadData()
        {
            // Without a percent fill animation there is nothing to load, and the preview keeps
            // whatever state it had.
            if (m_percentFillAnimationBase == null)
            {
                return;
            }

            // See if there is an ExpressionEditor in the control.
            // If so Initialize it.
            if (this.m_expressionEdit != null)
            {
                this.m_expressionEdit.LoadData(m_percentFillAnimationBase.Expression);
            }

            if (this.m_minValExpressionEdit != null)
            {
                // Each editor receives the matching expression object: ValueMin and ValueMax for
                // the value edits, PercentMin and PercentMax for the percent edits.
                this.m_minValExpressionEdit.LoadData(m_percentFillAnimationBase.ValueMin);
            }

            if (this.m_maxValExpressionEdit != null)
            {
                this.m_maxValExpressionEdit.LoadData(m_percentFillAnimationBase.ValueMax);
            }

            if (this.m_minPercentExpressionEdit != null)
            {
                this.m_minPercentExpressionEdit.LoadData(m_percentFillAnimationBase.PercentMin);
            }

            if (this.m_maxPercentExpressionEdit != null)
            {
                this.m_maxPercentExpressionEdit.LoadData(m_percentFillAnimationBase.PercentMax);
            }
           
			// The preview is built last because it parses the Expression text that the LoadData
			// calls above have just filled in.
			InitializePreview();
        }

        /// <summary>
        ///Save animation data.
        /// </summary>
        public override void SaveData()
        {

            // SaveData mirrors LoadData: each editor writes back into the same expression object
            // it was loaded from.
            if (m_percentFillAnimationBase == null)
            {
                return;
            }

            // See if there is an ExpressionEditor in the control, if so save it.
            if (this.m_expressionEdit != null)
            {
                this.m_expressionEdit.SaveData(m_percentFillAnimationBase.Expression);
            }

            if (this.m_minValExpressionEdit != null)
            {
                this.m_minValExpressionEdit.SaveData(m_percentFillAnimationBase.ValueMin);
            }

            if (this.m_maxValExpressionEdit != null)
            {
                this.m_maxValExpressionEdit.SaveData(m_percentFillAnimationBase.ValueMax);
            }

            if (this.m_minPercentExpressionEdit != null)
            {
                this.m_minPercentExpressionEdit.SaveData(m_percentFillAnimationBase.PercentMin);
            }

            if (this.m_maxPercentExpressionEdit != null)
            {
                this.m_maxPercentExpressionEdit.SaveData(m_percentFillAnimationBase.PercentMax);
            }

            return;   
        }

        /// <summary>
        /// Get graphic element attributes.
        /// </summary>
        /// <param name="graphicElement">graphicElement instance.</param>
        public override void LoadGraphicElementData(aaGraphicElement graphicElement)
        {
            // A null element leaves every control unchanged.
            if (graphicElement != null)
            {
                // Set direction
                if (m_animationType == aaAnimationType.PercentFillHorzLinear)
                {
                    // The right radio button stands for Right in a horizontal fill and for Top in
                    // a vertical one. For example, a vertical element with VerticalDirection Top
                    // checks the right button, and one with Bottom checks the left button.
                    m_rightRadioButton.Checked = graphicElement.FillStyleData.HorizontalDirection == aaHorizontalDirection.Right;
                }
                else
                {
                    m_rightRadioButton.Checked = graphicElement.FillStyleData.VerticalDirection == aaVerticalDirection.Top; 
                }
                // Clearing the right button does not check the left one by itself, so the left
                // button is always set as the opposite explicitly.
                m_leftRadioButton.Checked = !m_rightRadioButton.Checked;

                // set graphic or screen fill style orientation
                m_graphicRadioButton.Checked = graphicElement.FillStyleData.FillOrientation == aaFillOrientation.FillGraphic;
                // As with direction, the screen button is set explicitly as the opposite of the
                // graphic button.
                m_screenRadioButton.Checked = !m_graphicRadioButton.Checked;

                // if this element is containtained in a Named Style then initialize the fill color button
                // depending on which color selection the named style is using.
                if (graphicElement.MergedNamedStyleFillColor != null)
                {
                    // A named style's merged fill color takes precedence over the element's own
                    // fill style for the button.
                    this.m_fillColorButton.FillStyle = graphicElement.MergedNamedStyleFillColor;
                }
                else
                {
                    this.m_fillColorButton.FillStyle = graphicElement.FillStyleData.FillStyle;
                } 

                // unfilled color not bound to a named style
                this.m_unfilledColorButton.FillStyle = graphicElement.FillStyleData.UnfilledStyle;

                if (graphicElement != null)
                {					
					// The fill button is disabled when the element style enforces its fill color.
					// SaveGraphicElementData then skips writing the fill style, and
					// FillColor_MouseMove shows the disabled help text.
					this.m_fillColorButton.Enabled = !graphicElement.IsElementStyleFillColorEnforced;
                }

                if (m_percentFillPreviewControl != null)
                {
                    // Set the direction based on the child control's "checked" state
                    if (m_rightRadioButton.Checked)
                    {
                        // The preview only takes horizontal directions, so in a vertical fill Top
                        // is shown as Right and Bottom as Left.
                        m_percentFillPreviewControl.FillDirection = aaHorizontalDirection.Right;
                    }
                    else
                    {
                        m_percentFillPreviewControl.FillDirection = aaHorizontalDirection.Left;
                    }

                    // The preview shows the element's own FillStyle, not a named style color given
                    // to the fill button above, and it receives clones rather than the element's
                    // instances.
                    m_percentFillPreviewControl.FillStyle = graphicElement.FillStyleData.FillStyle.Clone();
                    m_percentFillPreviewControl.UnFilledStyle = graphicElement.FillStyleData.UnfilledStyle.Clone();                   
                }
            }
        }

        /// <summary>
        ///Set graphic element attributes.
        /// </summary>
        /// <param name="graphicElement">instance of graphicElement.</param>
        public override void SaveGraphicElementData(aaGraphicElement graphicElement)
        {
            if (graphicElement != null)
            {
                // Only the axis that matches m_animationType is written: Right or Left for a
                // horizontal fill, Top or Bottom otherwise. The element's other direction property
                // is left as it was.
                if (m_animationType == aaAnimationType.PercentFillHorzLinear)
                {
                    if (m_rightRadioButton.Checked)
                    {
                        graphicElement.FillStyleData.HorizontalDirection = aaHorizontalDirection.Right;
                    }
                    else
                    {
                        graphicElement.FillStyleData.HorizontalDirection = aaHorizontalDirection.Left;
                    }
                }
                else
                {
                    if (m_rightRadioButton.Checked)
                    {
                        graphicElement.FillStyleData.VerticalDirection = aaVerticalDirection.Top;
                    }
                    else
                    {
                        graphicElement.FillStyleData.VerticalDirection = aaVerticalDirection.Bottom;
                    }
                }
                
                // Orientation is saved from the graphic button alone.
                if (m_graphicRadioButton.Checked)
                {
                    graphicElement.FillStyleData.FillOrientation = aaFillOrientation.FillGraphic;
                }
                else
                {
                    graphicElement.FillStyleData.FillOrientation = aaFillOrientation.FillObject;
                }

                // save the fill style if enabled (it will be disabled on elements in named styles
                // where the fill color is selected from the current fill tab)
                if (this.m_fillColorButton.Enabled)
                {
                    // When the button is disabled because a style enforces the fill color, the
                    // element's fill style is left untouched; the unfilled style is always
                    // written.
                    graphicElement.FillStyleData.FillStyle = this.m_fillColorButton.FillStyle.Clone();
                }

                // save the unfilled style
                graphicElement.FillStyleData.UnfilledStyle = this.m_unfilledColorButton.FillStyle.Clone();
            }
        }

        /// <summary>
        /// Refreshes the error display of the main expression editor and of all four min and max
        /// editors, skipping any that is null.
        /// </summary>
        public override void UpdateErrorStatus()
        {
            // See if there is an ExpressionEditor in the control, if so update its error status.
            if (this.m_expressionEdit != null)
            {
                this.m_expressionEdit.UpdateErrorStatus();
            }

            if (this.m_minValExpressionEdit != null)
            {
                this.m_minValExpressionEdit.UpdateErrorStatus();
            }

            if (this.m_maxValExpressionEdit != null)
            {
                this.m_maxValExpressionEdit.UpdateErrorStatus();
            }

            if (this.m_minPercentExpressionEdit != null)
            {
                this.m_minPercentExpressionEdit.UpdateErrorStatus();
            }

            if (this.m_maxPercentExpressionEdit != null)
            {
                this.m_maxPercentExpressionEdit.UpdateErrorStatus();
            }


        }

        /// <summary>
        /// Runs when the right button is checked and when it is unchecked, so it covers every left
        /// or right switch. It updates the preview direction with the same mapping as
        /// LoadGraphicElementData and asks the editor to update its animation description.
        /// </summary>
        private void m_rightRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (m_percentFillPreviewControl != null)
            {
                // Set the direction based on the child control's "checked" state
                if (m_rightRadioButton.Checked)
                {
                    m_percentFillPreviewControl.FillDirection = aaHorizontalDirection.Right;
                }
                else
                {
                    m_percentFillPreviewControl.FillDirection = aaHorizontalDirection.Left;
                }
            }

            if (m_animationEditor != null)
            {
                m_animationEditor.UpdateAnimationDescription();
            }
        }

        /// <summary>
        /// Gives the preview a clone of the button's style rather than the button's own instance.
        /// </summary>
        private void m_unfilledColorButton_FillStyleChanged(object sender, aaStyleChangedEventArgs e)
        {
            if (m_percentFillPreviewControl != null)
            {
                m_percentFillPreviewControl.UnFilledStyle =
                                     m_unfilledColorButton.FillStyle.Clone();
            }
        }

        /// <summary>
        /// Same as the unfilled handler, for the fill style.
        /// </summary>
        private void m_fillColorButton_FillStyleChanged(object sender, aaStyleChangedEventArgs e)
        {
            if (m_percentFillPreviewControl != null)
            {
                m_percentFillPreviewControl.FillStyle =
                                    m_fillColorButton.FillStyle.Clone();
            }
        }

        /// <summary>
        /// Update display when the Value Min expression edit changes.
        /// </summary>
        private void m_minValExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            // Try and validate the expression
            ValidateExpression();
            
            // If the Val Min expression is good we need to 
            // call UpdateMin and UpdateMax because it means 
            // we need to update the preview.
            UpdateMax(true);
            // Validation runs first, ahead of UpdateMax and UpdateMin, which read the HasError
            // flags of the animation's expressions. Both sides are refreshed because each one sets
            // the preview's Enabled from the other side's Show flag. After both calls, Enabled is
            // true only when ShowMin and ShowMax are both true, whichever order the calls run in.
            UpdateMin(true);
        }

        /// <summary>
        /// Update display when the Value Max expression edit changes.
        /// </summary>
        private void m_maxValExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            // Try and validate the expression
            ValidateExpression();

            // If the Val Max expression is good then we need to 
            // call UpdateMin and UpdateMax because it means 
            // we need to update the preview.
            UpdateMin(true);
            // Same steps as the value min handler with the two calls in the other order; ShowMin,
            // ShowMax and Enabled end the same either way.
            UpdateMax(true);
        }

        /// <summary>
        /// Update display when the min percent expression edit changes.
        /// </summary>
        private void m_minPercentExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            // Try and validate the expression
            ValidateExpression();

            // Regardless of whether this is good the min section of 
            // the preview will be drawn more or less.
            UpdateMax(true);
            // Identical to the value min handler; a percent change affects the same preview
            // markers.
            UpdateMin(true);

        }

        /// <summary>
        /// Update display when the max percent expression edit changes.
        /// </summary>
        private void m_maxPercentExpressionEdit_ExpressionChanged(object sender, ExpressionChangedEventArgs e)
        {
            // Try and validate the expression
            ValidateExpression();

            // Regardless of whether this is good the max section of 
            // the preview will be drawn more or less.
            UpdateMin(true);
            // Identical to the value max handler, for the max percent editor.
            UpdateMax(true);
        }



        /// <summary>
        /// Set screen fill orientation
        /// </summary>
        private void m_screenPictureBox_Click(object sender, EventArgs e)
        {
            // Checking the screen button clears the graphic one, because both sit in panel4.
            m_screenRadioButton.Checked = true;
        }

        /// <summary>
        /// Set graphic fill orientation
        /// </summary>
        private void m_graphicPictureBox_Click(object sender, EventArgs e)
        {
            // Checking the graphic button clears the screen one in the same way.
            m_graphicRadioButton.Checked = true;
        }

        /// <summary>
        /// Handle a mouse move event to show the help text for the disabled fill color button
        /// The color buttons receive mouse over events so we don't create a whole panel 
        /// for mouse over handling
        /// </summary>
        private void FillColor_MouseMove(object sender, MouseEventArgs e)
        {
            // The help is only shown while the fill button is disabled; an enabled button keeps
            // the normal tooltip set in the constructor.
            if (m_fillColorButton.Enabled == false)
            {
                // MouseMove supplies panel2 client coordinates, which is what GetChildAtPoint
                // expects, and the result is null over empty panel area.
                Control childControl = this.panel2.GetChildAtPoint(e.Location);
                if (childControl != null)
                {
                    // toolTipShown stops the text from being shown again on every mouse move while
                    // the pointer stays over the button.
                    if ((childControl == m_fillColorButton) && (toolTipShown == false))
                    {
                        string helpText = aaGraphicEditorResource.GetString("PercentFill.ColorButtons.DisabledHelpText");
                        m_toolTip.Show(helpText, m_fillColorButton, m_fillColorButton.Width, m_fillColorButton.Height);
                        toolTipShown = true;
                    }
                }
                else
                {
                    // The text is hidden only when the pointer reaches empty panel area. Moving
                    // onto another child control leaves it showing and the flag set.
                    m_toolTip.Hide(m_fillColorButton);
                    toolTipShown = false;
                }
            }
        }

		/// <summary>
		/// Initialize the preview control</summary>
		private void InitializePreview()
		{
			// Without a preview control there is nothing to set up.
			if (m_percentFillPreviewControl != null)
			{
				// bMin and bMax record which side parsed successfully; a side that fails stays
				// hidden instead of raising an error.
				bool bMin = false, bMax = false;

				// Initialize Min with the values from the textboxes
				// Just don't enable the Min control if something goes wrong
				float perMin = 0.0f, perMax = 0.0f;
				// Any parse failure, such as empty text, non-numeric text or an expression that is
				// a reference rather than a number, goes to the empty catch and leaves bMin false.
				try
				{
                    m_percentFillPreviewControl.Min = float.Parse(m_minValExpressionEdit.Expression, ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO);
					// The percent text is a whole percentage, so the text 25 becomes 0.25.
					perMin = float.Parse(m_minPercentExpressionEdit.Expression, ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO) / 100.0f;
					if (perMin >= 0.0f && perMin <= 100.0f)
					{
						m_percentFillPreviewControl.MinPercent = perMin;
						bMin = true;
					}
				}
				catch { }

				try
				{
					m_percentFillPreviewControl.Max = float.Parse(m_maxValExpressionEdit.Expression, ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO);
                    // As for min, the text 75 becomes 0.75; Max is already set before this parse
                    // can fail.
                    perMax = float.Parse(m_maxPercentExpressionEdit.Expression, ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO) / 100.0f;
					if (perMax >= 0.0f && perMax <= 100.0f)
					{
						m_percentFillPreviewControl.MaxPercent = perMax;
						bMax = true;
					}
				}
				catch { }
		
				// The Show flags come from the parse results first and are cleared below if the
				// range is rejected.
				m_percentFillPreviewControl.ShowMin = bMin;
				m_percentFillPreviewControl.ShowMax = bMax;

				if (bMin && bMax)
				{
                    // Max must lie strictly above min. With percents 20 and 80 (0.2 and 0.8) the
                    // preview is enabled; with 80 and 20, or with equal values, both markers are
                    // hidden and the preview is disabled.
                    if (perMax > perMin)
					{
						m_percentFillPreviewControl.Enabled = true;
					}
					else
					{
						m_percentFillPreviewControl.ShowMin = false;
						m_percentFillPreviewControl.ShowMax = false;
						m_percentFillPreviewControl.Enabled = false;
					}
				}
				else
				{
					// If either side failed to parse, the preview is disabled, while the side that
					// did parse keeps its marker.
					m_percentFillPreviewControl.Enabled = false;
				}

                // Update user control readonly status depends on the status
                if (m_animationEditor.IsReadOnly)
                {
                    m_percentFillPreviewControl.Enabled = false;
                }
			}
		}

        /// <summary>
        /// Validate the current animation, so the user can see whether the expression has an error.
        /// </summary>
        private void ValidateExpression()
        {
            // Does nothing until Initialize has stored an editor.
            if (m_AnimationEditor != null)
            {
                m_AnimationEditor.ValidateCurrentAnimation();
            }
        }

        /// <summary>
        /// Update the data in the control when the Min parameters (Value Min/Percent) change or are checked
        /// </summary>
        private void UpdateMin(bool bChecked)
        {
            // Update or invalidate cached data
            bool bUpdate = false;
            // bValidate starts true, so when bChecked is false or no animation is set, the text is
            // parsed without any check.
            bool bValidate = true;
            if (bChecked)
            {
                if (m_percentFillAnimationBase != null)
                {
                    // The expression (or some component of it) must be an internal reference to allow 
                    // dynamic update
                    if (m_percentFillAnimationBase.ValueMin.ExpressionType != aaExpressionType.AttributeReference ||
                        m_percentFillAnimationBase.PercentMin.ExpressionType != aaExpressionType.AttributeReference ||
                        m_percentFillAnimationBase.ValueMin.HasError ||
                        m_percentFillAnimationBase.PercentMin.HasError)
                    {
                        bValidate = false;
                    }
                }
            }

            // Update the preview
            if (m_percentFillPreviewControl != null)
            {
                if (bValidate)
                {
                    // Min is the raw value and MinPercent is the text divided by 100. Min is
                    // assigned before the percent parse, so a failing percent can leave a new Min
                    // beside the old MinPercent while bUpdate stays false.
                    try
                    {
                        m_percentFillPreviewControl.Min = float.Parse(m_minValExpressionEdit.Expression,
                                                                      ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO);
                        m_percentFillPreviewControl.MinPercent = float.Parse(m_minPercentExpressionEdit.Expression,
                                                                             ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO) / 100;
                        bUpdate = true;
                    }
                    catch { }
                }

                // On success the min marker is shown, but the preview is enabled only if the max
                // marker is shown too. On failure both the marker and the preview are turned off.
                if (bUpdate)
                {
                    m_percentFillPreviewControl.ShowMin = true;
                    m_percentFillPreviewControl.Enabled = m_percentFillPreviewControl.ShowMax;
                }
                else
                {
                    m_percentFillPreviewControl.ShowMin = false;
                    m_percentFillPreviewControl.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Update the data in the control when the Max parameters (Value Max/Percent) change or are checked
        /// </summary>
        private void UpdateMax(bool bChecked)
        {
            // Update or invalidate cached data
            bool bUpdate = false;
            // Mirrors UpdateMin for ValueMax and PercentMax.
            bool bValidate = true;
            if (bChecked)
            {
                if (m_percentFillAnimationBase != null)
                {
                    // The expression (or some component of it) must be an internal reference to allow 
                    // dynamic update
                    if (m_percentFillAnimationBase.ValueMax.ExpressionType != aaExpressionType.AttributeReference ||
                        m_percentFillAnimationBase.PercentMax.ExpressionType != aaExpressionType.AttributeReference ||
                        m_percentFillAnimationBase.ValueMax.HasError ||
                        m_percentFillAnimationBase.PercentMax.HasError)
                    {
                        bValidate = false;
                    }
                }
            }

            // Update the preview
            if (m_percentFillPreviewControl != null)
            {
                if (bValidate)
                {
                    try
                    {
                        // As in UpdateMin, Max is set before MaxPercent, so a failing percent
                        // parse can leave a new Max beside the old MaxPercent.
                        m_percentFillPreviewControl.Max = float.Parse(m_maxValExpressionEdit.Expression,
                                                  ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO);
                        m_percentFillPreviewControl.MaxPercent = float.Parse(m_maxPercentExpressionEdit.Expression,
                                                      ElleLix.Visualization.GraphicLibrary.aaData.NUMBER_INFO) / 100;
                        bUpdate = true;
                    }
                    catch
                    {
                    }
                }

                // ShowMax is set and Enabled follows ShowMin, so the preview becomes enabled once
                // both sides have succeeded.
                if (bUpdate)
                {
                    m_percentFillPreviewControl.ShowMax = true;
                    m_percentFillPreviewControl.Enabled = m_percentFillPreviewControl.ShowMin;
                }
                else
                {
                    m_percentFillPreviewControl.ShowMax = false;
                    m_percentFillPreviewControl.Enabled = false;
                }
            }
        }

        #region Overridden Dispose Code
		/// <summary>
		/// Dispose method
		/// </summary>
		/// <param name="disposing">disposing flag</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is released and the panel2 mouse handler detached only on an
			// explicit Dispose call.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
                    panel2.MouseMove -= new MouseEventHandler(FillColor_MouseMove);
                }
            }

            // Both color buttons are disposed and their fields cleared here, before the base class
            // disposes the rest.
            if (m_fillColorButton != null)
			{
				m_fillColorButton.Dispose();
				m_fillColorButton = null;
			}
			if (m_unfilledColorButton != null)
			{
				m_unfilledColorButton.Dispose();
				m_unfilledColorButton = null;
			}

            GC.SuppressFinalize(this);
			// The base Dispose runs last, after this class has released its own fields.
			base.Dispose( disposing );
		}

        #endregion

        #region - Windows Form Designer generated code -

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaPercentFillLinearControl));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.m_minPercentExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.label6 = new System.Windows.Forms.Label();
            this.m_maxPercentExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_minValExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.m_maxValExpressionEdit = new ElleLix.Visualization.AnimationEditor.aaExpressionEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_unfilledColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_fillColorButton = new ElleLix.Visualization.GraphicEditor.ColorPicker.aaColorButton();
            this.m_screenPictureBox = new System.Windows.Forms.PictureBox();
            this.m_graphicPictureBox = new System.Windows.Forms.PictureBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.m_screenRadioButton = new System.Windows.Forms.RadioButton();
            this.m_graphicRadioButton = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.m_leftRadioButton = new System.Windows.Forms.RadioButton();
            this.m_rightRadioButton = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label13 = new System.Windows.Forms.Label();
            this.m_percentFillPreviewControl = new ElleLix.Visualization.AnimationEditor.aaPercentFillPreviewControl();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.m_bottomHostPanel.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_screenPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_graphicPictureBox)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_bottomHostPanel
            // 
            this.m_bottomHostPanel.Controls.Add(this.tableLayoutPanel1);
            this.m_bottomHostPanel.Controls.SetChildIndex(this.tableLayoutPanel1, 0);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.label4, 1, 4);
            this.tableLayoutPanel1.Controls.Add(this.label5, 1, 5);
            this.tableLayoutPanel1.Controls.Add(this.m_minPercentExpressionEdit, 2, 5);
            this.tableLayoutPanel1.Controls.Add(this.label6, 1, 7);
            this.tableLayoutPanel1.Controls.Add(this.m_maxPercentExpressionEdit, 2, 7);
            this.tableLayoutPanel1.Controls.Add(this.m_minValExpressionEdit, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.m_maxValExpressionEdit, 2, 3);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 8);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(0, 270);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // m_minPercentExpressionEdit
            // 
            this.m_minPercentExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_minPercentExpressionEdit, "m_minPercentExpressionEdit");
            this.m_minPercentExpressionEdit.Expression = "";
            this.m_minPercentExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_minPercentExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_minPercentExpressionEdit.Name = "m_minPercentExpressionEdit";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // m_maxPercentExpressionEdit
            // 
            this.m_maxPercentExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_maxPercentExpressionEdit, "m_maxPercentExpressionEdit");
            this.m_maxPercentExpressionEdit.Expression = "";
            this.m_maxPercentExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_maxPercentExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_maxPercentExpressionEdit.Name = "m_maxPercentExpressionEdit";
            // 
            // m_minValExpressionEdit
            // 
            this.m_minValExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_minValExpressionEdit, "m_minValExpressionEdit");
            this.m_minValExpressionEdit.Expression = "";
            this.m_minValExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_minValExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_minValExpressionEdit.Name = "m_minValExpressionEdit";
            // 
            // m_maxValExpressionEdit
            // 
            this.m_maxValExpressionEdit.AttributeFilterType = ElleLix.Visualization.AnimationEditor.aaAttributeFilterType.All;
            resources.ApplyResources(this.m_maxValExpressionEdit, "m_maxValExpressionEdit");
            this.m_maxValExpressionEdit.Expression = "";
            this.m_maxValExpressionEdit.ExpressionEditType = ElleLix.Visualization.AnimationEditor.aaExpressionEditType.Expression;
            this.m_maxValExpressionEdit.MinimumSize = new System.Drawing.Size(30, 24);
            this.m_maxValExpressionEdit.Name = "m_maxValExpressionEdit";
            // 
            // panel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.panel1, 4);
            this.panel1.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel3, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.pictureBox1, 1, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_unfilledColorButton);
            this.panel2.Controls.Add(this.m_fillColorButton);
            this.panel2.Controls.Add(this.m_screenPictureBox);
            this.panel2.Controls.Add(this.m_graphicPictureBox);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.label12);
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.label11);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label9);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // m_unfilledColorButton
            // 
            this.m_unfilledColorButton.BackColor = System.Drawing.Color.White;
            this.m_unfilledColorButton.CellPreview = false;
            this.m_unfilledColorButton.Color = System.Drawing.Color.Empty;
            this.m_unfilledColorButton.ColorOnly = true;
            this.m_unfilledColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_unfilledColorButton.DrawBorderAllways = true;
            this.m_unfilledColorButton.EnablePreview = true;
            this.m_unfilledColorButton.FillStyle = null;
            this.m_unfilledColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_unfilledColorButton.Hover = false;
            this.m_unfilledColorButton.Image = null;
            resources.ApplyResources(this.m_unfilledColorButton, "m_unfilledColorButton");
            this.m_unfilledColorButton.Name = "m_unfilledColorButton";
            this.m_unfilledColorButton.ReadOnly = false;
            this.m_unfilledColorButton.Selected = false;
            this.m_unfilledColorButton.ShowTransparency = false;
            // 
            // m_fillColorButton
            // 
            this.m_fillColorButton.BackColor = System.Drawing.Color.White;
            this.m_fillColorButton.CellPreview = false;
            this.m_fillColorButton.Color = System.Drawing.Color.Empty;
            this.m_fillColorButton.ColorOnly = true;
            this.m_fillColorButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.m_fillColorButton.DrawBorderAllways = true;
            this.m_fillColorButton.EnablePreview = true;
            this.m_fillColorButton.FillStyle = null;
            this.m_fillColorButton.FillStyleChange = ElleLix.Visualization.GraphicEditor.aaFillStyleChangeType.Fill;
            this.m_fillColorButton.Hover = false;
            this.m_fillColorButton.Image = null;
            resources.ApplyResources(this.m_fillColorButton, "m_fillColorButton");
            this.m_fillColorButton.Name = "m_fillColorButton";
            this.m_fillColorButton.ReadOnly = false;
            this.m_fillColorButton.Selected = false;
            this.m_fillColorButton.ShowTransparency = false;
            // 
            // m_screenPictureBox
            // 
            this.m_screenPictureBox.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.relativetoscreen_horz_32x32;
            resources.ApplyResources(this.m_screenPictureBox, "m_screenPictureBox");
            this.m_screenPictureBox.Name = "m_screenPictureBox";
            this.m_screenPictureBox.TabStop = false;
            // 
            // m_graphicPictureBox
            // 
            this.m_graphicPictureBox.Image = global::ElleLix.Visualization.GraphicEditor.Properties.Resources.relativetographic_horz_32x32;
            resources.ApplyResources(this.m_graphicPictureBox, "m_graphicPictureBox");
            this.m_graphicPictureBox.Name = "m_graphicPictureBox";
            this.m_graphicPictureBox.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.m_screenRadioButton);
            this.panel4.Controls.Add(this.m_graphicRadioButton);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // m_screenRadioButton
            // 
            resources.ApplyResources(this.m_screenRadioButton, "m_screenRadioButton");
            this.m_screenRadioButton.Name = "m_screenRadioButton";
            this.m_screenRadioButton.TabStop = true;
            this.m_screenRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_graphicRadioButton
            // 
            resources.ApplyResources(this.m_graphicRadioButton, "m_graphicRadioButton");
            this.m_graphicRadioButton.Name = "m_graphicRadioButton";
            this.m_graphicRadioButton.TabStop = true;
            this.m_graphicRadioButton.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.m_leftRadioButton);
            this.panel5.Controls.Add(this.m_rightRadioButton);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // m_leftRadioButton
            // 
            resources.ApplyResources(this.m_leftRadioButton, "m_leftRadioButton");
            this.m_leftRadioButton.Name = "m_leftRadioButton";
            this.m_leftRadioButton.TabStop = true;
            this.m_leftRadioButton.UseVisualStyleBackColor = true;
            // 
            // m_rightRadioButton
            // 
            resources.ApplyResources(this.m_rightRadioButton, "m_rightRadioButton");
            this.m_rightRadioButton.Name = "m_rightRadioButton";
            this.m_rightRadioButton.TabStop = true;
            this.m_rightRadioButton.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.label13);
            this.panel3.Controls.Add(this.m_percentFillPreviewControl);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // m_percentFillPreviewControl
            // 
            resources.ApplyResources(this.m_percentFillPreviewControl, "m_percentFillPreviewControl");
            this.m_percentFillPreviewControl.Name = "m_percentFillPreviewControl";
            this.m_percentFillPreviewControl.ShowMax = false;
            this.m_percentFillPreviewControl.ShowMin = false;
            this.m_percentFillPreviewControl.ViewOrientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(64)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // aaPercentFillLinearControl
            // 
            this.Name = "aaPercentFillLinearControl";
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.m_bottomHostPanel.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_screenPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_graphicPictureBox)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }



    #endregion
}
