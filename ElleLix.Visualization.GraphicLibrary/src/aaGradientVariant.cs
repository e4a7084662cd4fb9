namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The variant of a gradient the fill-style dialog offers for its direction.
    /// </summary>
    public enum aaGradientVariant
    {
        Linear
    }
}
