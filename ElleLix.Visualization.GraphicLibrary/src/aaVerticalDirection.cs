namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The way a vertical percent fill grows.
    /// </summary>
    public enum aaVerticalDirection
    {
        BottomToTop,
        TopToBottom,

        // The names the percent fill editor uses (the direction the fill grows to).
        Top = BottomToTop,
        Bottom = TopToBottom
    }
}
