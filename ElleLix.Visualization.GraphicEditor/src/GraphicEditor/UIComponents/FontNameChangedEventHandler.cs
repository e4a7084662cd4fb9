namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// Raised when the font box's current font name changes; e carries the new name.
    /// </summary>
    public delegate void FontNameChangedEventHandler(object sender, FontNameChangedEventArgs e);
}
