/*
 * Signature for handlers of BrightnessPanel's BrightnessChanged event.
 */
namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    public delegate void BrightnessChangedEventHandler(object sender, BrightnessChangedEventArgs e);
}
