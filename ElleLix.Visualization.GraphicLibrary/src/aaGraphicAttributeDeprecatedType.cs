namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of value an old-style custom property holds; a Display property names a display.
    /// </summary>
    public enum aaGraphicAttributeDeprecatedType
    {
        Value,
        Display
    }
}
