namespace ElleLix.Visualization.TextFormatter
{
    /// <summary>
    /// How a numeric value is turned into text.
    /// </summary>
    public enum ETextFormatType : ushort
    {
        Undefined = 0,
        eFormatString,
        eFixedDegree,
        eExponential,
        eHex,
        eBin,
        eCustomStyle,
        ENone,
        PlainText
    }
}
