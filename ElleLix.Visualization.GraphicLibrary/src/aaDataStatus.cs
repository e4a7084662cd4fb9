namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The status of a data source beside its quality: why a value is missing or bad.
    /// </summary>
    public class aaDataStatus
    {
        public aaDataStatusCategory Category { get; set; } = aaDataStatusCategory.Ok;

        public int Detail { get; set; }
    }
}
