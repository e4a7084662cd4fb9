namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// Which style of an element a fill-style choice is for.
    /// </summary>
    public enum aaFillStyleChangeType
    {
        Fill,
        Unfill,
        Text,
        Line
    }
}
