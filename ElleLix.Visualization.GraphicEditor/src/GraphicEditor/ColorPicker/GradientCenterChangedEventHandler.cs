/*
 * Signature for handlers of GradientPreviewPanel's GradientCenterChanged event.
 */
namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    public delegate void GradientCenterChangedEventHandler(object sender, GradientCenterChangedEventArgs e);
}
