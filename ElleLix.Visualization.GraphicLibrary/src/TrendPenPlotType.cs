namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a trend pen joins its samples: straight lines, or steps that hold each value until
    /// the next one.
    /// </summary>
    public enum TrendPenPlotType
    {
        Line,
        StepLine
    }
}
