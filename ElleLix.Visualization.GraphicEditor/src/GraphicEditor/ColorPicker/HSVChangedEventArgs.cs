using System;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// A hue and saturation picked on the color wheel (each 0 to 255), and the color they give at
    /// the wheel's brightness.
    /// </summary>
    public class HSVChangedEventArgs : EventArgs
    {
        private int m_hue;
        private int m_saturation;
        private Color m_color;

        public HSVChangedEventArgs(int hue, int saturation, Color color)
        {
            m_hue = hue;
            m_saturation = saturation;
            m_color = color;
        }

        public int Hue
        {
            get { return m_hue; }
        }

        public int Saturation
        {
            get { return m_saturation; }
        }

        public Color Color
        {
            get { return m_color; }
        }
    }
}
