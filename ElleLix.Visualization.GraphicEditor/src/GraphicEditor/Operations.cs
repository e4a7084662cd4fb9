namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// The state of the wizard's operation on its progress page.
    /// </summary>
    public enum Operations
    {
        None,
        Complete,
        Cancelled,
        Failed
    }
}
