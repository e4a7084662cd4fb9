namespace ElleLix.Visualization.GraphicEditor.UIComponents
{
    /// <summary>
    /// What was done to a custom property.
    /// </summary>
    public enum CPAction
    {
        Add,
        Delete,
        Rename,
        Modify
    }
}
