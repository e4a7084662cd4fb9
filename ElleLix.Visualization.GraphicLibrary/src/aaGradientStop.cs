namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A color of a gradient and where it stands along the gradient, from 0 (start) to 1 (end).
    /// </summary>
    public class aaGradientStop
    {
        public aaGradientStop(aaColor color, float position)
        {
            Color = color;
            Position = position;
        }

        public aaColor Color { get; set; }

        public float Position { get; set; }
    }
}
