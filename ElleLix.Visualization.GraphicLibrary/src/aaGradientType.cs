namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The direction a gradient runs in: across (horizontal, vertical, or at the gradient's
    /// angle for Custom), from the middle of an ellipse outwards (RadialCenter), or from the
    /// middle of the element's outline outwards (PointBased).
    /// </summary>
    public enum aaGradientType
    {
        Horizontal,
        Vertical,
        Custom,
        RadialCenter,
        PointBased,

        // The name the fill style dialog uses.
        Radial = RadialCenter
    }
}
