namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The kind of fill a fill style paints with. The second names are the ones the editor's
    /// fill-style dialog uses for the same fills.
    /// </summary>
    public enum aaFillType
    {
        NoFill,
        Solid,
        Gradient,
        Pattern,
        Texture,

        None = NoFill,
        SolidFill = Solid,
        GradientFill = Gradient,
        PatternFill = Pattern,
        TextureFill = Texture,
        Picture = Texture
    }
}
