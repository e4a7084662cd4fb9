namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// Called by an expression column of a grid when the text of a row's expression changes.
    /// </summary>
    public delegate void ExpressionValueChanged(int rowNum, object newValue);
}
