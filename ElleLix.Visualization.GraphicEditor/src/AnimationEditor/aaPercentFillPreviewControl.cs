/*
 * Previews a percent fill. A track bar picks a sample value between Min and Max, and
 * CalculateFillPercent turns the thumb position into a fraction from 0 to 1. OnPaint then draws a
 * rectangle filled to that fraction, either above a horizontal track bar or to the left of a
 * vertical one. Every setter stores its state and invalidates, so the next paint shows the change.
 * OnPaint first derives m_left, m_top, m_width and m_height from the track bar's bounds, and the
 * label, arrow and value helpers read those fields, so the helpers only give correct results when
 * OnPaint calls them after that layout step. The min and max labels are all measured before any is
 * drawn, and the direction arrow and the current value appear only when both labels are shown.
 */
using ElleLix.Visualization.GraphicEditor;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibrary.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
	public class aaPercentFillPreviewControl : UserControl
	{
		/// <summary>
		/// OnPaint draws the arrow and the track bar value only when this flag and m_bShowMax are
		/// both true.
		/// </summary>
		private bool m_bShowMin = true;

		private bool m_bShowMax = true;

		/// <summary>
		/// Value range that the track bar's span maps onto linearly; it defaults to 0 to 100.
		/// </summary>
		private float m_minVal;

		private float m_maxVal = 100f;

		/// <summary>
		/// Fractions from 0 to 1 that mark where the min and max leader lines touch the strip; the
		/// label text shows them times 100.
		/// </summary>
		private float m_minPercent;

		private float m_maxPercent = 1f;

		/// <summary>
		/// Fill fraction, rounded to two decimals and clamped to 0..1; OnPaint multiplies it by 100
		/// and truncates it to a whole percent.
		/// </summary>
		private float m_fillPercent;

		/// <summary>
		/// The control owns both styles: the setters and Dispose dispose them, and OnPaint hands
		/// only clones to the rectangle it draws.
		/// </summary>
		private aaFillStyle m_fillStyle;

		private aaFillStyle m_unfilledStyle;

		/// <summary>
		/// The vertical preview uses this same value: LeftToRight means bottom to top and
		/// RightToLeft means top to bottom.
		/// </summary>
		private aaHorizontalDirection m_fillDir;

		/// <summary>
		/// Bounds of the preview strip, recomputed at the start of every paint.
		/// </summary>
		private int m_left;

		private int m_top;

		private int m_width;

		private int m_height;

		/// <summary>
		/// Resource format strings; {0} receives the percentage, for example 25 for a MinPercent of
		/// 0.25.
		/// </summary>
		private string m_sMin;

		private string m_sMax;

		private Orientation m_orientation;

		private Pen m_pen;

		private Pen m_thickPen;

		private Font m_bfont;

		private Font m_sFont;

		private Font m_sbFont;

		private Brush m_brush;

		/// <summary>
		/// Parent container in Preview mode for the temporary rectangle that each paint creates.
		/// </summary>
		private aaSymbolGraphicContainer m_container;

		private Image m_checkerImageWide;

		private Image m_checkerImageHigh;

		private const int length = 32;

		private const int offset = 9;

		private IContainer components;

		private TrackBar m_trackBar;

		[Browsable(true)]
		public Orientation ViewOrientation
		{
			get
			{
				return m_orientation;
			}
			set
			{
				m_orientation = value;
				m_trackBar.Orientation = m_orientation;
				// Only the vertical case sets fixed track bar bounds (x 107, y 20, 27 by 110)
				// anchored right; the horizontal layout comes from resources.
				if (m_orientation == Orientation.Vertical)
				{
					m_trackBar.Left = 107;
					m_trackBar.Top = 20;
					m_trackBar.Width = 27;
					m_trackBar.Height = 110;
					m_trackBar.Cursor = Cursors.NoMoveVert;
					m_trackBar.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right);
				}
				Invalidate();
			}
		}

		[Browsable(false)]
		public bool ShowMin
		{
			get
			{
				return m_bShowMin;
			}
			set
			{
				m_bShowMin = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public bool ShowMax
		{
			get
			{
				return m_bShowMax;
			}
			set
			{
				m_bShowMax = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public float Min
		{
			set
			{
				m_minVal = value;
				// Changing the range moves the thumb back to the track bar minimum, so the preview
				// restarts at the lower end of the new range.
				m_trackBar.Value = m_trackBar.Minimum;
				CalculateFillPercent();
				Invalidate();
			}
		}

		[Browsable(false)]
		public float Max
		{
			set
			{
				m_maxVal = value;
				m_trackBar.Value = m_trackBar.Minimum;
				CalculateFillPercent();
				Invalidate();
			}
		}

		[Browsable(false)]
		public float MinPercent
		{
			set
			{
				// The fill depends only on the track bar and Min/Max; this value moves the min
				// label's leader line and changes its text.
				m_minPercent = value;
				CalculateFillPercent();
				Invalidate();
			}
		}

		[Browsable(false)]
		public float MaxPercent
		{
			set
			{
				m_maxPercent = value;
				CalculateFillPercent();
				Invalidate();
			}
		}

		[Browsable(false)]
		public aaFillStyle FillStyle
		{
			set
			{
				// The previous style is disposed before the new one is stored, so the control
				// takes ownership of each instance assigned to it.
				if (m_fillStyle != null)
				{
					m_fillStyle.Dispose();
					m_fillStyle = null;
				}
				m_fillStyle = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public aaFillStyle UnFilledStyle
		{
			set
			{
				if (m_unfilledStyle != null)
				{
					m_unfilledStyle.Dispose();
					m_unfilledStyle = null;
				}
				m_unfilledStyle = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		public aaHorizontalDirection FillDirection
		{
			set
			{
				m_fillDir = value;
				Invalidate();
			}
		}

		/// <summary>
		/// The vertical linear control uses this to attach its tooltip to the track bar.
		/// </summary>
		[Browsable(false)]
		public TrackBar PreviewTrackBar => m_trackBar;

		public aaPercentFillPreviewControl()
		{
			InitializeComponent();
			m_sMin = aaGraphicEditorResource.GetString("AnimationPages.PercentFill.MinPercent");
			m_sMax = aaGraphicEditorResource.GetString("AnimationPages.PercentFill.MaxPercent");
			// The default fill is white and the unfilled part is black.
			m_fillStyle = new aaFillStyle(aaColor.White);
			m_unfilledStyle = new aaFillStyle(aaColor.Black);
			m_trackBar.Scroll += m_trackBar_Scroll;
			// Double buffering keeps the repaint that follows each scroll step from flickering.
			DoubleBuffered = true;
			m_pen = new Pen(Color.Black, 1f);
			m_thickPen = new Pen(Color.Black, 2f);
			m_bfont = new Font("Tahoma", 8.25f, FontStyle.Bold);
			m_sFont = new Font("Tahoma", 6.75f);
			m_sbFont = new Font("Tahoma", 6.75f, FontStyle.Bold);
			m_brush = new SolidBrush(Color.Black);
			m_container = new aaSymbolGraphicContainer();
			m_container.DesignMode = aaDesignMode.Preview;
			// The checker images are drawn behind the rectangle; OnPaint checks each one for null
			// before drawing it.
			m_checkerImageWide = aaGraphicEditorResource.GetLocaleIndependentImage("checkerwide.bmp");
			m_checkerImageHigh = aaGraphicEditorResource.GetLocaleIndependentImage("checkerhigh.bmp");
		}

		private void m_trackBar_Scroll(object sender, EventArgs e)
		{
			CalculateFillPercent();
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			if (m_orientation == Orientation.Horizontal)
			{
				// Horizontal layout: a 32 px strip ends 4 px above the track bar and is inset 9 px
				// at each end. For example, a track bar at Left 10, Top 60, Width 200 gives m_left
				// 19, m_top 24 and m_width 182.
				m_left = m_trackBar.Left + 9;
				m_top = aaMath.Round((float)(m_trackBar.Top - 32 - 4));
				m_width = m_trackBar.Width - 18;
				m_height = 32;
			}
			else
			{
				// Vertical layout: a 32 px strip ends 6 px left of the track bar. With the bounds
				// set in ViewOrientation this gives m_left 69, m_top 29 and m_height 92.
				m_left = aaMath.Round((float)(m_trackBar.Left - 32 - 6));
				m_top= m_trackBar.Top + 9;
				m_width = 32;
				m_height = m_trackBar.Height - 18;
			}
			// A new rectangle is built for each paint and disposed after drawing; it receives
			// clones rather than the control's own styles.
			aaRectangle aaRectangle = new aaRectangle(m_left, m_top, m_width, m_height);
			if (aaRectangle != null)
			{
				aaRectangle.ParentContainer = m_container;
				if (m_fillStyle != null)
				{
					aaRectangle.FillStyle = m_fillStyle.Clone();
				}
				if (m_unfilledStyle != null)
				{
					aaRectangle.UnfilledStyle = m_unfilledStyle.Clone();
				}
			}
			aaRectangle.FillOrientation = aaFillOrientation.RelativeToScreen;
			if (m_orientation == Orientation.Horizontal)
			{
				aaRectangle.FillBehavior = aaFillBehavior.Horizontal;
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					aaRectangle.HorizontalDirection = aaHorizontalDirection.LeftToRight;
				}
				else
				{
					aaRectangle.HorizontalDirection = aaHorizontalDirection.RightToLeft;
				}
				aaRectangle.HorizontalPercentFill = (int)(m_fillPercent * 100f);
			}
			else
			{
				aaRectangle.FillBehavior = aaFillBehavior.Vertical;
				// A vertical LeftToRight fill grows upward, which matches the arrow and the label
				// positions.
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					aaRectangle.VerticalDirection = aaVerticalDirection.BottomToTop;
				}
				else
				{
					aaRectangle.VerticalDirection = aaVerticalDirection.TopToBottom;
				}
				// For example, a fill fraction of 0.37 becomes a VerticalPercentFill of 37.
				aaRectangle.VerticalPercentFill = (int)(m_fillPercent * 100f);
			}
			// The checkerboard is inset by one pixel and drawn first, so the rectangle is painted
			// over it.
			if (m_orientation == Orientation.Horizontal)
			{
				if (m_checkerImageWide != null)
				{
					e.Graphics.DrawImage(m_checkerImageWide, m_left + 1, m_top + 1, m_width - 1, m_height - 1);
				}
			}
			else if (m_checkerImageHigh != null)
			{
				e.Graphics.DrawImage(m_checkerImageHigh, m_left + 1, m_top + 1, m_width - 1, m_height - 1);
			}
			aaRectangle.Draw(e.Graphics);
			if (aaRectangle != null)
			{
				aaRectangle.Dispose();
				aaRectangle = null;
			}
			// The out values start at zero and an empty label, so a hidden label draws nothing.
			int left = 0;
			int left2 = 0;
			int top = 0;
			Size size = Size.Empty;
			string txtLabel = string.Empty;
			int left3 = 0;
			int left4 = 0;
			int top2 = 0;
			Size size2 = Size.Empty;
			string txtLabel2 = string.Empty;
			if (m_bShowMin)
			{
				txtLabel = string.Format(m_sMin, 100f * m_minPercent);
				// The label text is anchored at the strip end (0 for min, 1 for max).
				// DrawPercentLabels then draws a leader from that end to the m_minPercent point.
				GetPercentLabelsPos(e, txtLabel, m_minVal.ToString("g4"), 0f, out left, out left2, out top, out size);

			}
			if (m_bShowMax)
			{
				txtLabel2 = string.Format(m_sMax, 100f * m_maxPercent);
				GetPercentLabelsPos(e, txtLabel2, m_maxVal.ToString("g4"), 1f, out left3, out left4, out top2, out size2);
			}
			if (m_bShowMin)
			{
				DrawPercentLabels(e, txtLabel, m_minVal.ToString("g4"), m_minPercent, left, left2, top);
			}
			if (m_bShowMax)
			{
				DrawPercentLabels(e, txtLabel2, m_maxVal.ToString("g4"), m_maxPercent, left3, left4, top2);
			}
			// The arrow and the current value need both end labels to be shown.
			if (m_bShowMin && m_bShowMax)
			{
				DrawArrow(e);
				ShowTrackBarValue(e);
			}
		}

		/// <summary>
		/// Maps the thumb linearly from the track bar range onto Min..Max by reading
		/// m_trackBar.Value directly. For example, with a range of 0..100, a thumb at 40 and Min 0,
		/// Max 50, the result is 0 + 40 * 50 / 100 = 20. If the track bar range is empty, the
		/// result is Min.
		/// </summary>
		private float TrackerValueToFillValue(int iVal)
		{
			float result;
			if (m_trackBar.Maximum != m_trackBar.Minimum)
			{
				result = m_minVal + (float)(m_trackBar.Value - m_trackBar.Minimum) * (m_maxVal - m_minVal) / (float)(m_trackBar.Maximum - m_trackBar.Minimum);
			}
			else
			{
				result = m_minVal;
			}
			return result;
		}

		/// <summary>
		/// Turns the sample value back into a fraction of the range. For example, 20 in 0..50 gives
		/// 0.4. Equal Min and Max give 0, and the clamps keep the result between 0 and 1.
		/// </summary>
		private void CalculateFillPercent()
		{
			float iVal = TrackerValueToFillValue(m_trackBar.Value);
			m_fillPercent = 0f;
			if (m_maxVal != m_minVal)
			{
				m_fillPercent = (float)aaMath.Round((double)((iVal - m_minVal) / (m_maxVal - m_minVal)), 2);
			}
			if (m_fillPercent < 0f)
			{
				m_fillPercent = 0f;
			}
			if (m_fillPercent > 1f)
			{
				m_fillPercent = 1f;
			}
		}

		/// <summary>
		/// Draws the sample value with up to four significant digits ("g4", so 33.3333 shows as
		/// 33.33). It is centred just below a horizontal track bar, or placed 5 px right of a
		/// vertical one and centred on its height.
		/// </summary>
		private void ShowTrackBarValue(PaintEventArgs e)
		{
			float value = TrackerValueToFillValue(m_trackBar.Value);
			string s = value.ToString("g4");
			int x;
			int y;
			if (m_orientation == Orientation.Horizontal)
			{
				int center = aaMath.Round((double)m_trackBar.Left + 0.5 * (double)m_trackBar.Width);
				float textWidth = 0f;
				if (s.Length > 0 && m_bfont != null)
				{
					textWidth = e.Graphics.MeasureString(s, m_bfont).ToSize().Width;
				}
				x = aaMath.Round((float)center - 0.5f * textWidth);
				y = m_trackBar.Bottom - 1;
			}
			else
			{
				int center = aaMath.Round((double)m_trackBar.Top + 0.5 * (double)m_trackBar.Height);
				float textHeight = 0f;
				if (s.Length > 0 && m_bfont != null)
				{
					textHeight = e.Graphics.MeasureString(s, m_bfont).ToSize().Height;
				}
				x = m_trackBar.Right + 5;
				y = aaMath.Round((float)center - 0.5f * textHeight);
			}
			if (s.Length > 0 && m_bfont != null && m_brush != null)
			{
				e.Graphics.DrawString(s, m_bfont, m_brush, x, y);
			}
		}

		/// <summary>
		/// Draws a thick arrow over the middle half of the strip that points in the fill direction.
		/// It sits 10 px above a horizontal strip or 28 px left of a vertical one. For example,
		/// with m_left 10 and m_width 200, mid is 110, the shaft runs from 60 to 160, and the 22 px
		/// head ends at 160, so the line stops at 138.
		/// </summary>
		private void DrawArrow(PaintEventArgs e)
		{
			Point[] points = new Point[3];
			int x1;
			int x2;
			int y1;
			int y2;
			float start = 0f;
			float end = 1f;
			if (m_orientation == Orientation.Horizontal)
			{
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					x1 = aaMath.Round((float)m_left + start * (float)m_width);
					x2 = aaMath.Round((float)m_left + end * (float)m_width);
				}
				else
				{
					x1 = aaMath.Round((float)m_left + (1f - end) * (float)m_width);
					x2 = aaMath.Round((float)m_left + (1f - start) * (float)m_width);
				}
				y1 = m_top - 10;
				y2 = y1;
				int span = x2 - x1;
				// A zero-width strip gives a span of 0, which leaves the endpoints unshrunk.
				if (span > 0)
				{
					int mid = aaMath.Round((double)x1 + 0.5 * (double)span);
					x1 = aaMath.Round((float)mid - 0.25f * (float)span);
					x2 = aaMath.Round((float)mid + 0.25f * (float)span);
				}
				int headLength = 22;
				int headWidth = 6;
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					points[0] = new Point(x2 - headLength, y2 - headWidth);
					points[1] = new Point(x2, y2);
					points[2] = new Point(x2 - headLength, y2 + headWidth);
					x2 -= headLength;
				}
				else
				{
					points[0] = new Point(x1 + headLength, y2 - headWidth);
					points[1] = new Point(x1, y1);
					points[2] = new Point(x1 + headLength, y2 + headWidth);
					x1 += headWidth;
				}
			}
			else
			{
				x1 = m_left - 28;
				x2 = x1;
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					y1 = aaMath.Round((float)m_top + (1f - end) * (float)m_height);
					y2 = aaMath.Round((float)m_top + (1f - start) * (float)m_height);
				}
				else
				{
					y1 = aaMath.Round((float)m_top + start * (float)m_height);
					y2 = aaMath.Round((float)m_top + end * (float)m_height);
				}
				int span = y2 - y1;
				if (span > 0)
				{
					int mid = aaMath.Round((double)y1 + 0.5 * (double)span);
					// In the vertical case y1 is the lower point, so with LeftToRight the head
					// sits at the upper end y2 and points up.
					y1 = aaMath.Round((float)mid + 0.25f * (float)span);
					y2 = aaMath.Round((float)mid - 0.25f * (float)span);
				}
				int headWidth = 6;
				int headLength = 22;
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					points[0] = new Point(x2 - headWidth, y2 + headLength);
					points[1] = new Point(x2, y2);
					points[2] = new Point(x2 + headWidth, y2 + headLength);
					y2 += headLength;
				}
				else
				{
					points[0] = new Point(x1 - headWidth, y1 - headLength);
					points[1] = new Point(x1, y1);
					points[2] = new Point(x1 + headWidth, y1 - headLength);
					y1 -= headLength;
				}
			}
			// Nothing is drawn unless the remaining shaft is longer than 4 px.
			if (m_thickPen != null && ((m_orientation == Orientation.Horizontal && Math.Abs(x1 - x2) > 4) || (m_orientation == Orientation.Vertical && Math.Abs(y1 - y2) > 4)))
			{
				e.Graphics.DrawLine(m_thickPen, x1, y1, x2, y2);
				using (Brush brush = new SolidBrush(Color.Black))
				{
					e.Graphics.FillPolygon(brush, points);
				}
			}
		}

		/// <summary>
		/// Draws the label at its precomputed position and the number 10 px below it. A two-segment
		/// leader runs from the percent point on the strip edge, 3 px outward, then along the strip
		/// to the end nearest the number (horizontal) or the label (vertical).
		/// </summary>
		private void DrawPercentLabels(PaintEventArgs e, string txtLabel, string sNum, float percent, int left, int left1, int top)
		{
			if (txtLabel.Length == 0)
			{
				return;
			}
			e.Graphics.DrawString(txtLabel, m_sbFont, m_brush, left, top);
			float position;
			// This position mirrors GetPercentLabelsPos, so leader lines and labels agree about
			// which end is 0.
			if (m_orientation == Orientation.Horizontal)
			{
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					position = percent;
				}
				else
				{
					position = 1f - percent;
				}
			}
			else if (m_fillDir == aaHorizontalDirection.LeftToRight)
			{
				position = 1f - percent;
			}
			else
			{
				position = percent;
			}
			int x0;
			int y0;
			int x;
			int x2;
			int y;
			int y2;
			if (m_orientation == Orientation.Horizontal)
			{
				x0 = aaMath.Round((float)m_left + position * (float)m_width);
				x = x0;
				y0 = m_top;
				y = y0 - 3;
				// A number that starts left of the strip gets its leader run to the strip's left
				// end, otherwise to its right end.
				if (left1 < m_left)
				{
					x2 = m_left;
				}
				else
				{
					x2 = m_left + m_width;
				}
				y2 = y;
			}
			else
			{
				x0 = m_left;
				x = x0 - 3;
				y0 = aaMath.Round((float)m_top + position * (float)m_height);
				y = y0;
				x2 = x;
				if (top < m_top)
				{
					y2 = m_top;
				}
				else
				{
					y2 = m_top + m_height;
				}
			}
			e.Graphics.DrawLine(m_pen, x0, y0, x, y);
			e.Graphics.DrawLine(m_pen, x, y, x2, y2);
			if (sNum.Length > 0 && m_sFont != null && m_brush != null)
			{
				e.Graphics.DrawString(sNum, m_sFont, m_brush, left1, top + 10);
			}
		}

		/// <summary>
		/// Computes where a label and its number go without drawing anything. Horizontally, the
		/// label is centred over the strip end and sits 22 px above the strip. For example, with
		/// m_left 10, m_width 200, LeftToRight, percent 1 and a 40 px label, left is 190.
		/// Vertically, the label ends 4 px left of the strip. When a number is present, the label
		/// is centred on the end using the number's height plus the 10 px gap. The number is then
		/// centred under the label.
		/// </summary>
		private void GetPercentLabelsPos(PaintEventArgs e, string txtLabel, string sNum, float percent, out int left, out int left1, out int top, out Size size)
		{
			left = 0;
			left1 = 0;
			top = 0;
			size = Size.Empty;
			if (txtLabel.Length == 0)
			{
				return;
			}
			if (txtLabel.Length > 0 && m_sbFont != null)
			{
				size = e.Graphics.MeasureString(txtLabel, m_sbFont).ToSize();
			}
			if (m_orientation == Orientation.Horizontal)
			{
				float position;
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					position = percent;
				}
				else
				{
					position = 1f - percent;
				}
				left = aaMath.Round((float)m_left + position * (float)m_width - 0.5f * (float)size.Width);
				top = m_top - 22;
			}
			else
			{
				left = m_left - size.Width - 4;
				float position;
				if (m_fillDir == aaHorizontalDirection.LeftToRight)
				{
					position = 1f - percent;
				}
				else
				{
					position = percent;
				}
				if (sNum.Length > 0)
				{
					int numHeight = 0;
					if (m_sFont != null)
					{
						numHeight = e.Graphics.MeasureString(sNum, m_sFont).ToSize().Height;
					}
					top = aaMath.Round((float)m_top + position * (float)m_height - 0.5f * (float)(numHeight + 10));
					// This covers the end that sits at the top of the strip (max with LeftToRight,
					// min with RightToLeft), and moves it 2 px down.
					if ((percent == 1f && m_fillDir == aaHorizontalDirection.LeftToRight) || (percent == 0f && m_fillDir == aaHorizontalDirection.RightToLeft))
					{
						top += 2;
					}
				}
				else
				{
					top = aaMath.Round((float)m_top + position * (float)m_height - 0.5f * (float)size.Height);
				}
			}
			if (sNum.Length > 0)
			{
				int center = aaMath.Round((float)left + 0.5f * (float)size.Width);
				int numWidth = 0;
				if (m_sFont != null)
				{
					numWidth = e.Graphics.MeasureString(sNum, m_sFont).ToSize().Width;
				}
				left1 = aaMath.Round((float)center - 0.5f * (float)numWidth);
			}
		}

		/// <summary>
		/// Releases the styles, pens, fonts, brush, container and images whatever the value of
		/// disposing; each is nulled so a repeated call skips it.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			if (m_fillStyle != null)
			{
				m_fillStyle.Dispose();
				m_fillStyle = null;
			}
			if (m_unfilledStyle != null)
			{
				m_unfilledStyle.Dispose();
				m_unfilledStyle = null;
			}
			if (m_pen != null)
			{
				m_pen.Dispose();
				m_pen = null;
			}
			if (m_thickPen != null)
			{
				m_thickPen.Dispose();
				m_thickPen = null;
			}
			if (m_bfont != null)
			{
				m_bfont.Dispose();
				m_bfont = null;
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
			if (m_brush != null)
			{
				m_brush.Dispose();
				m_brush = null;
			}
			if (m_container != null)
			{
				m_container.Dispose();
				m_container = null;
			}
			if (m_checkerImageWide != null)
			{
				m_checkerImageWide.Dispose();
				m_checkerImageWide = null;
			}
			if (m_checkerImageHigh != null)
			{
				m_checkerImageHigh.Dispose();
				m_checkerImageHigh = null;
			}
			base.Dispose(disposing);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// The track bar runs from the default minimum of 0 to 100 with no ticks, so a thumb step
		/// is one hundredth of the Min..Max range.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(aaPercentFillPreviewControl));
			m_trackBar = new System.Windows.Forms.TrackBar();
			((System.ComponentModel.ISupportInitialize)(m_trackBar)).BeginInit();
			SuspendLayout();
			resources.ApplyResources(m_trackBar, "m_trackBar");
			m_trackBar.Cursor = System.Windows.Forms.Cursors.NoMoveHoriz;
			m_trackBar.Maximum = 100;
			m_trackBar.Name = "m_trackBar";
			m_trackBar.TickFrequency = 0;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			Controls.Add(m_trackBar);
			Name = "aaPercentFillPreviewControl";
			((System.ComponentModel.ISupportInitialize)(m_trackBar)).EndInit();
			ResumeLayout(false);

		}
	}
}
