/*
 * Paints a background over the base BackColor fill and can then draw a one-pixel line through the
 * middle. BackgroundStyle picks how: SolidColor covers the panel with BackColor1, VerticalGradient
 * blends BackColor1 at the top into BackColor2 at the bottom, and any other style fades white into
 * BackColor over the top GradientStopPosition pixels when that value is positive. Each property
 * setter invalidates, so a change shows at once.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// A panel whose background can fade from white at the top into its BackColor, and which can
    /// draw a line through its middle as a separator (PanelBorderStyle, in BorderColor).
    /// </summary>
    public class aaCustomBorderPanel : Panel
    {
        private int m_gradientStopPosition;
        private aaBorderStyle m_panelBorderStyle;
        private Color m_borderColor = SystemColors.ControlDark;
        private aaBackgroundStyle m_backgroundStyle;
        private Color m_backColor1 = SystemColors.Control;
        private Color m_backColor2 = SystemColors.Control;

        public aaBorderStyle PanelBorderStyle
        {
            get { return m_panelBorderStyle; }
            set { m_panelBorderStyle = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; Invalidate(); }
        }

        /// <summary>
        /// Height in pixels over which the background fades from white into BackColor; 0 paints
        /// the plain BackColor.
        /// </summary>
        public aaBackgroundStyle BackgroundStyle
        {
            get { return m_backgroundStyle; }
            set { m_backgroundStyle = value; Invalidate(); }
        }

        public Color BackColor1
        {
            get { return m_backColor1; }
            set { m_backColor1 = value; Invalidate(); }
        }

        public Color BackColor2
        {
            get { return m_backColor2; }
            set { m_backColor2 = value; Invalidate(); }
        }

        /// <summary>
        /// Used only when BackgroundStyle is neither SolidColor nor VerticalGradient; a value of 0
        /// or less leaves the base BackColor as it is.
        /// </summary>
        public int GradientStopPosition
        {
            get { return m_gradientStopPosition; }
            set { m_gradientStopPosition = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (m_backgroundStyle == aaBackgroundStyle.SolidColor)
            {
                using (SolidBrush brush = new SolidBrush(m_backColor1))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            else if (m_backgroundStyle == aaBackgroundStyle.VerticalGradient && Width > 0 && Height > 0)
            {
                // The size check matters because a gradient brush cannot be made for an empty
                // rectangle, as when the panel has zero height.
                using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, m_backColor1, m_backColor2, LinearGradientMode.Vertical))
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            else if (m_gradientStopPosition > 0 && Width > 0)
            {
                // With a value of 20, rows 0 to 19 blend white into BackColor and the rows below
                // keep the base fill; the rectangle is never empty, since the value is positive
                // and the width is checked.
                Rectangle fade = new Rectangle(0, 0, Width, m_gradientStopPosition);
                using (LinearGradientBrush brush = new LinearGradientBrush(fade, Color.White, BackColor, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, fade);
                }
            }
            // The line is drawn after whichever background was painted, so it stays visible; for a
            // Height of 9 a horizontal line falls at y = 4.
            if (m_panelBorderStyle != aaBorderStyle.None)
            {
                using (Pen pen = new Pen(m_borderColor))
                {
                    if (m_panelBorderStyle == aaBorderStyle.HorizontalLine)
                        e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
                    else
                        e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
                }
            }
        }
    }
}
