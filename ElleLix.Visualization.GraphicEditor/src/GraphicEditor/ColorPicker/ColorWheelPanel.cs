/*
 * Color wheel in which hue follows the angle counter-clockwise from the right, with y pointing up,
 * and saturation follows the distance from the center. Initialize draws the wheel at luminance 128
 * into a bitmap of the panel's current size, and that bitmap keeps its size until Initialize runs
 * again. Pick turns a mouse point into hue and saturation, combines them with Brightness, sets
 * SelectedColor and raises HSVChanged. SelectedColor maps a color back to a marker point.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor.CommonControls.ColorEditing;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The color wheel: hue runs round the wheel and saturation from the middle out, drawn at mid
    /// luminance. A click or drag picks a hue and saturation (reported through HSVChanged with the
    /// color they give at the panel's Brightness); SelectedColor marks a color's place.
    /// </summary>
    public class ColorWheelPanel : Panel
    {
        private Bitmap m_wheel;
        /// <summary>
        /// A negative X means no marker; OnPaint skips it.
        /// </summary>
        private Point m_marker = new Point(-1, -1);
        private int m_brightness = 128;
        private Color m_selectedColor;

        public event HSVChangedEventHandler HSVChanged;

        public ColorWheelPanel()
        {
            DoubleBuffered = true;
        }

        /// <summary>
        /// Luminance (0 to 255) of the color a pick gives.
        /// </summary>
        public int Brightness
        {
            get { return m_brightness; }
            // Neither redraws the wheel nor changes SelectedColor; only the next pick uses it.
            set { m_brightness = value; }
        }

        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set
            {
                m_selectedColor = value;
                RGBHSL.HSLInt hsl = RGBHSL.RGB_to_HSLInt(value);
                // Hue 0 to 255 covers the full circle; H 64 gives about 90.4 degrees, so the
                // marker sits almost straight above the center.
                double angle = hsl.H / 255.0 * 2 * Math.PI;
                double radius = hsl.S / 255.0 * Radius;
                // Subtracted because screen y grows downward while the wheel's angle has y
                // pointing up.
                m_marker = new Point((int)Math.Round(Width / 2.0 + Math.Cos(angle) * radius), (int)Math.Round(Height / 2.0 - Math.Sin(angle) * radius));
                Invalidate();
            }
        }

        private double Radius
        {
            // Half the smaller side less one pixel; a 200 by 150 panel gives 74.
            get { return Math.Min(Width, Height) / 2.0 - 1; }
        }

        /// <summary>
        /// Draws the wheel for the panel's size.
        /// </summary>
        public void Initialize()
        {
            if (m_wheel != null)
                m_wheel.Dispose();
            // At least 1 by 1 so a panel of zero size still gets a bitmap.
            m_wheel = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
            for (int y = 0; y < m_wheel.Height; y++)
            {
                for (int x = 0; x < m_wheel.Width; x++)
                {
                    int hue, saturation;
                    if (HueSaturationAt(new Point(x, y), out hue, out saturation))
                        m_wheel.SetPixel(x, y, RGBHSL.HSLToRGB(hue, saturation, 128));
                    else
                        m_wheel.SetPixel(x, y, BackColor);
                }
            }
            Invalidate();
        }

        private bool HueSaturationAt(Point p, out int hue, out int saturation)
        {
            double dx = p.X - Width / 2.0, dy = Height / 2.0 - p.Y;
            double distance = Math.Sqrt(dx * dx + dy * dy);
            double angle = Math.Atan2(dy, dx);
            if (angle < 0)
                angle += 2 * Math.PI;
            // A point straight above the center has an angle of pi / 2, which gives 63.75, so hue
            // 64.
            hue = (int)Math.Round(angle / (2 * Math.PI) * 255) % 256;
            // Capped at 255, so a point outside the wheel gives full saturation at that hue;
            // Math.Max keeps the divisor at least 1.
            saturation = (int)Math.Round(Math.Min(1.0, distance / Math.Max(1.0, Radius)) * 255);
            return distance <= Radius;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_wheel != null)
                e.Graphics.DrawImage(m_wheel, 0, 0);
            if (m_marker.X >= 0)
                e.Graphics.DrawEllipse(Pens.Black, m_marker.X - 3, m_marker.Y - 3, 6, 6);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Pick(e.Location);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                Pick(e.Location);
        }

        private void Pick(Point p)
        {
            int hue, saturation;
            // The inside-the-wheel result is ignored, so a click or drag outside the wheel still
            // picks the edge color.
            HueSaturationAt(p, out hue, out saturation);
            Color color = RGBHSL.HSLToRGB(hue, saturation, m_brightness);
            // The setter places the marker from the resulting color's own hue and saturation, not
            // from the mouse point.
            SelectedColor = color;
            if (HSVChanged != null)
                HSVChanged(this, new HSVChangedEventArgs(hue, saturation, color));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_wheel != null)
            {
                m_wheel.Dispose();
                m_wheel = null;
            }
            base.Dispose(disposing);
        }
    }
}
