namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Which side of an element stays in place while a size animation changes it: the left or
    /// top (it grows to the right or down), the right or bottom, the middle, or the element's
    /// origin.
    /// </summary>
    public enum aaSizeDirectionType
    {
        LeftToRight,
        RightToLeft,
        CenterOutward,
        TopToBottom,
        BottomToTop,
        MiddleDown,
        FromOrigin
    }
}
