namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// The line a border panel draws.
    /// </summary>
    public enum aaBorderStyle
    {
        None,
        HorizontalLine,
        VerticalLine
    }
}
