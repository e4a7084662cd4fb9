namespace ElleLix.Visualization.Graphics.Model
{
    /// <summary>
    /// How a date-time picker shows its value.
    /// </summary>
    public enum DateTimePickerFormat
    {
        DateTime,
        LongDate,
        ShortDate,
        Time,
        Custom,
    }
}
