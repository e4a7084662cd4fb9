namespace ElleLix.Visualization.TextFormatter
{
    /// <summary>
    /// Text helpers for formatted numbers.
    /// </summary>
    public static class StringFormatter
    {
        /// <summary>
        /// Removes a separator that stands at the end of the text, or at its start from the given
        /// position on, e.g. "12." becomes "12" and ",5" becomes "5".
        /// </summary>
        public static string TrimmingSeparator(string text, string separator, int startIndex)
        {
            if (string.IsNullOrEmpty(text) || string.IsNullOrEmpty(separator))
                return text;
            if (text.EndsWith(separator, System.StringComparison.Ordinal))
                text = text.Substring(0, text.Length - separator.Length);
            if (startIndex >= 0 && startIndex < text.Length && string.CompareOrdinal(text, startIndex, separator, 0, separator.Length) == 0)
                text = text.Remove(startIndex, separator.Length);
            return text;
        }
    }
}
