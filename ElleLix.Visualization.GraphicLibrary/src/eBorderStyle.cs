namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The border a CustomBorderPanel draws.
    /// </summary>
    public enum eBorderStyle
    {
        None,
        FixedSingle
    }
}
