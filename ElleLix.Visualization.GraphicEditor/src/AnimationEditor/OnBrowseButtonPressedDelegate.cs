namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Called by an expression field when its browse button is pressed; true when the handler
    /// changed the field's text.
    /// </summary>
    public delegate bool OnBrowseButtonPressedDelegate(object sender);
}
