using System;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// A luminance picked on the brightness bar (0 to 255).
    /// </summary>
    public class BrightnessChangedEventArgs : EventArgs
    {
        private int m_brightness;

        public BrightnessChangedEventArgs(int brightness)
        {
            m_brightness = brightness;
        }

        public int Brightness
        {
            get { return m_brightness; }
        }
    }
}
