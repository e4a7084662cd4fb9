/*
 * Draws a one-pixel frame in BorderColor around the panel after its normal painting, but only when
 * PanelBorderStyle is FixedSingle; changing either property repaints the panel.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// A panel that draws a one-pixel border in its own border color.
    /// </summary>
    public class CustomBorderPanel : Panel
    {
        private eBorderStyle m_panelBorderStyle = eBorderStyle.None;
        private Color m_borderColor = SystemColors.ControlDark;

        public eBorderStyle PanelBorderStyle
        {
            get { return m_panelBorderStyle; }
            set { m_panelBorderStyle = value; Invalidate(); }
        }

        public Color BorderColor
        {
            get { return m_borderColor; }
            set { m_borderColor = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_panelBorderStyle == eBorderStyle.FixedSingle)
            {
                // A one-pixel pen covers width plus one pixels, so Width - 1 and Height - 1 keep
                // the right and bottom edges visible.
                using (Pen pen = new Pen(m_borderColor))
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }
        }
    }
}
