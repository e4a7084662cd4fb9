namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// How a custom border panel paints its background: its BackColor (with the white fade of
    /// GradientStopPosition), a solid BackColor1, or a vertical gradient from BackColor1 to
    /// BackColor2.
    /// </summary>
    public enum aaBackgroundStyle
    {
        None,
        SolidColor,
        VerticalGradient
    }
}
