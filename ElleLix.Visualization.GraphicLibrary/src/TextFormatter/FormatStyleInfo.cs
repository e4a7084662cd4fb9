namespace ElleLix.Visualization.TextFormatter
{
    /// <summary>
    /// One format style: its ID and its name.
    /// </summary>
    public class FormatStyleInfo
    {
        public ushort FormatId { get; set; }

        public string FormatName { get; set; }
    }
}
