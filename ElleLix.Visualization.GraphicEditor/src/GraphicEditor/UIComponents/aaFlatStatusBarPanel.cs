/*
 * Owner-draws a flat status bar panel. DrawPanel maps the panel's Alignment onto a private
 * StringFormat and draws the text vertically centred in the panel bounds. DrawBorder then outlines
 * the panel with a one-pixel dark rectangle and keeps that rectangle in PanelBounds.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
	/// <summary>
	/// Summary description for aaFlatStatusBarPanel.
	/// </summary>
	public class aaFlatStatusBarPanel : StatusBarPanel
	{
		#region Member Variables
		/// <summary>
		/// Cloned so that setting Alignment on each draw leaves the shared GenericTypographic
		/// instance untouched; Dispose releases it.
		/// </summary>
		private StringFormat m_sFormat = StringFormat.GenericTypographic.Clone() as StringFormat;
		#endregion

		#region Properties
		public Rectangle PanelBounds
		{
			get;
			private set;
		}
		#endregion

		#region Constructor/Destructor
		public aaFlatStatusBarPanel() : base()
		{
			// Make sure that it is owner drawn
			this.Style = StatusBarPanelStyle.OwnerDraw;
			this.BorderStyle = StatusBarPanelBorderStyle.None;
		}
		#endregion

		#region Methods
		public virtual void DrawPanel(StatusBarDrawItemEventArgs sbdiea)
		{
			// get the graphic component to draw with
			Graphics g = sbdiea.Graphics;

			switch(this.Alignment)
			{
				case HorizontalAlignment.Left:
					m_sFormat.Alignment = StringAlignment.Near;
					break;
				case HorizontalAlignment.Center:
					m_sFormat.Alignment = StringAlignment.Center;
					break;
				case HorizontalAlignment.Right:
					m_sFormat.Alignment = StringAlignment.Far;
					break;
			}

			// draw the text
			RectangleF textBounds = new RectangleF(
				sbdiea.Bounds.X+1, 
				sbdiea.Bounds.Y+(sbdiea.Bounds.Height-sbdiea.Font.Height)/2, 
				sbdiea.Bounds.Width-2, 
				sbdiea.Bounds.Height-(sbdiea.Bounds.Height-sbdiea.Font.Height));
			// The text rectangle's height reduces to the font height. With bounds height 22 and
			// font height 14, the text starts 4 pixels below Bounds.Y, is 14 high, and is inset
			// one pixel on each side.
			g.DrawString(this.Text, sbdiea.Font, SystemBrushes.ControlText, textBounds, m_sFormat);
			
			DrawBorder(sbdiea);
		}

		protected virtual void DrawBorder(StatusBarDrawItemEventArgs drawEventArgs)
		{
			// draw the rectangle
			Rectangle rect = new Rectangle(drawEventArgs.Bounds.X,
				drawEventArgs.Bounds.Y, 
				drawEventArgs.Bounds.Width-1,
				drawEventArgs.Bounds.Height-1);
			// Width and height are reduced by one because DrawRectangle paints one pixel beyond
			// them. PanelBounds changes only when the panel is drawn.
			PanelBounds = rect;
			drawEventArgs.Graphics.DrawRectangle(SystemPens.ControlDark, rect);
		}
		#endregion

		#region Event Handlers
		protected override void Dispose( bool disposing )
		{
			if (m_sFormat != null)
			{
				m_sFormat.Dispose();
				m_sFormat = null;
			}
		}
		#endregion
	}
}
