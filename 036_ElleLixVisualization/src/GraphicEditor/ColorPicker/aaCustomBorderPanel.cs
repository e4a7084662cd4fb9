using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// A panel whose background can fade from white at the top into its BackColor.
    /// </summary>
    public class aaCustomBorderPanel : Panel
    {
        private int m_gradientStopPosition;

        /// <summary>
        /// Height in pixels over which the background fades from white into BackColor; 0 paints
        /// the plain BackColor.
        /// </summary>
        public int GradientStopPosition
        {
            get { return m_gradientStopPosition; }
            set { m_gradientStopPosition = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            if (m_gradientStopPosition > 0 && Width > 0)
            {
                Rectangle fade = new Rectangle(0, 0, Width, m_gradientStopPosition);
                using (LinearGradientBrush brush = new LinearGradientBrush(fade, Color.White, BackColor, LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, fade);
                }
            }
        }
    }
}
