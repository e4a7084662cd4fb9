namespace ElleLix.Visualization.TextFormatter
{
    /// <summary>
    /// The numeric format of a text element: the kind of format and its format string.
    /// </summary>
    public class TextFormatInfo
    {
        public ETextFormatType FormatType { get; set; }

        public string FormatString { get; set; } = string.Empty;

        public TextFormatInfo Clone()
        {
            return (TextFormatInfo)MemberwiseClone();
        }
    }
}
