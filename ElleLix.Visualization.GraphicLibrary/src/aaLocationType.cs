namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of location animation the editor configured: horizontal or vertical movement.
    /// </summary>
    public enum aaLocationType
    {
        aaLocationHorizontalLinear,
        Vertical_1
    }
}
