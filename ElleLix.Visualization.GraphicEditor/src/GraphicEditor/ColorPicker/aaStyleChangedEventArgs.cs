using System;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The fill style a color button now shows.
    /// </summary>
    public class aaStyleChangedEventArgs : EventArgs
    {
        private aaFillStyle m_fillStyle;

        public aaStyleChangedEventArgs(aaFillStyle fillStyle)
        {
            m_fillStyle = fillStyle;
        }

        public aaFillStyle FillStyle
        {
            get { return m_fillStyle; }
        }
    }
}
