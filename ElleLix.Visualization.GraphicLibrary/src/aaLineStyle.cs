namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The line of an element: its color, weight and pattern. The original weight is the one the
    /// element is configured with, which a line style animation's own weights do not change.
    /// </summary>
    public class aaLineStyle
    {
        internal float m_originalWeight;

        public aaLineStyle(aaFillStyle lineColor, float weight)
        {
            LineColor = lineColor;
            Weight = weight;
            m_originalWeight = weight;
        }

        public aaLineStyle(aaLinePattern pattern, float weight, aaColor color)
            : this(new aaFillStyle(color), weight)
        {
            Pattern = pattern;
        }

        public aaFillStyle LineColor { get; set; }

        public float Weight { get; set; }

        public aaLinePattern Pattern { get; set; }
    }
}
