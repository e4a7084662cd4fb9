namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of fill a fill style paints with.
    /// </summary>
    public enum aaFillType
    {
        NoFill,
        Solid,
        Gradient,
        Pattern,
        Texture
    }
}
