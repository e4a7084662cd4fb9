using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	using System.Drawing;
	using ElleLix.Visualization.GraphicLibrary;
    using ElleLix.Visualization.GraphicLibrary.Common;

	/// <summary>
	/// Summary description for aaZoomPanel.
	/// </summary>
	public class aaZoomPanel : Panel
	{
		/// <summary>
		/// Maximum zooming scale
		/// </summary>
		protected const float m_maxZoomScale = 5.0f;
		
		/// <summary>
		/// Minimum zooming scale
		/// </summary>
		protected const float m_minZoomScale = 0.25f;

		/// <summary>
		/// Zoom Increment level
		/// </summary>
		protected const float m_zoomIncrement = 0.25f;

		/// <summary>
		/// The zoom transformation martix
		/// </summary>
		protected aaMatrix m_zoomTransformation = new aaMatrix();

		/// <summary>
		/// Current zooming factor
		/// </summary>
		protected float m_zoomScale = 1.0f;

		/// <summary>
		/// Constructs an instance of class aaZoomPanel 
		/// </summary>
		public aaZoomPanel()
		{
		}

		/// <summary>
		/// Returns or sets the current zooming factor
		/// </summary>
		public float ZoomScale
		{
			get { return m_zoomScale; }
			set 
			{ 
				// The value is not clamped here, and Zoom(float, PointF) does not clamp either.
				// Only ZoomIn, ZoomOut, the wheel handler and the rectangle overload keep it
				// within 0.25 to 5. A zero scale makes the DC-to-WC conversions divide by zero.
				m_zoomScale = value;
				//updates the zooming matrix
				if (m_zoomTransformation != null) m_zoomTransformation.Dispose();
				m_zoomTransformation = new aaMatrix();
				m_zoomTransformation.Scale(m_zoomScale, m_zoomScale, MatrixOrder.Prepend);
			}
		}

		/// <summary>
		/// Performs the zooming transformation
		/// </summary>
		public virtual void Zoom(float zoomScale, PointF zoomCenter)
		{
			// An unchanged scale returns without invalidating, so no repaint happens.
			if (m_zoomScale == zoomScale) return;
			ZoomScale = zoomScale;
            this.Invalidate();
		}

		/// <summary>
		/// Performs the zoom transformation
		/// </summary>
		/// <param name="zoomRect">A rectangular zoom area</param>
		/// <param name="viewPortSize">The visable viewport size</param>
		public void Zoom(aaRectangleStruct zoomRect, Size viewPortSize)
		{	
			//performs the required transformation
			float newScaleX = viewPortSize.Width / (zoomRect.Width);
			// Example: a viewport of 800x600 and a rect of 200x100 give scaleX 4 and scaleY 6. The
			// smaller scale wins so the whole rect fits: height grows to 600/4 = 150 and Y moves
			// up by 25, keeping the center. A zero-sized rect divides by zero.
			float newScaleY = viewPortSize.Height / (zoomRect.Height);

			//Get the new zoom center
			PointF newZoomCenter;
			float newScale = m_zoomScale;

			//Case 1: scale x is smaller than scale y, need adjust scale y before zoom
			if (newScaleX < newScaleY)
			{
				//Calculate the adjustment
				float finalHeight = viewPortSize.Height / newScaleX;

				//The new rectangle is zoomRect with AdjustY. AdjustX is 0 in this case.
				zoomRect.Y = zoomRect.Y - (finalHeight - zoomRect.Height) / 2;
				zoomRect.Height = finalHeight;
				newScale = newScaleX;
               
			}
			//Case 2: scale x is greater than scale y, need adjust scale x before zoom.
			else
			{
				//Calculate the adjustment
				float finalWidth = viewPortSize.Width / newScaleY;
				// X moves left by half the added width, so the center is unchanged.
				zoomRect.X = zoomRect.X - (finalWidth - zoomRect.Width) / 2;
				zoomRect.Width = finalWidth;
				newScale = newScaleY;
               
			}

			//Scale cannot out of the whole zooming range
			if (newScale > m_maxZoomScale)
			{
				newScale = m_maxZoomScale;
			}
			else if (newScale < m_minZoomScale)
			{
				newScale = m_minZoomScale;
			}
			// The center comes from the adjusted rect, which shares the original rect's center.
			// Clamping changes only the scale: a rect 100 wide in an 800-wide viewport asks for 8
			// and is shown at 5 with extra margin.
			newZoomCenter = new PointF(zoomRect.X + zoomRect.Width / 2, zoomRect.Y + zoomRect.Height / 2);
			
			//Zoom to new area
			Zoom(newScale, newZoomCenter);
		}

		/// <summary>
		///  Performs the zoom in transformation 
		/// </summary>
		/// <param name="zoomCenter">The zoom center</param>
		/// 
		protected void ZoomIn(PointF zoomCenter)
		{
			// Example: after a rectangle zoom to 4.9, this gives 5.0 rather than 5.15.
			float newScale = m_zoomScale + m_zoomIncrement;
			if (newScale > m_maxZoomScale)
			{
				newScale = m_maxZoomScale;
			}
			Zoom(newScale, zoomCenter);

		}
        
		/// <summary>
		///  Performs the zoom out transformation 
		/// </summary>
		/// <param name="zoomCenter"> The zoom center</param>
		protected void ZoomOut(PointF zoomCenter)
		{
			float newScale = m_zoomScale - m_zoomIncrement;
			if (newScale < m_minZoomScale)
			{
				newScale = m_minZoomScale;
			}
			Zoom(newScale, zoomCenter);

		}

		/// <summary>
		/// Performs the zooming transformation in/out based on the mouse wheel
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			//Only works when Ctrl key is pressed
			if ((ModifierKeys & Keys.Control) == Keys.Control)
			{
				//Determines the zooming factor and zoom center.
				float newScale = m_zoomScale;
				// Each wheel event moves one 0.25 step regardless of the size of Delta. A Delta of
				// 0 counts as zoom out.
				if (e.Delta > 0)
				{
					newScale = newScale + m_zoomIncrement;
				}
				else
				{
					newScale = newScale - m_zoomIncrement;
				}

				//Keep the scale within the zooming range
				if (newScale < m_minZoomScale)
				{
					newScale = m_minZoomScale;
				}
				else if (newScale > m_maxZoomScale)
				{
					newScale = m_maxZoomScale;
				}

				PointF zoomCenter = GetZoomCenter();
				//Zooming
				Zoom(newScale, zoomCenter);
			}
			else
			{
				base.OnMouseWheel(e);
			}
		}

		internal virtual PointF GetZoomCenter()
		{
			// Left and Top are in the parent's coordinates, so this is the panel's center in its
			// parent's client space, not in its own.
			return new PointF(Left + Width / 2, Top + Height / 2);
		}

		/// <summary>
		/// Translate a given point from the device context to the world 
		/// coordinates
		/// </summary>
		/// <param name="x">The x coordinate in DC</param>
		/// <param name="y">The y coordinate in DC</param>
		/// <returns>A point in world coordinates</returns>
		/// 
		public PointF TranslateDC2WC(float x, float y)
		{
			PointF point;
			// Example: at scale 2, device (100, 50) maps to world (50, 25).
			point = new PointF(x / m_zoomScale, y / m_zoomScale);
			return point;
		}

		/// <summary>
		/// Translate a given point from world coordinates to device context
		/// </summary>
		/// <param name="X"> The X coordinate in world space</param>
		/// <param name="Y"> The Y coordinate in world space</param>
		/// <returns>Coordinates point point in the Device space</returns>
		public System.Drawing.Point TranslateWC2DC(float X, float Y)
		{
            // Rounds to whole device pixels, so converting back with TranslateDC2WC can differ
            // from the original point. The PointF overload keeps fractions.
            return new System.Drawing.Point(ElleLix.Visualization.GraphicLibrary.Common.aaMath.Round(X * m_zoomScale), ElleLix.Visualization.GraphicLibrary.Common.aaMath.Round(Y * m_zoomScale));
		}

		/// <summary>
		/// Translate a given point from world coordinates to device context
		/// </summary>
		/// <param name="pt"> The Point in world space</param>
		/// <returns>Coordinates point point in the Device space</returns>
        public PointF TranslateWC2DC(PointF pt)
        {
            return new PointF(pt.X * m_zoomScale, pt.Y * m_zoomScale);
        }

        /// <summary>
        /// Method that translates a world coordinate rectangle to a device coordinate
        /// rectangle
        /// </summary>
        /// <param name="rect">World coordinate rectangle</param>
        /// <returns>Device coordinate rectangle</returns>
        internal aaRectangleStruct TranslateWC2DC(aaRectangleStruct rect)
        {
            return new aaRectangleStruct(rect.X * m_zoomScale,
                                                rect.Y * m_zoomScale,
                                                rect.Width * m_zoomScale,
                                                rect.Height * m_zoomScale);
        }

        /// <summary>
        /// Method that translates a device coordinate rectangle to a world coordinate
        /// rectangle
        /// </summary>
        /// <param name="rect">Device coordinate rectangle</param>
        /// <returns>World coordinate rectangle</returns>
        internal aaRectangleStruct TranslateDC2WC(aaRectangleStruct rect)
        {
            return new aaRectangleStruct(rect.X / m_zoomScale,
                                                rect.Y / m_zoomScale,
                                                rect.Width / m_zoomScale,
                                                rect.Height / m_zoomScale);
        }

        /// <summary>
        /// Method that translates a device coordinate rectangle to a world coordinate
        /// rectangle
        /// </summary>
        /// <param name="rect">Device coordinate rectangle</param>
        /// <returns>World coordinate rectangle</returns>
        internal aaRectangleStruct TranslateDC2WC(Rectangle rect)
        {
            return new aaRectangleStruct(rect.X / m_zoomScale,
                                                rect.Y / m_zoomScale,
                                                rect.Width / m_zoomScale,
                                                rect.Height / m_zoomScale);
        }
	}
}
