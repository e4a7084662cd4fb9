/*
 * Signature of handlers told the new text of an expression field.
 */
namespace ElleLix.Visualization.AnimationEditor
{
    public delegate void ExpressionChangedEventHandler(object sender, ExpressionChangedEventArgs e);
}
