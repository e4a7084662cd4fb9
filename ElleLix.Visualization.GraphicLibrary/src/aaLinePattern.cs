namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a line is dashed; the values are those of System.Drawing's DashStyle.
    /// </summary>
    public enum aaLinePattern
    {
        Solid,
        Dash,
        Dot,
        DashDot,
        DashDotDot
    }
}
