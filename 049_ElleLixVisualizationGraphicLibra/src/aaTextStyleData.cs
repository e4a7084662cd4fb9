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

        public string Text
        {
            get { return m_text; }
            set { m_text = value ?? string.Empty; }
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

        private string FormatNumber(IFormattable value)
        {
            if (!m_requiresFormatting || string.IsNullOrEmpty(TextFormat))
                return value.ToString(null, CultureInfo.CurrentCulture);
            return value.ToString(TextFormat, FollowRegionSettings ? CultureInfo.CurrentCulture : CultureInfo.InvariantCulture);
        }
    }
}
