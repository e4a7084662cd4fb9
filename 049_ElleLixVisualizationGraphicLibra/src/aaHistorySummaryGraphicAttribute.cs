namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A custom property that stands for the history summary of a trend: its value comes from the
    /// historian rather than from an expression, so neither its data type nor its expression is
    /// saved.
    /// </summary>
    public class aaHistorySummaryGraphicAttribute : aaGraphicAttribute
    {
        public aaHistorySummaryGraphicAttribute(aaGraphicAttributeManager parent)
            : base(parent)
        {
        }
    }
}
