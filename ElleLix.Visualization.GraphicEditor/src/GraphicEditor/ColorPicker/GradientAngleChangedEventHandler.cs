/*
 * Signature for handlers of GradientPreviewPanel's GradientAngleChanged event.
 */
namespace ElleLix.Visualization.GraphicEditor.ColorPicker
{
    public delegate void GradientAngleChangedEventHandler(object sender, GradientAngleChangedEventArgs e);
}
