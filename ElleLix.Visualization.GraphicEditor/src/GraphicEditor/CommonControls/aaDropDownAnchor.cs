namespace ElleLix.Visualization.GraphicEditor.CommonControls
{
    /// <summary>
    /// Which corner of its button a drop-down form hangs from.
    /// </summary>
    public enum aaDropDownAnchor
    {
        BottomLeft,
        BottomRight,
        TopLeft,
        TopRight
    }
}
