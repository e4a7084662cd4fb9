namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The line of an element: its color and weight.
    /// </summary>
    public class aaLineStyle
    {
        public aaLineStyle(aaFillStyle lineColor, float weight)
        {
            LineColor = lineColor;
            Weight = weight;
        }

        public aaFillStyle LineColor { get; set; }

        public float Weight { get; set; }
    }
}
