/*
 * Vertical luminance bar for the selected color. OnPaint draws one line per pixel row in that
 * color's hue and saturation, with luminance going from 255 at the top to 0 at the bottom, and a
 * triangle on the right at the current luminance. LuminanceAt and the marker formula map between
 * row and luminance in opposite directions. Setting SelectedColor only moves the marker, while a
 * click or a left-button drag goes through Pick and raises BrightnessChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ElleLix.Visualization.GraphicEditor.CommonControls.ColorEditing;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The brightness bar: the selected color's hue and saturation from white at the top to black
    /// at the bottom. A click or drag picks a luminance (0 to 255), reported through
    /// BrightnessChanged.
    /// </summary>
    public class BrightnessPanel : Panel
    {
        private Color m_selectedColor = Color.Gray;
        private int m_luminance = 128;

        public event BrightnessChangedEventHandler BrightnessChanged;

        public BrightnessPanel()
        {
            DoubleBuffered = true;
        }

        public void Initialize()
        {
            Invalidate();
        }

        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set
            {
                m_selectedColor = value;
                // Moves the marker to the color's luminance without raising BrightnessChanged.
                m_luminance = RGBHSL.RGB_to_HSLInt(value).L;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // LuminanceAt divides by Height - 1, so a bar shorter than two pixels is left blank.
            if (Height < 2)
                return;
            RGBHSL.HSLInt hsl = RGBHSL.RGB_to_HSLInt(m_selectedColor);
            for (int y = 0; y < Height; y++)
            {
                using (Pen pen = new Pen(RGBHSL.HSLToRGB(hsl.H, hsl.S, LuminanceAt(y))))
                    e.Graphics.DrawLine(pen, 0, y, Width - 8, y);
            }
            // Inverse of LuminanceAt: with Height 101 and luminance 128, (127 / 255) * 100 is
            // 49.8, so the marker sits at row 50.
            int marker = (int)Math.Round((255 - m_luminance) / 255.0 * (Height - 1));
            e.Graphics.FillPolygon(Brushes.Black, new Point[] { new Point(Width - 7, marker), new Point(Width - 1, marker - 4), new Point(Width - 1, marker + 4) });
        }

        private int LuminanceAt(int y)
        {
            // Clamps y to the bar, so dragging above or below it gives 255 or 0. With Height 101
            // and y 50: 50 * 255 / 100 is 127.5, which rounds to even (128), giving 127.
            return 255 - (int)Math.Round(Math.Max(0, Math.Min(Height - 1, y)) * 255.0 / (Height - 1));
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Pick(e.Y);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Button == MouseButtons.Left)
                Pick(e.Y);
        }

        private void Pick(int y)
        {
            m_luminance = LuminanceAt(y);
            Invalidate();
            if (BrightnessChanged != null)
                BrightnessChanged(this, new BrightnessChangedEventArgs(m_luminance));
        }
    }
}
