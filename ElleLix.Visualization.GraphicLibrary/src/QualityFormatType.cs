namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The quality a value is shown with.
    /// </summary>
    public enum QualityFormatType
    {
        Good,
        Bad,
        Initializing,
        Uncertain
    }
}
