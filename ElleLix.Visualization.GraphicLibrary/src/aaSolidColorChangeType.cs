namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Which color of an element a color choice is for.
    /// </summary>
    public enum aaSolidColorChangeType
    {
        FillStyleColor,
        UnfilledStyleColor,
        TextStyleColor,
        LineStyleColor,
        ImageTransparentColor,
        TrailingTextColor,
        TitleTextColor,
        TitleFillColor
    }
}
