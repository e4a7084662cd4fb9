namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The way a vertical percent fill grows.
    /// </summary>
    public enum aaVerticalDirection
    {
        BottomToTop,
        TopToBottom
    }
}
