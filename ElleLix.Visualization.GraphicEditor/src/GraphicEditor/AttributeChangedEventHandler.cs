/*
 * Signature for handlers of events that carry AttributeChangedEventArgs.
 */
namespace ElleLix.Visualization.GraphicEditor
{
    public delegate void AttributeChangedEventHandler(object sender, AttributeChangedEventArgs e);
}
