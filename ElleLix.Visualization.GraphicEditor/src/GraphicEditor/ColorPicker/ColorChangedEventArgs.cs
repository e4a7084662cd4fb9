using System;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// A color that was chosen, with the transparency (0 to 100) it was chosen with.
    /// </summary>
    public class ColorChangedEventArgs : EventArgs
    {
        private Color m_color;
        private int m_transparency;

        public ColorChangedEventArgs(Color color, int transparency)
        {
            m_color = color;
            m_transparency = transparency;
        }

        public Color Color
        {
            get { return m_color; }
        }

        public int Transparency
        {
            get { return m_transparency; }
        }
    }
}
