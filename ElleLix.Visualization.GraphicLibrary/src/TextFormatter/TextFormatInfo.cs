namespace ElleLix.Visualization.TextFormatter
{
    /// <summary>
    /// The numeric format of a text element: the kind of format and its format string, the
    /// number of decimals of a fixed or exponential format, the bits a hexadecimal or binary
    /// format shows, whether the text keeps a fixed width, and the format style it uses.
    /// </summary>
    public class TextFormatInfo
    {
        public ETextFormatType FormatType { get; set; }

        public string FormatString { get; set; } = string.Empty;

        public short Precision { get; set; }

        public BitsRange BitsRange { get; set; }

        public bool FixedWidth { get; set; }

        /// <summary>
        /// The format style of a custom style format.
        /// </summary>
        public ushort FormatStyleId { get; set; }

        public TextFormatInfo Clone()
        {
            return (TextFormatInfo)MemberwiseClone();
        }
    }
}
