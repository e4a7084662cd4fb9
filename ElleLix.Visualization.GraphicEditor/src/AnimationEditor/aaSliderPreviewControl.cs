using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor 
{
	/// <summary>
	/// This class  provides the preview component for slider animations (horizontal, vertical, and expanding) 
	/// displaying slider value and track bar.
	/// </summary>
	public class aaSliderPreviewControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Control on which the slider value is displayed
		/// </summary>
		private System.Windows.Forms.Label m_ValueDisplay;

		/// <summary>
		/// Control on which the minimum Movement start value is displayed
		/// </summary>
		private System.Windows.Forms.Label m_MinMovementLabel;
		
		/// <summary>
		/// Control on which the maximum Movement end value is displayed
		/// </summary>
		private System.Windows.Forms.Label m_MaxMovementLabel;
		
		/// <summary>
		/// Control on which the Minimum Value is displayed
		/// </summary>
		private System.Windows.Forms.Label m_MinValueLabel;
		
		/// <summary>
		/// Control on which the value top is displayed
		/// </summary>
		private System.Windows.Forms.Label m_MaxValueLabel;
		
		/// <summary>
		/// Common start value of the MoveUp and MoveDown expression
		/// </summary>
		private float m_BeginMovement;

		/// <summary>
		/// Common end value of the MoveUp and MoveDown expression. 
		/// Default value is 100 as the maximum length of a Slider is from 0 to 100
		/// based on the Range of the Slider.
		/// </summary>
		private float m_EndMovement = 100;   

		/// <summary>
		/// Minimum value corresponding to beginMovement
		/// </summary>
		private double m_MinValue;

		/// <summary>
		/// Maximum value corresponding to endMovement
		/// </summary>
		private double m_MaxValue;    

		/// <summary>
		/// The slider animation this preview control is associated to.
		/// </summary>
		private aaSliderAnimationBase m_Animation;
	
		/// <summary>
		/// Flag to indicate whether initialize() is called or not for the given control
		/// </summary>
		private bool m_Initialized;  
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Slider Track Bar control on which the slider is displayed
		/// </summary>
		public System.Windows.Forms.TrackBar Slider_Bar;
        
        
		/// <summary>
		/// Constructor.
		/// </summary>
		public aaSliderPreviewControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Enable the Track Bar
			Slider_Bar.Enabled = true;
			//Register for Track Bar Scroll event
			Slider_Bar.Scroll += new System.EventHandler(Slider_Bar_Scroll);                                                                                                             
		}

		/// <summary>
		/// Gets or sets the orientation of the slider track bar.
		/// </summary>
		/// <value> The orientation of the track bar as System.Windows.Forms.Orientation</value>
		/// <returns> Orientation of the track bar. </returns>
		[Browsable(true)]
		public System.Windows.Forms.Orientation SliderOrientation
		{
			// Reads straight through to the track bar, so the value set in the designer applies
			// before Initialize runs.
			get
			{
				return Slider_Bar.Orientation;
			}
			set 
			{
				Slider_Bar.Orientation = value;
			}
		}

		/// <summary>
		/// Get or sets the size of the track bar control.
		/// </summary>
		public Size SliderSize
		{
			get
			{
				return Slider_Bar.Size;
			}
			set 
			{
				Slider_Bar.Size = value;
			}

		}
	
		/// <summary>
		/// Sets the Slider value control
		/// </summary>
		/// <value> Label to display the current value represented by the Slider </value>
		[Browsable(false)]
		public Label SliderValue
		{
			set 
			{
				// Replaces the label that scrolling writes to, just as Initialize does; until one
				// is set, scrolling leaves the display alone.
				m_ValueDisplay = value;
			}
		}

		/// <summary>
		/// Sets the cursor for the slider control
		/// </summary>
		/// <value> Cursor to be set on the Slider control</value>
		[Browsable(false)]
		public Cursor SlideCursor
		{
			set
			{
				Slider_Bar.Cursor = value;
			}
		}

		/// <summary>
		/// Preview tracchbar
		/// </summary>
		/// <value> Get the preview trackbar</value>
		[Browsable(false)]
		public TrackBar PreviewTrackBar
		{
			get
			{
				return Slider_Bar;
			}
		}

		/// <summary>
		/// Initialize the Slider with the required parameters
		/// </summary>
		/// <param name="Animation">Slider Animation to be applied on the current Graphic Element</param>
		/// <param name="SliderValue">Displays the current value based on the slider's current position</param>
		/// <param name="MinMovementLabel">Displays the minimum value lower boundary for the animation movement expression in pixels</param>
		/// <param name="MaxMovementLabel">Displays the maximum value upper boundary for the animation movement expression in pixels</param>
		/// <param name="MinValueLabel">Displays the lowest end of range for the analog value represented by the slider.</param>
		/// <param name="MaxValueLabel">Displays the higest end of range for the analog value represented by the slider.</param>
		/// <returns>Returns true for successful load otherwise false</returns>
		internal bool Initialize(aaSliderAnimationBase Animation, Label SliderValue, 
			Label MinMovementLabel, Label MaxMovementLabel, Label MinValueLabel, Label MaxValueLabel)
		{
			//Validate the arguments
			if (Animation == null || SliderValue == null || MinMovementLabel == null|| MaxMovementLabel == null|| MinValueLabel == null|| MaxValueLabel == null)
			{
				// On failure no field is touched and m_Initialized stays as it was, so SetSlider
				// keeps doing nothing on a control that was never initialized.
				return false;
			}

			//Get the initial setting
			m_Animation = Animation;
			m_ValueDisplay = SliderValue;
			
			m_MinMovementLabel = MinMovementLabel;
			m_MaxMovementLabel = MaxMovementLabel;
			m_MinValueLabel = MinValueLabel;
			m_MaxValueLabel = MaxValueLabel;

			// Must be set before SetSlider, which returns at once while the flag is false.
			m_Initialized = true;
			SetSlider(false);
			
			//Set the initial values			
			Slider_Bar.Maximum = 100;
			// Runs after SetSlider, so Initialize always leaves the range at 0 to 100, whatever
			// maximum SetSliderMax chose.
			Slider_Bar.Minimum = 0;
		
			return true;
		}

        

		/// <summary>
		/// Set the boundary values to the slider based on the min and max values of the movement expression
		/// </summary>
		/// <param name="bChecked">Flag indicates to validate whether dynamic value is defined in valuetop and value bottom</param>
		public void ValidateSliderExpressions(bool bChecked)
		{
			SetSlider(bChecked);
		}

		/// <summary>
		/// Set the maximum value of the slider
		/// </summary>
		/// <returns>true for successfully parsing the MoveUp and MoveDown expression and setting it as the maximum for slider</returns>
		private bool SetSliderMax()
		{
			try
			{
				// int.Parse throws on text such as "12.5" or a non-numeric expression, and the
				// catch below then returns false.
				int MoveUpValue = int.Parse(m_Animation.MoveUp.ExpressionString);
				int MoveDownVlaue = int.Parse(m_Animation.MoveDown.ExpressionString);
				//Get the maximum limit for Track Bar
				int SliderMaximum = MoveUpValue + MoveDownVlaue;
				//Since the Track Bar should handle Integer, parse it as integer.
				//The maximum value of the slider should be the sum of length calculated from the expressions in pixel.
				//Since Slider is a 16 bit value, the maximum value is restricted to 32767
				if (SliderMaximum > 32767 )
					SliderMaximum = 32767;
				// Example: MoveUp 20 and MoveDown 80 give a maximum of 100, while 30000 and 5000
				// are capped at 32767.
				Slider_Bar.Maximum = SliderMaximum ;

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Set the range corresponding to maximum and minimum movement
		/// </summary>
		private void SetSlider(bool bChecked)
		{
			// Every label field is still null before Initialize, so nothing here may run earlier.
			if (!m_Initialized)
				return;

			// With bChecked false this stays true, and only HasError and parsing decide whether
			// the live preview is enabled.
			bool IsConst = true;

			if (bChecked)
			{
                if (m_Animation != null)
                {
                    // When checking, a single non-constant expression is enough to switch to the
                    // fixed-value display below.
                    if (m_Animation.MoveUp.ExpressionType != aaExpressionType.Const ||
                        m_Animation.MoveDown.ExpressionType != aaExpressionType.Const ||
                        m_Animation.ValueTop.ExpressionType != aaExpressionType.Const ||
                        m_Animation.ValueBottom.ExpressionType != aaExpressionType.Const)
                    {
                        IsConst = false;
                    }
                }
			}
			
			if (m_Animation != null)
			{
				// SetSliderMax runs only when IsConst holds, because && stops early, and it
				// changes Maximum before the HasError checks are read.
				try
				{
					//If the expression is valid
					if (IsConst == true && SetSliderMax() && !m_Animation.MoveUp.HasError
						&& !m_Animation.MoveDown.HasError && !m_Animation.ValueTop.HasError 
						&& !m_Animation.ValueBottom.HasError)
					{
						//Get the Expression Value
						m_MinValue = double.Parse(m_Animation.ValueTop.ExpressionString);
						// ValueTop is held as the minimum and ValueBottom as the maximum; nothing
						// here requires the minimum to be the smaller number.
						m_MaxValue = double.Parse(m_Animation.ValueBottom.ExpressionString);
						m_BeginMovement = float.Parse(m_Animation.MoveUp.ExpressionString);
						m_EndMovement = float.Parse(m_Animation.MoveDown.ExpressionString);
						Slider_Bar.Enabled = true;	
						m_MinMovementLabel.Visible = true;
						m_MaxMovementLabel.Visible = true;
						m_MinValueLabel.Visible = true;
						m_MaxValueLabel.Visible = true;

						// A vertical TrackBar has its maximum at the top, so in vertical mode the
						// Max labels show MoveUp and ValueTop and the Min labels show MoveDown and
						// ValueBottom. "g3" keeps three significant digits, so 1234.5 shows as
						// "1.23E+03".
						if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
						{
							//Display the min and max position
							m_MinMovementLabel.Text = m_BeginMovement.ToString("g3");
							m_MaxMovementLabel.Text = m_EndMovement.ToString("g3");

							//Display the min and max value
							m_MinValueLabel.Text = m_MinValue.ToString("g3");
							m_MaxValueLabel.Text = m_MaxValue.ToString("g3");
							
						}
						else
						{
							//Display the min and max position
							m_MinMovementLabel.Text = m_EndMovement.ToString("g3");
							m_MaxMovementLabel.Text = m_BeginMovement.ToString("g3");
							
							//Display the min and max value
							m_MinValueLabel.Text = m_MaxValue.ToString("g3");
							m_MaxValueLabel.Text = m_MinValue.ToString("g3");
						}

						//Set the previwe slider value, so the preview tracker bar would reflect the change.
						SetSliderValue();
					}
					else
					{
						// Preview disabled: each expression that is constant and error-free still
						// shows its label, with the same vertical swap as above, and the label of
						// any other expression is hidden.
						Slider_Bar.Enabled = false;

						//We should be able to show fixed values in preview
						if (m_Animation.MoveUp.ExpressionType == aaExpressionType.Const && !m_Animation.MoveUp.HasError)
						{
							// Kept in the field as well as shown, so a later SetSliderValue uses
							// this value.
							m_BeginMovement = m_Animation.MoveUp.ExpressionValueAsFloat;

							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
							{
								m_MinMovementLabel.Visible = true;
								m_MinMovementLabel.Text = m_BeginMovement.ToString("g3");
							}
							else
							{
								m_MaxMovementLabel.Visible = true;
								m_MaxMovementLabel.Text = m_BeginMovement.ToString("g3");
							}
						}
						else
						{
							//hiden the label
							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
								m_MinMovementLabel.Visible = false;					
							else
								m_MaxMovementLabel.Visible = false;
						}
						
						if (m_Animation.MoveDown.ExpressionType == aaExpressionType.Const && !m_Animation.MoveDown.HasError)
						{							
							m_EndMovement = m_Animation.MoveDown.ExpressionValueAsFloat;

							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
							{
								m_MaxMovementLabel.Visible = true;
								m_MaxMovementLabel.Text = m_EndMovement.ToString("g3");
							}
							else
							{
								m_MinMovementLabel.Visible = true;
								m_MinMovementLabel.Text = m_EndMovement.ToString("g3");
							}
						}
						else
						{
							//hide the label
							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
								m_MaxMovementLabel.Visible = false;					
							else
								m_MinMovementLabel.Visible = false;
						}

						if (m_Animation.ValueTop.ExpressionType == aaExpressionType.Const && !m_Animation.ValueTop.HasError)
						{
							m_MinValue = m_Animation.ValueTop.ExpressionValueAsDouble;

							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
							{	
								m_MinValueLabel.Visible = true;
								m_MinValueLabel.Text = m_MinValue.ToString("g3");
							}
							else
							{
								m_MaxValueLabel.Visible = true;
								m_MaxValueLabel.Text = m_MinValue.ToString("g3");
							}
						}
						else
						{
							//hide the label
							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
								m_MinValueLabel.Visible = false;					
							else
								m_MaxValueLabel.Visible = false;
						}

						if (m_Animation.ValueBottom.ExpressionType == aaExpressionType.Const && 
							!m_Animation.ValueBottom.HasError)
						{							
							m_MaxValue = m_Animation.ValueBottom.ExpressionValueAsDouble;

							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
							{
								m_MaxValueLabel.Visible = true;
								m_MaxValueLabel.Text = m_MaxValue.ToString("g3");
							}
							else
							{
								m_MinValueLabel.Visible = true;
								m_MinValueLabel.Text = m_MaxValue.ToString("g3");
							}
						}
						else
						{
							//hide the label
							if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
								m_MaxValueLabel.Visible = false;					
							else
								m_MinValueLabel.Visible = false;
						}

						// No current value is computed while the bar is disabled, so the value
						// display is cleared.
						m_ValueDisplay.Text = "";
					}
				}
				catch
				{
					// A parse or other failure disables the bar and leaves the labels as they were
					// when it happened.
					Slider_Bar.Enabled = false;
				}
			}
		}

		private void ResetSlider()
		{
			Slider_Bar.Maximum = 100;
			Slider_Bar.Minimum = 0;
		}

		/// <summary>
		/// Method to set the slider value based on the min and max movement
		/// </summary>
		public void SetSliderValue()
		{
			// Any exception leaves the bar where it was, although the value label may already have
			// been updated.
			try
			{
				// Returns only when both movements are zero or negative; a single non-positive
				// movement still goes through.
				if ((m_BeginMovement <= 0) && (m_EndMovement <= 0))
					return;					
			
				//Calculate the current value by interpolating the valuetop and valuebottom with MoveUp and MoveDown at that point
				double CurrentInterpolation = (m_BeginMovement / (m_BeginMovement + m_EndMovement));
				// Example: MoveUp 20, MoveDown 80, ValueTop 0, ValueBottom 100 give 20 / 100 =
				// 0.2, so the current value is 20.
				float CurrentValue = (float)(CurrentInterpolation * (m_MaxValue - m_MinValue) + m_MinValue);
				m_ValueDisplay.Text = CurrentValue.ToString("g3");
						
				//Calculate the current slider part
				double CurrentSlidePart = ((double)Slider_Bar.Maximum / (m_MaxValue - m_MinValue));
				// Continuing the example: Maximum 100 over a range of 100 gives 1 step per unit,
				// so SlideValue is 20, and a vertical bar is set to 100 - 20 = 80. A negative
				// result is mirrored so that a ValueTop above ValueBottom still lands inside the
				// bar.
				int SlideValue = (int)(CurrentSlidePart * (CurrentValue - m_MinValue));
				//SlideValue must be positive
				SlideValue = (SlideValue> 0) ? SlideValue : SlideValue* (-1);  
				//Set the value if the current value is between the track bar's minimum and maximum
				if ((SlideValue >= Slider_Bar.Minimum ) && (SlideValue <= Slider_Bar.Maximum))
				{
					//For horizontal slider set the value directly, for vertical increment from top (maximum) 
					//i.e. for value 0.0f, the slide should be at the end of the track bar
					if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
						Slider_Bar.Value = SlideValue;
					else
						Slider_Bar.Value = (Slider_Bar.Maximum - SlideValue);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Event called when the slider track bar is scrolled
		/// Calculate the value based on the scroll slider position and set it to Slider Value control
		/// </summary>
		/// <param name="sender">Sender of this event</param>
		/// <param name="e">Event parameter</param>
		private void Slider_Bar_Scroll(object sender, System.EventArgs e)
		{    
			//If Value display label is specified
			if (m_ValueDisplay != null)
			{
				//Calculate the slider current value
				if (Slider_Bar.Orientation == System.Windows.Forms.Orientation.Horizontal)
				{
					//Calculate the current value
					double CurrentValue = (m_MaxValue - m_MinValue) / Slider_Bar.Maximum * Slider_Bar.Value + m_MinValue;
					m_ValueDisplay.Text = CurrentValue.ToString("g3");			
				}
				else
				{
					//Calculate the current value
					double CurrentValue = (m_MaxValue - m_MinValue) / Slider_Bar.Maximum * (Slider_Bar.Maximum - Slider_Bar.Value) + m_MinValue;
					// Measured from the top, which mirrors SetSliderValue: with range 0 to 100,
					// Maximum 100 and Value 80, this shows 20.
					m_ValueDisplay.Text = CurrentValue.ToString("g3");			
				}
			}
		}

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if disposing</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
        #region Windows Forms Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaSliderPreviewControl));
            this.Slider_Bar = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.Slider_Bar)).BeginInit();
            this.SuspendLayout();
            // 
            // Slider_Bar
            // 
            this.Slider_Bar.Cursor = System.Windows.Forms.Cursors.NoMoveHoriz;
            resources.ApplyResources(this.Slider_Bar, "Slider_Bar");
            this.Slider_Bar.Name = "Slider_Bar";
            this.Slider_Bar.TickFrequency = 0;
            this.Controls.Add(this.Slider_Bar);
            resources.ApplyResources(this, "$this");
            this.Name = "aaSliderPreviewControl";
            ((System.ComponentModel.ISupportInitialize)(this.Slider_Bar)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
