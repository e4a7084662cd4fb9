namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Whether a trend pen's time range stays where it is or moves along with the current time.
    /// </summary>
    public enum TrendPenTimeMode
    {
        Fixed,
        Moving
    }
}
