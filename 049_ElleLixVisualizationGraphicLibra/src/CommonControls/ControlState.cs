namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    /// <summary>
    /// Whether the control an element hosts could be created.
    /// </summary>
    public enum ControlState
    {
        OnLine,
        NotFound
    }
}
