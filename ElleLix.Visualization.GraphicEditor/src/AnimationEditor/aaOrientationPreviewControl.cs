/*
 * Draws a circular orientation gauge above a track bar and shows where the track bar's position
 * falls between a minimum and a maximum value. The Min, Max, CcWRotation, CWRotation and
 * RotationOffset setters store their value, recompute the green line's angle through
 * ClaculateRotationAngle, and repaint. OnPaint works out label rectangles with
 * GetLineMarkerLocation, moves them apart where they overlap, and then draws the labels with
 * SetLineMarker and the lines with Drawline. Angles are degrees measured clockwise from straight
 * up, and every drawn angle has RotationOffset added. The control owns its fonts, brush and pen
 * and releases them in Dispose.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.Common;
using ElleLix.Visualization.GraphicEditor;

namespace ElleLix.Visualization.AnimationEditor
{
	/// <summary>
	/// Summary description for aaOrientationPreviewControl.
	/// </summary>
   public class aaOrientationPreviewControl : System.Windows.Forms.UserControl
   {
      #region Class Member Variables

      /// <summary>
      /// Value at the counterclockwise end, shown as the Min label's number. It defaults to 0,
      /// which sets the track bar's Minimum in the constructor.
      /// </summary>
      private float           m_cCCWEndValue;
      /// <summary>
      /// Counterclockwise sweep in degrees. It is negated when drawn, so the min line sits at
      /// -m_cCwRotationValue + m_rotationOffset.
      /// </summary>
      private float           m_cCwRotationValue;
      /// <summary>
      /// Angle of the green line before the offset is added, recomputed by ClaculateRotationAngle.
      /// </summary>
      private float           m_rotationValue;
      private float           m_cWEndValue         = 100f;
      private float           m_cWRotationValue    = 90f;
      private bool            m_bShowCurrent;
      /// <summary>
      /// Added to every drawn angle, which turns the whole gauge.
      /// </summary>
      private float           m_rotationOffset;
      /// <summary>
      /// The circle's diameter in pixels, so its radius is 27. That is why the centre is found with
      /// 27f in GetLineMarkerLocation, Drawline and ShowTrackBarValue.
      /// </summary>
      private const int       diameter             = 54;
      /// <summary>
      /// Gap between the bottom of the circle and the top of the track bar. The circle centre is
      /// therefore m_trackBar.Top - 27 - 13.
      /// </summary>
      private const int       yoffset              = 13;
      private bool m_bShowMin = true;
      private bool m_bShowMax = true;

      private string                m_sMin;
      private string                m_sMax;
      private string                m_sCurrent;
      private Font                  m_font;
      private Font                  m_sFont;
      private Font                  m_sbFont;
      private Brush                 m_brush;
      private Pen                   m_pen;
      private System.ComponentModel.IContainer components;
      #endregion

      #region Constructors and destructors
      public aaOrientationPreviewControl()
      {
         // This call is required by the Windows.Forms Designer.
         InitializeComponent();

         m_trackBar.Scroll += new System.EventHandler(m_trackBar_Scroll);

         //set tracker's properties
         m_trackBar.Minimum = aaMath.Round(m_cCCWEndValue);
         // Uses the field defaults, so the track bar's range is 0 to 100 right after construction.
         m_trackBar.Maximum = aaMath.Round(m_cWEndValue);

         //enable double buffering to reduce flicker
         this.DoubleBuffered = true;

         m_sMin = aaGraphicEditorResource.GetString("AnimationPages.Orientation.Min");
         m_sMax = aaGraphicEditorResource.GetString("AnimationPages.Orientation.Max");
         m_sCurrent = aaGraphicEditorResource.GetString("AnimationPages.Orientation.Current");
         m_brush = new SolidBrush(Color.Black);
         m_font = new Font("Tahoma",8.25f);
         m_sFont = new Font("Tahoma",6.75f);
         m_sbFont = new Font("Tahoma",6.75f,FontStyle.Bold);
         m_pen = new Pen(Color.LightBlue);
      }
      #endregion

      #region Public Properties
      [Browsable(false)]
      public float RotationOffset
      {
         set {m_rotationOffset = value; Invalidate();}
      }

      [Browsable(false)]
      public bool ShowCurrent
      {
         set {m_bShowCurrent = value; Invalidate();}
      }

      [Browsable(false)]
      public bool ShowMin
      {
         set { m_bShowMin = value; Invalidate(); }
         get { return m_bShowMin; }
      }

      [Browsable(false)]
      public bool ShowMax
      {
         set { m_bShowMax = value; Invalidate(); }
         get { return m_bShowMax; }
      }

      [Browsable(false)]
      public float Min
      {
         // Moves the thumb back to the track bar's minimum before the angle is recomputed, so the
         // green line restarts from the low end.
         set {m_cCCWEndValue = value; m_trackBar.Value = m_trackBar.Minimum; ClaculateRotationAngle(); Invalidate();}
      }

      [Browsable(false)]
      public float Max
      {
         // Moves the thumb back to the minimum in the same way as Min.
         set {m_cWEndValue = value; m_trackBar.Value = m_trackBar.Minimum; ClaculateRotationAngle(); Invalidate();}
      }

      [Browsable(false)]
      public float CcWRotation
      {
         set {m_cCwRotationValue = value; ClaculateRotationAngle(); Invalidate();}
      }

      [Browsable(false)]
      public float CWRotation
      {
         set {m_cWRotationValue = value; ClaculateRotationAngle(); Invalidate();}
      }

      [Browsable(false)]
      public TrackBar PreviewTrackBar
      {
         get { return this.m_trackBar; }
      }
      #endregion

      #region Function Overrides
      void m_trackBar_Scroll(object sender, System.EventArgs e)
      {
         Invalidate();
         // The green line's angle is recomputed from the new thumb position, and the repaint
         // queued by Invalidate uses it.
         ClaculateRotationAngle();
      }

      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint (e);

         e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

         //Draw the circle for the clockwise texts
         int ix = aaMath.Round(0.5f*(Width - diameter));
         // Puts the circle's bottom yoffset pixels above the track bar.
         int iy = aaMath.Round(m_trackBar.Top - diameter - yoffset);
         e.Graphics.DrawEllipse(m_pen,ix,iy,diameter,diameter);

         //draw the current line to determine if the min is too close.
         Rectangle minRectangle = GetLineMarkerLocation(e,-m_cCwRotationValue+m_rotationOffset,m_sMin);
         Rectangle currentRectangle;

         float offset = m_rotationOffset;

         // Only the label is clamped, so it stays clear of the top of the circle. The current line
         // itself is still drawn at the full offset, for example a label at 310 and the line at
         // 350.
         if (offset > 310)
         {
            offset = 310;
         }
         currentRectangle = GetLineMarkerLocation(e,offset,m_sCurrent);
         Rectangle maxRectangle = GetLineMarkerLocation(e,m_cWRotationValue + m_rotationOffset,m_sMax);


         //Check 'collisions' of min line with the circle, from -90 to -180, need to be careful of the degrees and make the line correctly

         if (-m_cCwRotationValue+m_rotationOffset == 0 && m_cWRotationValue + m_rotationOffset < 180)
         {
            // GetLineMarkerLocation places labels for angles from 0 to 180 to the right of the
            // line end. When the min line points straight up and the max line stays on the right
            // half, the min label is moved one width to the left.
            minRectangle.X = minRectangle.X - minRectangle.Width;
         }

     
         // A negative min angle puts its label to the left. When the max line has passed 180 the
         // label is moved back to the right by its width.
         if (-m_cCwRotationValue+m_rotationOffset < 0 && m_cWRotationValue + m_rotationOffset > 180)
         {
            minRectangle.X = minRectangle.X + minRectangle.Width;

         }

         // Past -270 the min line has wrapped round to the right side, so the min label moves
         // right and the max label moves left.
         if (-m_cCwRotationValue+m_rotationOffset < -270)
         {
            minRectangle.X = minRectangle.Left + minRectangle.Width;
            maxRectangle.X = maxRectangle.Left - maxRectangle.Width;
         }
         
         // Overlaps are resolved only when the current marker is shown. Past 180 the labels are
         // moved left or stacked; otherwise they are moved right or stacked.
         if (m_bShowCurrent)
         {
             
            if (m_rotationOffset > 180)
            {
               if (currentRectangle.IntersectsWith(minRectangle))
               {
                  Rectangle IntersectRectangle = currentRectangle;
                  IntersectRectangle.Intersect(minRectangle);
                  // Moves the current label left by the overlap width plus one pixel, so the two
                  // rectangles no longer share columns.
                  currentRectangle.X = currentRectangle.Left - IntersectRectangle.Width - 1;
               }

               if (minRectangle.IntersectsWith(maxRectangle))
               {
                  if (m_rotationOffset > 270)
                     minRectangle.Y = maxRectangle.Bottom + 5;
               }

               if (currentRectangle.IntersectsWith(maxRectangle))
               {
                  if (m_rotationOffset > 270)
                  {
                     // Past 270 the current label goes below the max label, with 5 pixels of
                     // spacing.
                     currentRectangle.Y = maxRectangle.Y + currentRectangle.Height + 5;
                  }
                  else
                  {
                     maxRectangle.Y = currentRectangle.Y - maxRectangle.Height - 5;
                  }
               } 
            }
            else
            {
               if (currentRectangle.IntersectsWith(minRectangle))
               {
                  Rectangle IntersectRectangle = currentRectangle;
                  IntersectRectangle.Intersect(minRectangle);
                  // Moves the current label right by the overlap width plus one pixel.
                  currentRectangle.X = currentRectangle.Left + IntersectRectangle.Width + 1;
               }

               if (minRectangle.IntersectsWith(maxRectangle))
               {
                  Rectangle IntersectRectangle = minRectangle;
                  IntersectRectangle.Intersect(maxRectangle);

                  // An overlap of a single pixel column is tolerated without moving either label
                  // vertically.
                  if (IntersectRectangle.Width > 1)
                  {
                     if (m_rotationOffset > 90)
                     {
                        minRectangle.Y = maxRectangle.Y - minRectangle.Height - 5;
                     }
                     else
                     {
                        maxRectangle.Y = minRectangle.Y + maxRectangle.Height + 5;
                     }
                  }
               }

               if (currentRectangle.IntersectsWith(maxRectangle))
               {
                  Rectangle IntersectRectangle = maxRectangle;
                  IntersectRectangle.Intersect(currentRectangle);
                  // Moves the max label down by the height of the overlap.
                  maxRectangle.Y = maxRectangle.Y + IntersectRectangle.Height;
               }
            }
         }

         if (m_bShowMin == true)
         {
            SetLineMarker(e, m_sMin, minRectangle.Left, minRectangle.Top, minRectangle.Width, m_cCCWEndValue.ToString("g4"));
            Drawline(e, -m_cCwRotationValue + m_rotationOffset, Color.Black, 1);
         }


         if (m_bShowMax == true)
         {
            SetLineMarker(e, m_sMax, maxRectangle.Left, maxRectangle.Top, maxRectangle.Width, m_cWEndValue.ToString("g4"));
            Drawline(e, m_cWRotationValue + m_rotationOffset, Color.Black, 1);
         }


         // The green value line and its number need both ends of the range shown.
         if (m_bShowMin == true  && m_bShowMax == true)
         {
            //Draw the main animation line in green
            Drawline(e, m_rotationValue + m_rotationOffset, Color.Green, 2);
            //Draw the values for the main animation line
            ShowTrackBarValue(e);
         }
         

         if (m_bShowCurrent == true)
         {
            SetLineMarker(e, m_sCurrent, currentRectangle.Left, currentRectangle.Top, currentRectangle.Width, "");
            Drawline(e,m_rotationOffset,Color.Black,1);
         }
      }
      #endregion

      #region Public Functions
      #endregion

      #region Data Members
      #endregion

      #region Function Members
      /// <summary>
      /// calculate the rotation angle according to the trackbar value
      /// </summary>
      private void ClaculateRotationAngle()
      {
         float sourceStart = TrackerValueToRotationValue(m_trackBar.Value);
         // Passes the interpolated value, the value range from m_cCCWEndValue to m_cWEndValue, and
         // the angle range from -m_cCwRotationValue to m_cWRotationValue to wwScaledValue.
         m_rotationValue = aaAnimation.wwScaledValue(sourceStart,  m_cCCWEndValue,m_cWEndValue,-m_cCwRotationValue,m_cWRotationValue);
      }

      /// <summary>
      /// No track bar data format convert to display format
      /// </summary>
      /// <param name="iVal"></param>
      /// <returns></returns>
      private float TrackerValueToRotationValue(int iVal)
      {
         float rotationValue;

         // A track bar whose Minimum equals its Maximum would divide by zero, so the value falls
         // back to the counterclockwise end.
         if (m_trackBar.Maximum != m_trackBar.Minimum)
         {
            // Linear interpolation from the thumb position into the value range. For example, with
            // Min -50, Max 50, a track bar from 0 to 100 and the thumb at 25: -50 + 25*100/100 =
            // -25.
            rotationValue = m_cCCWEndValue + (m_trackBar.Value - m_trackBar.Minimum) * (m_cWEndValue - m_cCCWEndValue)/(m_trackBar.Maximum - m_trackBar.Minimum);
         }
         else
         {
            rotationValue = m_cCCWEndValue;
         }

         return rotationValue;
      }

      /// <summary>
      /// Show text for the track bar
      /// </summary>
      /// <param name="g"></param>
      private void ShowTrackBarValue(PaintEventArgs e)
      {
         int ix = aaMath.Round(0.5f*(Width - diameter));

         float fdisplayValue = TrackerValueToRotationValue(m_trackBar.Value);
         String displayValue = fdisplayValue.ToString("g4");
         

         float iValWidth = 0;
         if (displayValue.Length > 0 && m_font != null)
         {
            iValWidth = e.Graphics.MeasureString(displayValue,m_font).ToSize().Width;
         }
         // ix + 27 is the circle's centre x, so the text is centred under the gauge. A
         // 40-pixel-wide value starts at ix + 7.
         int x = aaMath.Round(ix + 27f - 0.5f*iValWidth);

         if (m_font != null && m_brush != null)
         {
             // Drawn one pixel above the track bar's bottom edge.
             e.Graphics.DrawString(displayValue,m_font,m_brush,x,m_trackBar.Bottom - 1);
         }
      }

      /// <summary>
      /// Get the location of the line marker.
      /// </summary>
      /// <param name="angle"></param>
      /// <returns></returns>
      Rectangle GetLineMarkerLocation(PaintEventArgs e,float angle,string txtLabel)
      {
         Rectangle r = Rectangle.Empty;
         int centerx = aaMath.Round(0.5f*Width);
         int centery = aaMath.Round(m_trackBar.Top - 27f - 13f);
         // Converts clockwise-from-up degrees into the standard mathematical angle. At angle 0 the
         // result is π/2, which points straight up; at angle 90 it is 0, which points to the
         // right.
         Double dblRadian = (90-angle) * Math.PI/180;

         //Calculate the start point of indicating line
         int linex = aaMath.Round(centerx  + 32 * Math.Cos(dblRadian));
         // The line end lies 32 pixels from the centre, 5 pixels beyond the circle's radius of 27.
         // The minus sign turns the upward mathematical y into downward screen y.
         int liney = aaMath.Round(centery  - 32 * Math.Sin(dblRadian));

         r.Width = 0;
         r.Height = 0;

         // An empty label, or a missing font, gives a zero-size rectangle that sits on the line
         // end.
         if(txtLabel.Length > 0 && m_sbFont != null)
         {
            System.Drawing.Size sz = e.Graphics.MeasureString(txtLabel,m_sbFont).ToSize();
            r.Width = sz.Width ;
            r.Height = sz.Height;
         }

         //Calculate the location of rectangle to assure the text before the line angle is < 180 (e.g. marker text appears at left)
         if (angle >= 0 && angle <= 180)
         {
            // On the right half, including 0 and 180, the label starts at the line end.
            r.X = linex;
         }
         else
         {
            // On the left half, or for angles outside 0 to 180, the label ends at the line end.
            r.X = linex - r.Width;
         }
         
         // Raised 10 pixels so the text sits roughly level with the line end.
         r.Y =  liney - 10;

         return r;

      }

      /// <summary>
      /// Draws the line marker in the middle of the circle with a text
      /// </summary>
      /// <param name="g">Graphics handle</param>
      /// <param name="angle">Angle to draw the line</param>
      /// <param name="txtLabel">Text string to display</param>        
      private void SetLineMarker(PaintEventArgs e,String txtLabel, int left, int top, int width, String sNum)
      {
         if(txtLabel.Length > 0 && m_sbFont != null && m_brush != null)
         {
             e.Graphics.DrawString(txtLabel,m_sbFont,m_brush,left,top);
         }

         //Get the numbers marked on the string
         if(sNum.Length > 0)
         {
            // Horizontal centre of the label, used to centre the number beneath it.
            int iNumHPosition = aaMath.Round(left + 0.5*width);
            int iNumberWidth = 0;

            if (m_sFont != null)
            {
               iNumberWidth = e.Graphics.MeasureString(sNum,m_sFont).ToSize().Width;
            }

            // Starting x of the number: the label centre minus half the number's measured width.
            int iNumVPosition = aaMath.Round( iNumHPosition - 0.5f*iNumberWidth);
            if (m_sFont != null && m_brush != null)
            {
               // The number goes 9 pixels below the label's top, beneath the label text.
               e.Graphics.DrawString(sNum,m_sFont,m_brush,iNumVPosition,top + 9);
            }

         }   
      }

      /// <summary>
      /// Draws a line in the middle of the circle
      /// </summary>
      /// <param name="g"></param>
      /// <param name="angle"></param>
      /// <param name="col"></param>
      /// <param name="lineWidth"></param>
      private void Drawline(PaintEventArgs e,float angle,Color col,float lineWidth)
      {
         int centerx = aaMath.Round(0.5f*Width);
         int centery = aaMath.Round(m_trackBar.Top - 27f - 13f);
         Double dblRadian = (90-angle) * Math.PI/180;
         int linex = aaMath.Round(centerx + 32 * Math.Cos(dblRadian));
         int liney = aaMath.Round(centery - 32 * Math.Sin(dblRadian));

         // A pen is created for each call so the colour and width can vary, and it is disposed as
         // soon as the line is drawn.
         Pen p = new Pen(col,lineWidth);
         if (p != null)
         {
            e.Graphics.DrawLine(p,centerx,centery,linex, liney);
            p.Dispose();
            p = null;
         }
      }        
      #endregion


      #region Component Designer generated code
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         // The fonts, pen and brush made in the constructor are released whatever disposing is.
         // Setting them to null makes the null checks in the drawing helpers skip their text.
         if (m_font != null)
         {
            m_font.Dispose();
            m_font = null;
         }
         if (m_sFont != null)
         {
            m_sFont.Dispose();
            m_sFont = null;
         }
         if (m_sbFont != null)
         {
            m_sbFont.Dispose();
            m_sbFont = null;
         }
         if (m_pen != null)
         {
            m_pen.Dispose();
            m_pen = null;
         }
         if (m_brush != null)
         {
            m_brush.Dispose();
            m_brush = null;
         }
       base.Dispose( disposing );
       System.GC.SuppressFinalize(this);
      }
      #endregion

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(aaOrientationPreviewControl));
          this.m_trackBar = new System.Windows.Forms.TrackBar();
          ((System.ComponentModel.ISupportInitialize)(this.m_trackBar)).BeginInit();
          this.SuspendLayout();
          // 
          // m_trackBar
          // 
          resources.ApplyResources(this.m_trackBar, "m_trackBar");
          this.m_trackBar.Cursor = System.Windows.Forms.Cursors.NoMoveHoriz;
          this.m_trackBar.Maximum = 100;
          this.m_trackBar.Name = "m_trackBar";
          this.m_trackBar.TickFrequency = 0;
          // 
          // aaOrientationPreviewControl
          // 
          resources.ApplyResources(this, "$this");
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
          this.Controls.Add(this.m_trackBar);
          this.Name = "aaOrientationPreviewControl";
          ((System.ComponentModel.ISupportInitialize)(this.m_trackBar)).EndInit();
          this.ResumeLayout(false);

      }
      #endregion

      /// <summary>
      /// Created in InitializeComponent with a Maximum of 100. The constructor then sets its range
      /// from the field values.
      /// </summary>
      private TrackBar m_trackBar;

   }
}
