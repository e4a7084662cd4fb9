namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The way a horizontal percent fill grows.
    /// </summary>
    public enum aaHorizontalDirection
    {
        LeftToRight,
        RightToLeft
    }
}
