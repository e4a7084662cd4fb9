namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The way a horizontal percent fill grows.
    /// </summary>
    public enum aaHorizontalDirection
    {
        LeftToRight,
        RightToLeft,

        // The names the percent fill editor uses (the direction the fill grows to).
        Right = LeftToRight,
        Left = RightToLeft
    }
}
