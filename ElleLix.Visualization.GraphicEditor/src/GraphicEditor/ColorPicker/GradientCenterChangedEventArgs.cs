using System;
using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The gradient center dragged on the gradient preview, in percent of the size from the
    /// middle (-50 to 50 each way).
    /// </summary>
    public class GradientCenterChangedEventArgs : EventArgs
    {
        private Point m_center;

        public GradientCenterChangedEventArgs(Point center)
        {
            m_center = center;
        }

        public Point Center
        {
            get { return m_center; }
        }
    }
}
