namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The outcome of evaluating an animation or expression against new data.
    /// </summary>
    public enum aaDataValueUpdateStatus
    {
        NoChange,
        Updated,
        Error
    }
}
