namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    /// <summary>
    /// Raised by ColorSquarePanel with the chosen square's color.
    /// </summary>
    public delegate void ColorChangedEventHandler(object sender, ColorChangedEventArgs e);
}
