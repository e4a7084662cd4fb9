using System;

namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The gradient angle (degrees, 0 to 360) dragged on the gradient preview.
    /// </summary>
    public class GradientAngleChangedEventArgs : EventArgs
    {
        private float m_angle;

        public GradientAngleChangedEventArgs(float angle)
        {
            m_angle = angle;
        }

        public float Angle
        {
            get { return m_angle; }
        }
    }
}
