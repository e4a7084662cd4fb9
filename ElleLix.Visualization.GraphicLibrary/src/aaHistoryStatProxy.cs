namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The statistic a history summary custom property takes of its reference's history over its
    /// duration: none yet, the average, minimum, maximum, integral or count of values, or, for a
    /// state given, the time in that state and the number of times it was entered.
    /// </summary>
    public enum aaHistoryStatProxy
    {
        Unknown,
        Average,
        Minimum,
        Maximum,
        Integral,
        Count,
        TimeInState,
        StateCount
    }
}
