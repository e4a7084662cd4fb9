namespace ElleLix.Visualization.TextFormatter
{
    using ElleLix.Visualization.GraphicLibrary;

    /// <summary>
    /// Text shown by a numeric value display while its value has no usable quality.
    /// </summary>
    public static class NumericFormatting
    {
        private const string BadQualityText = "?";
        private const string InitializingText = "...";

        /// <summary>
        /// Gives the placeholder for a bad or initializing value, cut or padded to the text width
        /// when a width is set. Returns false for the other qualities and when no format is set.
        /// </summary>
        public static bool QualityFormat(QualityFormatType qualityFormatType, FormatStyleCollection formatStyles,
                                         TextFormatInfo textFormatInfo, int textWidth, out string outputString)
        {
            outputString = null;
            if (textFormatInfo == null || textFormatInfo.FormatType == ETextFormatType.Undefined)
                return false;

            string text;
            if (qualityFormatType == QualityFormatType.Bad)
                text = BadQualityText;
            else if (qualityFormatType == QualityFormatType.Initializing)
                text = InitializingText;
            else
                return false;

            if (textWidth > 0)
                text = text.Length > textWidth ? text.Substring(0, textWidth) : text.PadLeft(textWidth);
            outputString = text;
            return true;
        }
    }
}
