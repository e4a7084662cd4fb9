/*
 * A Windows Forms control that previews a graphic element and marks its editable points, so one
 * point can be picked out. DrawPreview clones the element through CloneAndFit and scales the clone
 * into a rectangle centred in the picture box. It then collects the clone's points with LoadPoints
 * and renders the outline and point markers into a new bitmap. DrawSelection redraws the same
 * clone and points with one index highlighted, and does nothing while no clone exists. The methods
 * share x_Element, m_elemType, ptsCollection and rectFit, so DrawPreview must run before
 * DrawSelection has anything to show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ElleLix.Diagnostics;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    public class aaPointPreviewControl : UserControl 
    {      
      /// <summary>
      /// The scaled copy that is actually drawn; this control owns it and disposes it when it is
      /// replaced or when the control is disposed.
      /// </summary>
      aaGraphicElement x_Element = null; // element clone
      aaGraphicElement m_OriginalElement = null; // element passed in, do not touch
      /// <summary>
      /// Target rectangle in picture box pixels, computed by CalculateNewDimensions before the
      /// clone is moved into it.
      /// </summary>
      aaRectangleStruct rectFit;
		  /// <summary>
		  /// Points marked in the preview, in order; the index passed to DrawSelection refers to
		  /// this list.
		  /// </summary>
		  private List<PointF> ptsCollection = new List<PointF>();
		  /// <summary>
		  /// Type of the element last passed to LoadPoints; it decides whether the outline is drawn
		  /// by the element itself or as its bounding polygon.
		  /// </summary>
		  private aaGraphicElementType m_elemType = aaGraphicElementType.Rectangle;
		  private IContainer components = null;
		  private PictureBox pbPreview;

		  public aaPointPreviewControl()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Component.Dispose suppresses finalization, so this only runs, and logs, when the control
		/// was never disposed.
		/// </summary>
		~aaPointPreviewControl()
		{
			aaVisLogger.LogDisposeError(GetType());
		}

		/// <summary>
		/// Poly shapes contribute all their control points and a line its start and end; any other
		/// type contributes only its first bounding point. It is called with the fitted clone, so
		/// the points are already in preview coordinates.
		/// </summary>
		void LoadPoints(aaGraphicElement m_Element)
		{
			ptsCollection.Clear();
			m_elemType = m_Element.Type;
			aaPolyShape polyshape = null;
			aaLine line = null;
			if (m_elemType == aaGraphicElementType.FreehandLine || m_elemType == aaGraphicElementType.Freepolygon ||
				 m_elemType == aaGraphicElementType.PolyLine ||
				 m_elemType == aaGraphicElementType.PolySpline)
			{
				polyshape = (aaPolyShape)m_Element;
				ptsCollection.AddRange(polyshape.ControlPoints);
			}
			else if(m_elemType == aaGraphicElementType.Line)
			{
				line = (aaLine)m_Element;
				ptsCollection.Add(line.Start);
				ptsCollection.Add(line.End);
			}
			else
			{
				PointF pf = (PointF)m_Element.BoundingPoints[0];
				ptsCollection.Add(pf);
			}
		}

		/// <summary>
		/// Forces a solid, 1-wide black line so the preview outline ignores the original's styling;
		/// elements without line style data are left as they are.
		/// </summary>
		void SetElementDefaults()
		{
			if(x_Element.LineStyleData != null)
			x_Element.LineStyleData.LineStyle = new aaLineStyle( aaLinePattern.Solid, 1, aaColor.Black);
		}


    /// <summary>
    /// Replaces x_Element with a copy of elem fitted into rectFit. A null elem leaves x_Element
    /// null, so the drawing methods draw nothing new.
    /// </summary>
    void CloneAndFit(aaGraphicElement elem)
		{
			m_OriginalElement = elem;

			// clean up previous x_Element
			if (x_Element != null)
			{
				x_Element.Dispose();
				x_Element = null;
			}

			// clone
			if (m_OriginalElement != null)
			{
				// hack to speed up cloning process
				// store variables nulled out during clone process
				// otherwise clone will clone a huge number of unused references
				aaGraphicAttributeManager m_graphicAttributeManager = m_OriginalElement.m_graphicAttributeManager;
				m_OriginalElement.m_graphicAttributeManager = null;
				aaAnimationList m_animations = m_OriginalElement.m_animations;
				m_OriginalElement.m_animations = null;

				// rectangle clone doesnt work when the animation is highlight fill
				var elementType = m_OriginalElement.Type;
				// Only these point-based types are cloned; every other type, or a failed clone, is
				// stood in for by a plain aaRectangle at the original's position and size.
				if (elementType == aaGraphicElementType.FreehandLine || 
				    elementType == aaGraphicElementType.Freepolygon ||
				    elementType == aaGraphicElementType.PolyLine ||
				    elementType == aaGraphicElementType.PolySpline ||
				    elementType == aaGraphicElementType.Line)
				{
					try
					{
						x_Element = (aaGraphicElement)m_OriginalElement.Clone();
					}
					catch (Exception exception)
					{
						// Catch point animation clone errors because no wizard can be shown now.
						// will not be able to show wizard, set up default type

						Logger.LogWarning(string.Format(
							"Point animation clone element '{0}' failed: {1}. Point animation may not be configured properly.",
							m_OriginalElement.HierarchicalName, exception.Message));
						
						// going to create default element below.
					}
				}

				// if it is rect or shape that was not cloned, create default type
				if (x_Element == null) 
				{
					x_Element = new aaRectangle((float)m_OriginalElement.X, (float)m_OriginalElement.Y, (float)m_OriginalElement.Width, (float)m_OriginalElement.Height);
				}

				m_OriginalElement.m_graphicAttributeManager = m_graphicAttributeManager;
				m_OriginalElement.m_animations = m_animations;
				SetElementDefaults();
				// Sizes come from the original, truncated to int, not from the clone.
				CalculateNewDimensions((int)m_OriginalElement.Width, (int)m_OriginalElement.Height);

				// locked element can move during transform, so remove lock during transform
				bool bWasLocked = false;
				if (x_Element.Locked)
				{
					x_Element.Locked = false;
					bWasLocked = true;
				}
				// the clone and fit of x_element is default bottom right to top left when fit is complete
                x_Element.SetBaseDimension(rectFit.X, rectFit.Y, rectFit.Width, rectFit.Height, aaGrabHandle.Move);
				// The order here matters: the base dimension is set with a Move handle, then the
				// current dimension, then the bounds, and finally the bounds are recalculated.
				// This way the control points and bounding points read later by LoadPoints and
				// DrawRectangle reflect rectFit.
				x_Element.SetDimension(rectFit.X, rectFit.Y, rectFit.Width, rectFit.Height); // resets base to current
				x_Element.SetBounds(rectFit, BoundsSpecified.All);
				x_Element.RecalculateBounds(true, true);

				// restore lock
				if (bWasLocked)
				{
					x_Element.Locked = true;
				}

			}

		}

		// used by point expression preview selector
		public void DrawPreview(aaGraphicElement m_Element)
		{
      // The bitmap is built at the picture box's client size and shown with StretchImage. Each
      // call assigns a new Bitmap to pbPreview.Image.
      CloneAndFit(m_Element);            

      if (x_Element != null)
			{
				LoadPoints(x_Element);

				var img = new Bitmap(pbPreview.ClientSize.Width, pbPreview.ClientSize.Height);
				Graphics gfx = Graphics.FromImage(img);
                gfx.SmoothingMode = SmoothingMode.AntiAlias;
                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
				// draw shape outline, always use black
				if (m_elemType == aaGraphicElementType.FreehandLine || m_elemType == aaGraphicElementType.Freepolygon ||
					 m_elemType == aaGraphicElementType.PolyLine ||
					 m_elemType == aaGraphicElementType.PolySpline || m_elemType == aaGraphicElementType.Line)
				{
                    x_Element.DrawPrimitive(gfx, x_Element.LinePen, null, x_Element.TextBrush, x_Element.m_parentStatusTextFont, aaDrawOptions.UseDrawingOffsets);
				}
				else
				{
					DrawRectangle(gfx, x_Element.BoundingPoints);
				}
				// finally, draw points
				gfx = DrawPoints(gfx, -1);
                pbPreview.SizeMode = PictureBoxSizeMode.StretchImage;
				pbPreview.Image = img;
			}
		}

		/// <summary>
		/// Converts the bounding points to PointF and strokes the closed polygon through them with
		/// a 1-pixel black pen.
		/// </summary>
		void DrawRectangle(Graphics gfx, aaPointF[] pts)
		{
			List<PointF> ptsF = new List<PointF>();
			foreach (var point in pts)
			{
				ptsF.Add((PointF)point);
			}

			using (var pen = new Pen(Color.Black, 1))
			{
				using (var gpath = new GraphicsPath())
				{
					gpath.AddPolygon(ptsF.ToArray());
					gfx.DrawPath(pen, gpath);
				}
			}
		}

		// called from UI
		public void DrawSelection(int point)
		{
			// Uses the clone and ptsCollection left by the last DrawPreview. A point index outside
			// the list simply highlights nothing.
			if (x_Element != null)
			{
				var img = new Bitmap(pbPreview.ClientSize.Width, pbPreview.ClientSize.Height);
				Graphics gfx = Graphics.FromImage(img);
                gfx.SmoothingMode = SmoothingMode.AntiAlias;
                gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
                gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;

				// draw shape outline, always use black
				if (m_elemType == aaGraphicElementType.FreehandLine || m_elemType == aaGraphicElementType.Freepolygon ||
					 m_elemType == aaGraphicElementType.PolyLine ||
					 m_elemType == aaGraphicElementType.PolySpline || m_elemType == aaGraphicElementType.Line)
				{
					x_Element.DrawPrimitive(gfx, x_Element.LinePen, null, x_Element.TextBrush, x_Element.m_parentStatusTextFont, aaDrawOptions.UseDrawingOffsets);
				}
				else
				{
					DrawRectangle(gfx, x_Element.BoundingPoints);
				}
				// finally, draw points
				gfx = DrawPoints(gfx, point);

				pbPreview.SizeMode = PictureBoxSizeMode.StretchImage;
                
                pbPreview.Image = img;
			}
		}

		/// <summary>
		/// Unselected points get a blue dot 6 pixels wide. The point at the given index gets a red
		/// dot 10 pixels wide inside a yellow ring 12 pixels wide. The same Graphics is returned.
		/// </summary>
		private Graphics DrawPoints(Graphics gfx, int point)
		{
			using (var fillbrush = new SolidBrush(Color.Blue))
			{
				for (int i = 0; i < ptsCollection.Count; i++)
				{
					PointF pf = ptsCollection[i];
					if (i == point)
					{
						using (var selectedpointbrush = new SolidBrush(Color.Red))
						{
							Rectangle centerpoint = GetCircleBound(pf, 5);
							gfx.FillEllipse(selectedpointbrush, centerpoint);

							using (var yellowpen = new Pen(Color.Yellow))
							{
								Rectangle selectorpoint = GetCircleBound(pf, 6);
								gfx.DrawEllipse(yellowpen, selectorpoint);
							}
						}
					}
					else
					{
						Rectangle centerpoint = GetCircleBound(pf, 3);
						gfx.FillEllipse(fillbrush, centerpoint);
					}
				}
			}
			return gfx;
		}

        void CalculateNewDimensions(int elemWidth, int elemHeight)
        {
            System.Drawing.Size szFit;
            Point pt = new Point(0, 0);

            // A rotated element is fitted by its diagonal on both sides so any rotation stays
            // inside the box. For example, 30x40 gives 50x50, fitted into half the picture box.
            if (m_OriginalElement.Angle != 0)
            {
                // Calculate Diaganal of element
                int imgWidth = (int)Math.Sqrt(((elemWidth * elemWidth) + (elemHeight * elemHeight)));

                // Calculate New Dimesion for Bitmap based on PictureBox Dimesions
                szFit = GetNewDimension(imgWidth, imgWidth, true);
            }
            else
            {

                // Calculate New Dimesion for Bitmap based on PictureBox Dimesions
                szFit = GetNewDimension(elemWidth, elemHeight, false);
            }

            // Calculate New Origin for Bitmap based on PictureBox Dimesions
            pt = GetNewOrigins(szFit.Width, szFit.Height, pbPreview.Width, pbPreview.Height);
            // Example with the default 200x175 box and an unrotated 100x50 element: 75% gives
            // 150x131, and the ratios are 1.5 (width) and 2.62 (height). The smaller ratio, 1.5,
            // yields 150x75, centred at (25,50).
            rectFit = new aaRectangleStruct(pt.X, pt.Y, szFit.Width, szFit.Height);
        }



		/// <summary>
		/// Returns a square with side 2*radius centred on the point after truncating its
		/// coordinates. For example, (10.7,4.2) with radius 3 gives (7,1,6,6).
		/// </summary>
		private Rectangle GetCircleBound(PointF pt, int radius)
		{
			int x = (int)pt.X - radius;
			int y = (int)pt.Y - radius;
			int width = (int)(2 * radius);
			int height = (int)(2 * radius);

			return new Rectangle(x, y, width, height);
		}

		/// <summary>
		/// The results are truncated. For example, 200x175 at 50 gives 100x87, since 87.5 is cut to
		/// 87.
		/// </summary>
		private Size ScaleByPercent(int width, int height, double Percent)
		{
			float pct = (float)Percent / 100f;
			int w1 = (int)(width * pct);
			int h1 = (int)(height * pct);
			return new Size(w1, h1);
		}

		private Size GetNewDimension(int sourceWidth, int sourceHeight, bool bAngle)
		{
			int destX = 0;
			int destY = 0;
			float nPercent = 0;
			float nPercentW = 0;
			float nPercentH = 0;

			// Zero sides become 1 so the ratios below never divide by zero.
			if (sourceHeight == 0)
				sourceHeight = 1;
			if (sourceWidth == 0)
				sourceWidth = 1;

			Size sizePB;
			if (bAngle == false)
				sizePB = ScaleByPercent(pbPreview.Width, pbPreview.Height, 75);
			else
				sizePB = ScaleByPercent(pbPreview.Width, pbPreview.Height, 50);

			int destWidth = sizePB.Width;
			int destHeight = sizePB.Height;
			nPercentW = ((float)destWidth / (float)sourceWidth);
			nPercentH = ((float)destHeight / (float)sourceHeight);

			// The smaller of the two ratios is used for both sides, so the aspect ratio is kept
			// and both sides fit the scaled box.
			if (nPercentH < nPercentW)
			{
				nPercent = nPercentH;
				destX = System.Convert.ToInt16((destWidth - (sourceWidth * nPercent)) / 2);
			}
			else
			{
				nPercent = nPercentW;
				destY = System.Convert.ToInt16((destHeight - (sourceHeight * nPercent)) / 2);
			}

			// Rounded up, so a side may exceed the scaled box by at most one pixel.
			int destinationWidth = (int)Math.Ceiling(sourceWidth * nPercent);
			int destinationHeight = (int)Math.Ceiling(sourceHeight * nPercent);

			return new Size(destinationWidth, destinationHeight);
		}


		private Point GetNewOrigins(int srcWidth, int srcHeight, int destWidth, int destHeight)
		{
			// Centres the source rectangle; the offset goes negative when the source is larger
			// than the destination.
			int destX = ((destWidth - srcWidth) / 2);
			int destY = ((destHeight - srcHeight) / 2);

			return new Point(destX, destY);
		}


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            // dispose of aaGraphicElement clone
			if (x_Element != null)
			{
				// The clone is owned here and is disposed even when disposing is false; the
				// original element is never disposed by this control.
				x_Element.Dispose();
			}

			base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a transparent picture box docked to fill the control, both 200x175, so
        /// pbPreview.Width and Height follow the control's size.
        /// </summary>
        private void InitializeComponent()
        {
            this.pbPreview = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // pbPreview
            // 
            this.pbPreview.BackColor = System.Drawing.Color.Transparent;
            this.pbPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbPreview.Location = new System.Drawing.Point(0, 0);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(200, 175);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPreview.TabIndex = 0;
            this.pbPreview.TabStop = false;
            // 
            // aaPointPreviewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pbPreview);
            this.Name = "aaPointPreviewControl";
            this.Size = new System.Drawing.Size(200, 175);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
