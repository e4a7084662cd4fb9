namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Globalization;
    using ElleLix.Visualization.TextFormatter;

    /// <summary>
    /// The text of an element with its color, its format and, while a blink animation runs, the
    /// blink text color. The numeric setters format the value with the text format.
    /// </summary>
    public class aaTextStyleData
    {
        private readonly aaGraphicElement m_owner;
        private string m_text = string.Empty;

        internal aaFillStyle m_textStyle;
        internal bool m_requiresFormatting = true;
        internal bool m_expandable;
        internal bool m_bFormatString;
        internal bool m_isValueDisplayNameAnimationActive;

        public aaTextStyleData(aaGraphicElement owner, aaFillStyle textStyle)
        {
            m_owner = owner;
            m_textStyle = textStyle;
        }

        public TextFormatInfo textFormatInfo { get; set; } = new TextFormatInfo();

        /// <summary>
        /// The font of the text.
        /// </summary>
        public aaFont Font { get; set; } = new aaFont();

        /// <summary>
        /// The color of the text.
        /// </summary>
        public aaFillStyle TextStyle
        {
            get { return m_textStyle; }
            set { m_textStyle = value; }
        }

        /// <summary>
        /// The format string numbers are written with, e.g. "#,##0.00".
        /// </summary>
        public string TextFormat
        {
            get { return textFormatInfo != null ? textFormatInfo.FormatString : string.Empty; }
            set
            {
                if (textFormatInfo == null)
                    textFormatInfo = new TextFormatInfo();
                textFormatInfo.FormatString = value ?? string.Empty;
            }
        }

        /// <summary>
        /// The number of characters a formatted value is shown in; 0 for no fixed width.
        /// </summary>
        public int TextWidth { get; set; }

        public bool FollowRegionSettings { get; set; }

        /// <summary>
        /// The text; a new text is painted anew.
        /// </summary>
        public string Text
        {
            get { return m_text; }
            set
            {
                string text = value ?? string.Empty;
                if (text == m_text)
                    return;
                m_text = text;
                if (m_owner != null)
                    m_owner.Invalidate();
            }
        }

        public double DoubleText
        {
            set { Text = FormatNumber(value); }
        }

        public float FloatText
        {
            set { Text = FormatNumber(value); }
        }

        public int IntText
        {
            set { Text = FormatNumber(value); }
        }

        public DateTime DateTimeText
        {
            set { Text = value.ToString(CultureInfo.CurrentCulture); }
        }

        public TimeSpan TimeSpanText
        {
            set { Text = value.ToString(); }
        }

        public bool TextBlinkEnable { get; set; }

        public aaFillStyle BlinkTextStyle { get; set; }

        /// <summary>
        /// True while the blink phase is shown.
        /// </summary>
        public bool BlinkTextStarted { get; set; }

        /// <summary>
        /// The text color that is painted now.
        /// </summary>
        public aaFillStyle CurrentTextStyle
        {
            get { return (BlinkTextStarted && TextBlinkEnable && BlinkTextStyle != null) ? BlinkTextStyle : m_textStyle; }
        }

        /// <summary>
        /// Shows the name of the owner that the value display is configured for.
        /// </summary>
        internal void UpdateFomattedText(aaValueAnimationNameType nameType, bool active)
        {
            m_isValueDisplayNameAnimationActive = active;
            if (!active || m_owner == null)
                return;

            aaGraphicContainer container = m_owner.ParentSymbolContainer ?? m_owner.m_container;
            switch (nameType)
            {
                case aaValueAnimationNameType.HierarchicalName:
                    Text = m_owner.HierarchicalName;
                    break;
                case aaValueAnimationNameType.ContainedName:
                    Text = container != null ? container.Name : m_owner.Name;
                    break;
                case aaValueAnimationNameType.Tagname:
                case aaValueAnimationNameType.OwningObjectName:
                    Text = container != null ? container.OwningObjectTagname : string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Writes a number in the text format: with its format string, as a fixed or
        /// exponential number of the given precision, or as the hexadecimal or binary digits of
        /// its bits; with a fixed width the text is padded (or cut) to the text width.
        /// </summary>
        private string FormatNumber(IFormattable value)
        {
            CultureInfo culture = FollowRegionSettings ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture;
            ETextFormatType formatType = textFormatInfo != null ? textFormatInfo.FormatType : ETextFormatType.Undefined;
            string text;
            if (!m_requiresFormatting)
                return value.ToString(null, CultureInfo.CurrentCulture);
            switch (formatType)
            {
                case ETextFormatType.eFixedDegree:
                    text = value.ToString("F" + textFormatInfo.Precision, culture);
                    break;
                case ETextFormatType.eExponential:
                    text = value.ToString("E" + textFormatInfo.Precision, culture);
                    break;
                case ETextFormatType.eHex:
                case ETextFormatType.eBin:
                    text = FormatBits(Convert.ToInt64(value, CultureInfo.InvariantCulture), formatType == ETextFormatType.eHex ? 16 : 2);
                    break;
                default:
                    if (string.IsNullOrEmpty(TextFormat))
                        return value.ToString(null, CultureInfo.CurrentCulture);
                    text = value.ToString(TextFormat, culture);
                    break;
            }
            if (textFormatInfo.FixedWidth && TextWidth > 0)
                text = text.Length > TextWidth ? text.Substring(0, TextWidth) : text.PadLeft(TextWidth);
            return text;
        }

        /// <summary>
        /// The bits Start to End of the value as hexadecimal or binary digits.
        /// </summary>
        private string FormatBits(long value, int radix)
        {
            BitsRange range = textFormatInfo.BitsRange;
            int start = Math.Max(0, Math.Min((int)range.Start, 63));
            int end = Math.Max(start, Math.Min((int)range.End, 63));
            long bits = (value >> start) & (end - start == 63 ? -1L : (1L << (end - start + 1)) - 1);
            return Convert.ToString(bits, radix).ToUpperInvariant();
        }
    }
}
