namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// How a two-color gradient blends: along a bell curve or along a triangle, each with its
    /// peak at the gradient's peak position.
    /// </summary>
    public enum aaGradientShape
    {
        Triangular,
        Bell
    }
}
