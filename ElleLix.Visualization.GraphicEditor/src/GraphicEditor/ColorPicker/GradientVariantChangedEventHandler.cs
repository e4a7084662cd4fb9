/*
 * Signature for handlers of events that carry GradientVariantChangedEventArgs.
 */
namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    public delegate void GradientVariantChangedEventHandler(object sender, GradientVariantChangedEventArgs e);
}
