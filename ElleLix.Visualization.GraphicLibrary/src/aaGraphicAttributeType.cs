namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What the value of a custom property compiled to.
    /// </summary>
    public enum aaGraphicAttributeType
    {
        Unknown,
        Constant,
        Reference,
        Expression
    }
}
