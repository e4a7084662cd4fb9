/*
 * Handler signature for events that pass the sender and a FontChangedEventArgs.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    public delegate void FontChangedEventHandler(object sender, FontChangedEventArgs e);
}
