/*
 * Signature for handlers of ColorWheelPanel's HSVChanged event.
 */
namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    public delegate void HSVChangedEventHandler(object sender, HSVChangedEventArgs e);
}
