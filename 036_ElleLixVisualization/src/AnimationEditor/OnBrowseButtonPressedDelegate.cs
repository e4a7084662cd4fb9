namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Called by an expression field when its browse button is pressed.
    /// </summary>
    public delegate void OnBrowseButtonPressedDelegate(object sender);
}
