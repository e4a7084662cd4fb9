namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Where a data source of an expression points.
    /// </summary>
    public enum aaDataSourceType
    {
        Unknown,
        CustomProperty,
        ExternalReference
    }
}
