namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    public delegate void aaStyleChangedEventHandler(object sender, aaStyleChangedEventArgs e);
}
