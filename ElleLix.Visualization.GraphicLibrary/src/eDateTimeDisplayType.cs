namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a time user input shows and accepts.
    /// </summary>
    public enum eDateTimeDisplayType
    {
        DateOnly,
        DateAndTime,
        TimeOfDay,

        // The names the time user input editor uses.
        CalendarDate = DateOnly,
        Both = DateAndTime
    }
}
