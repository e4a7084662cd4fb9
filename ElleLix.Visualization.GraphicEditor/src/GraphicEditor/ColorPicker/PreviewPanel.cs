using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Shows a fill style over a checker board, so its transparency can be seen. Without a fill
    /// style it shows its BackColor.
    /// </summary>
    public class PreviewPanel : Panel
    {
        private aaFillStyle m_fillStyle;

        public PreviewPanel()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// The fill style shown; the panel owns it and disposes the one it replaces.
        /// </summary>
        public aaFillStyle FillStyle
        {
            get { return m_fillStyle; }
            set
            {
                if (m_fillStyle != null && m_fillStyle != value)
                    m_fillStyle.Dispose();
                m_fillStyle = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_fillStyle == null || m_fillStyle.FillType == aaFillType.NoFill)
                return;
            using (HatchBrush checker = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.White))
                e.Graphics.FillRectangle(checker, ClientRectangle);
            using (Brush brush = m_fillStyle.CreateBrush(ClientRectangle))
            {
                if (brush != null)
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                FillStyle = null;
            base.Dispose(disposing);
        }
    }
}
