/*
 * Handler signature for events that pass the sender and a ValueChangedEventArgs.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    public delegate void IntegerValueChangedEventHandler(object sender, ValueChangedEventArgs e);
}
