namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// What a time user input shows and accepts.
    /// </summary>
    public enum eDateTimeDisplayType
    {
        DateOnly,
        DateAndTime,
        TimeOfDay
    }
}
