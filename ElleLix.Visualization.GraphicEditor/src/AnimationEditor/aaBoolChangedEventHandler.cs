/*
 * Delegate for handlers taking a sender and aaBoolChangedEventArgs.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    public delegate void aaBoolChangedEventHandler(object sender, aaBoolChangedEventArgs e);
}
