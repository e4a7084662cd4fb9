/*
 * Preview and drag handle for the dialog's gradient. Each paint asks the dialog for its current
 * GradientFill and fills the panel with a brush made for the client rectangle. A drag sets the
 * angle for a Custom gradient or the center for a RadialCenter or PointBased one. Drags on other
 * gradient types are ignored. Setting Angle or Center only repaints, and only drags raise the
 * events. Until Initialize provides the dialog, nothing is drawn and drags do nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Shows the dialog's gradient. Dragging on it sets the angle of a custom gradient (from the
    /// middle towards the mouse) or the center of a radial or point-based one.
    /// </summary>
    public class GradientPreviewPanel : Panel
    {
        /// <summary>
        /// Null until Initialize; OnPaint and Drag check for it.
        /// </summary>
        private aaFillStyleSelectionDialog m_dialog;
        private float m_angle;
        private Point m_center;

        public event GradientAngleChangedEventHandler GradientAngleChanged;
        public event GradientCenterChangedEventHandler GradientCenterChanged;

        public GradientPreviewPanel()
        {
            DoubleBuffered = true;
        }

        public void Initialize(aaFillStyleSelectionDialog dialog)
        {
            m_dialog = dialog;
        }

        /// <summary>
        /// Angle of a custom gradient in degrees.
        /// </summary>
        public float Angle
        {
            get { return m_angle; }
            set { m_angle = value; Invalidate(); }
        }

        /// <summary>
        /// Center of a radial or point-based gradient, in percent from the middle (-50 to 50).
        /// </summary>
        public Point Center
        {
            get { return m_center; }
            set { m_center = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            aaGradientFill gradient = m_dialog != null ? m_dialog.GradientFill : null;
            if (gradient == null)
                return;
            // The style and brush are made and disposed on each paint, so the preview always
            // reflects the dialog's current fill.
            using (aaFillStyle style = new aaFillStyle(gradient))
            using (Brush brush = style.CreateBrush(ClientRectangle))
            {
                if (brush != null)
                    e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Drag(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                Drag(e.Location);
        }

        private void Drag(Point location)
        {
            aaGradientFill gradient = m_dialog != null ? m_dialog.GradientFill : null;
            // The center calculation divides by Width and Height, so a panel of zero size is
            // skipped.
            if (gradient == null || Width == 0 || Height == 0)
                return;
            if (gradient.GradientType == aaGradientType.Custom)
            {
                // Screen y grows downward, so the angle runs clockwise; the mouse straight below
                // the center gives 90.
                double angle = Math.Atan2(location.Y - Height / 2.0, location.X - Width / 2.0) * 180 / Math.PI;
                // Maps Atan2's range of -180 to 180 onto 0 to 360; straight above the center gives
                // -90, which becomes 270.
                Angle = (float)((angle + 360) % 360);
                if (GradientAngleChanged != null)
                    GradientAngleChanged(this, new GradientAngleChangedEventArgs(Angle));
            }
            else if (gradient.GradientType == aaGradientType.RadialCenter || gradient.GradientType == aaGradientType.PointBased)
            {
                // Percent of the size from the middle; with Width 200 and the mouse at x 150, 50 *
                // 100 / 200 gives 25. Drags beyond the panel are clamped to -50 or 50.
                Center = new Point(
                    Math.Max(-50, Math.Min(50, (int)Math.Round((location.X - Width / 2.0) * 100 / Width))),
                    Math.Max(-50, Math.Min(50, (int)Math.Round((location.Y - Height / 2.0) * 100 / Height))));
                if (GradientCenterChanged != null)
                    GradientCenterChanged(this, new GradientCenterChangedEventArgs(Center));
            }
        }
    }
}
