namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// How a radio button group arranges its buttons. The AAENUM_ names are the same values
    /// under the names the editor uses.
    /// </summary>
    public enum aaLayoutStyle
    {
        Horizontal = 0,
        Vertical = 1,
        AAENUM_LAYOUT_STYLE_HORIZONTAL = Horizontal,
        AAENUM_LAYOUT_STYLE_VERTICAL = Vertical
    }
}
