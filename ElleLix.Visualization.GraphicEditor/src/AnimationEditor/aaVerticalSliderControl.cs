using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Editor control for the vertical slider animation.
	/// </summary>
	public class aaVerticalSliderControl : aaSliderBaseControl
	{
		private System.ComponentModel.IContainer components;
		private ElleLix.Visualization.AnimationEditor.aaSliderPreviewControl aaSliderPreviewControl;
		private System.Windows.Forms.Label PreviewValue_Label;
		private System.Windows.Forms.Label MinValue_label;
		private System.Windows.Forms.Label MaxMovement_label;
		private System.Windows.Forms.Label MinMovement_label;
		private System.Windows.Forms.Label MaxValue_label;
		private System.Windows.Forms.Label ValueName_label;
		private System.Windows.Forms.Label MovementName_label;
		private System.Windows.Forms.Panel Preview_panel;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private ElleLix.Visualization.GraphicLibrary.aaGraphicElement m_GraphicElement;
		private aaSliderVerticalPagePreferences m_SliderVerticalPagePreference;

		public aaVerticalSliderControl() : base()
		{
		
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			//Monior changes to the top value Expression
			this.m_topValueExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.topValueExpressionEdit_Changed);
			//Monior changes to the bottom value Expression
			this.m_bottomValueExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.bottomValueExpressionEdit_Changed);
			//Monior changes to the up move Expression
			this.m_upMoveExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.upMoveExpressionEdit_Changed);
			//Monior changes to the down move Expression
			this.m_downMoveExpressionEdit.ExpressionChanged += new ExpressionChangedEventHandler(this.downMoveExpressionEdit_Changed);

			// Replaces the horizontal no-move cursor that the preview control sets in its own
			// designer code.
			aaSliderPreviewControl.SlideCursor = Cursors.NoMoveVert;
			m_toolTip.SetToolTip(aaSliderPreviewControl.PreviewTrackBar, aaGraphicEditorResource.GetString("Preview.TrackBar.HelpText"));

			// move the render points label to line up with the track bar
			Point locationPoint = this.PreviewValue_Label.Location;
			// Runs after InitializeComponent, so the 4-pixel shift is applied on top of the
			// resource layout rather than being overwritten by it.
			locationPoint.X -= 4;
			this.PreviewValue_Label.Location = locationPoint;

			this.Load += new EventHandler(aaVerticalSliderControl_Load);
		}
		

		private void aaVerticalSliderControl_Load(object sender, EventArgs e)
		{
		
			if (this.m_animation != null)
			{
				this.m_GraphicElement = m_animation.GraphicElement;
				if (this.m_GraphicElement != null)
					if (m_GraphicElement.SharedAmbientData != null)
					{
						// Preferences live in the element's SharedAmbientData under a fixed key.
						// The first page to find none creates and stores an instance, so later
						// reads share that object.
						this.m_SliderVerticalPagePreference = m_GraphicElement.SharedAmbientData.GetData(aaSharedAmbientData.aaSharedDataKey.SliderVerticalPagePreferences) as aaSliderVerticalPagePreferences;
						if (m_SliderVerticalPagePreference == null)
						{
							this.m_SliderVerticalPagePreference = new aaSliderVerticalPagePreferences();
							if (m_SliderVerticalPagePreference != null)
								m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.SliderVerticalPagePreferences, m_SliderVerticalPagePreference);
						}
					}
			}
		
		
		}

		/// <summary>
		/// Load the settings from the existing Slider animation of the graphic object to be showed in the UI.
		/// </summary>
		public override void LoadData()
		{
			
			base.LoadData();

			//Initialize the Slider Preview control
			if (m_SliderAnimationBase != null)
			{
				aaSliderPreviewControl.Initialize(m_SliderAnimationBase, 
									  PreviewValue_Label,
									  MinMovement_label, 
									  MaxMovement_label,
									  MinValue_label, 
									  MaxValue_label);
			}

			// A read-only editor keeps the preview visible but disables the preview panel, so the
			// bar cannot be dragged.
			if (this.m_animationEditor != null)
				if (this.m_animationEditor.IsReadOnly)
				{
					Preview_panel.Enabled = false;
					PreviewValue_Label.Enabled = false;
				}

			//Restore the stored splitter distance
			if (m_SliderVerticalPagePreference != null)
			{
				
				int iSplitterDistance = m_SliderVerticalPagePreference.SplitDistance;						
				// Only positive distances are applied, so a zero or negative value keeps the
				// designer's splitter position.
				if (iSplitterDistance > 0)
				{
					try
					{
						// SplitterDistance throws when the value does not fit the current panel
						// minimum sizes; the error is logged and the default position is kept.
						m_splitContainer.SplitterDistance = iSplitterDistance;
					}
					catch (System.Exception exc)
					{
						String strError = String.Format("Error: Slider Vertical animation session variable settings failed for the following reason: '{0}'", exc.ToString());
						Logger.LogError(strError);
					}
				}
			}
		}

		/// <summary>
		/// Call wizard ok function
		/// Save the properties from the UI to get the correct output from the reference sample code.
		/// </summary>
		public override void SaveData()
		{
          
            // Without a slider animation nothing is saved, including the base settings.
            if (this.m_SliderAnimationBase == null) 
                return;

            base.SaveData();
            
           
            // set Slider type to Vertical
            this.m_SliderAnimationBase.SliderType = aaSliderType.Vertical;
                     
            // The radio buttons are checked in order top, middle, bottom and the first one checked
            // wins; if none is checked the anchor is NotDefined.
            if  (this.m_radioButtonTop.Checked == true)
            {                
                this.m_SliderAnimationBase.CursorAnchor = aaSliderCursorAnchorType.Start;
            }
            else
                if (this.m_radioButtonMiddle.Checked == true)
            {            
                this.m_SliderAnimationBase.CursorAnchor = aaSliderCursorAnchorType.Center;
            }
            else
                if (this.m_radioButtonBottom.Checked == true)
            {                
                this.m_SliderAnimationBase.CursorAnchor = aaSliderCursorAnchorType.End;
            }
            else
            {
                // set the cursor anchor to not defined if none is selected
                this.m_SliderAnimationBase.CursorAnchor = aaSliderCursorAnchorType.NotDefined;
            }
        }

		public override void SaveVariables()
		{
			if (this.m_GraphicElement != null)
				if (this.m_GraphicElement.SharedAmbientData != null)
				{
					if (m_SliderVerticalPagePreference == null)
						m_SliderVerticalPagePreference = new aaSliderVerticalPagePreferences();

					if (m_SliderVerticalPagePreference != null)
					{
						// The preference object is stored first and its splitter distance is
						// updated afterwards.
						m_GraphicElement.SharedAmbientData.SetData(aaSharedAmbientData.aaSharedDataKey.SliderVerticalPagePreferences, m_SliderVerticalPagePreference);
					
						m_SliderVerticalPagePreference.SplitDistance = this.m_splitContainer.SplitterDistance;
					}
				}

		}

		 /// <summary>
		/// Called when bottom value expression is changed.
		/// </summary>
		/// <param name="sender">The object which triggered the event.</param>
		/// <param name="e">Argument specifying the expression which was changed and its status.</param>
		private void bottomValueExpressionEdit_Changed(object sender, ExpressionChangedEventArgs e)
		{
			// All four expression editors route to the same validation, so any edit refreshes the
			// whole preview.
			ValidatePreviewControl();
		}


				 /// <summary>
		/// Called when top value expression is changed.
		/// </summary>
		/// <param name="sender">The object which triggered the event.</param>
		/// <param name="e">Argument specifying the expression which was changed and its status.</param>
		private void topValueExpressionEdit_Changed(object sender, ExpressionChangedEventArgs e)
		{
			ValidatePreviewControl();
		}

		 /// <summary>
		/// Called when up move expression is changed.
		/// </summary>
		/// <param name="sender">The object which triggered the event.</param>
		/// <param name="e">Argument specifying the expression which was changed and its status.</param>
		private void upMoveExpressionEdit_Changed(object sender, ExpressionChangedEventArgs e)
		{
			ValidatePreviewControl();
		}

		 /// <summary>
		/// Called when down move expression is changed.
		/// </summary>
		/// <param name="sender">The object which triggered the event.</param>
		/// <param name="e">Argument specifying the expression which was changed and its status.</param>
		private void downMoveExpressionEdit_Changed(object sender, ExpressionChangedEventArgs e)
		{
			ValidatePreviewControl();
		}

	    /// <summary>
		/// Validate the dynamic expression to enable the slider preview
		/// </summary>
		private void ValidatePreviewControl()
		{
			if (this.m_AnimationEditor != null)
			{
				this.m_AnimationEditor.ValidateCurrentAnimation();
			}		
			// Passes true so that any non-constant expression disables the live preview; this runs
			// after the editor has validated the current animation.
			this.aaSliderPreviewControl.ValidateSliderExpressions(true);
			
		}


        #region Windows Forms Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaVerticalSliderControl));
            this.aaSliderPreviewControl = new ElleLix.Visualization.AnimationEditor.aaSliderPreviewControl();
            this.PreviewValue_Label = new System.Windows.Forms.Label();
            this.MinValue_label = new System.Windows.Forms.Label();
            this.MaxValue_label = new System.Windows.Forms.Label();
            this.MinMovement_label = new System.Windows.Forms.Label();
            this.MaxMovement_label = new System.Windows.Forms.Label();
            this.MovementName_label = new System.Windows.Forms.Label();
            this.ValueName_label = new System.Windows.Forms.Label();
            this.Preview_panel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.HorizontalPreview_panel.SuspendLayout();
            this.m_splitContainer.Panel1.SuspendLayout();
            this.m_splitContainer.Panel2.SuspendLayout();
            this.m_splitContainer.SuspendLayout();
            this.m_topHostPanel.SuspendLayout();
            this.Preview_panel.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_radioButtonBottom
            // 
            resources.ApplyResources(this.m_radioButtonBottom, "m_radioButtonBottom");
            // 
            // m_radioButtonTop
            // 
            resources.ApplyResources(this.m_radioButtonTop, "m_radioButtonTop");
            // 
            // m_controlLabel1
            // 
            resources.ApplyResources(this.m_controlLabel1, "m_controlLabel1");
            // 
            // m_labelControl1
            // 
            resources.ApplyResources(this.m_labelControl1, "m_labelControl1");
            // 
            // m_labelControl3
            // 
            resources.ApplyResources(this.m_labelControl3, "m_labelControl3");
            // 
            // m_labelControl4
            // 
            resources.ApplyResources(this.m_labelControl4, "m_labelControl4");
            // 
            // HorizontalPreview_panel
            // 
            this.HorizontalPreview_panel.Controls.Add(this.Preview_panel);
            this.HorizontalPreview_panel.Controls.Add(this.PreviewValue_Label);
            resources.ApplyResources(this.HorizontalPreview_panel, "HorizontalPreview_panel");
            this.HorizontalPreview_panel.Controls.SetChildIndex(this.PreviewValue_Label, 0);
            this.HorizontalPreview_panel.Controls.SetChildIndex(this.Preview_panel, 0);
            // 
            // aaSliderPreviewControl
            // 
            resources.ApplyResources(this.aaSliderPreviewControl, "aaSliderPreviewControl");
            this.aaSliderPreviewControl.Name = "aaSliderPreviewControl";
            this.aaSliderPreviewControl.SliderOrientation = System.Windows.Forms.Orientation.Vertical;
            this.aaSliderPreviewControl.SliderSize = new System.Drawing.Size(45, 100);
            // 
            // PreviewValue_Label
            // 
            resources.ApplyResources(this.PreviewValue_Label, "PreviewValue_Label");
            this.PreviewValue_Label.Name = "PreviewValue_Label";
            // 
            // MinValue_label
            // 
            resources.ApplyResources(this.MinValue_label, "MinValue_label");
            this.MinValue_label.Name = "MinValue_label";
            // 
            // MaxValue_label
            // 
            resources.ApplyResources(this.MaxValue_label, "MaxValue_label");
            this.MaxValue_label.Name = "MaxValue_label";
            // 
            // MinMovement_label
            // 
            resources.ApplyResources(this.MinMovement_label, "MinMovement_label");
            this.MinMovement_label.Name = "MinMovement_label";
            // 
            // MaxMovement_label
            // 
            resources.ApplyResources(this.MaxMovement_label, "MaxMovement_label");
            this.MaxMovement_label.Name = "MaxMovement_label";
            // 
            // MovementName_label
            // 
            resources.ApplyResources(this.MovementName_label, "MovementName_label");
            this.MovementName_label.Name = "MovementName_label";
            // 
            // ValueName_label
            // 
            resources.ApplyResources(this.ValueName_label, "ValueName_label");
            this.ValueName_label.Name = "ValueName_label";
            // 
            // Preview_panel
            // 
            this.Preview_panel.Controls.Add(this.aaSliderPreviewControl);
            this.Preview_panel.Controls.Add(this.tableLayoutPanel2);
            resources.ApplyResources(this.Preview_panel, "Preview_panel");
            this.Preview_panel.Name = "Preview_panel";
            // 
            // tableLayoutPanel2
            // 
            resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
            this.tableLayoutPanel2.Controls.Add(this.MinMovement_label, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.MinValue_label, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.ValueName_label, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.MovementName_label, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.MaxMovement_label, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.MaxValue_label, 0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            // 
            // aaVerticalSliderControl
            // 
            this.Name = "aaVerticalSliderControl";
            this.HorizontalPreview_panel.ResumeLayout(false);
            this.HorizontalPreview_panel.PerformLayout();
            this.m_splitContainer.Panel1.ResumeLayout(false);
            this.m_splitContainer.Panel2.ResumeLayout(false);
            this.m_splitContainer.ResumeLayout(false);
            this.m_topHostPanel.ResumeLayout(false);
            this.m_topHostPanel.PerformLayout();
            this.Preview_panel.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
