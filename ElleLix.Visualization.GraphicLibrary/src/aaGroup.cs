namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.TextFormatter;

    /// <summary>
    /// A group of elements. A group treated as an icon passes its value display on to the text
    /// elements inside it.
    /// </summary>
    public class aaGroup : aaGraphicContainer
    {
        internal aaValueDisplayAnimation m_valueDisplayAnimation;

        private TextFormatInfo m_textFormatInfo = new TextFormatInfo();

        public bool TreatAsIcon { get; set; }

        /// <summary>
        /// True while the group gives its named style to the elements in it.
        /// </summary>
        public bool IsNamedStyleEnabled { get; set; }

        /// <summary>
        /// True when the group holds elements a named style can apply to (with a fill, line or
        /// text style).
        /// </summary>
        public bool CanApplyNamedStyle
        {
            get
            {
                foreach (aaGraphicElement element in this)
                {
                    if (element.FillStyleData != null || element.LineStyleData != null || element.TextStyleData != null)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Shows the group again with its named style after its elements changed.
        /// </summary>
        public void RefreshNamedStyle(bool recursive)
        {
            Invalidate();
            if (recursive)
            {
                foreach (aaGraphicElement element in this)
                {
                    aaGroup group = element as aaGroup;
                    if (group != null && group.CanApplyNamedStyle)
                        group.RefreshNamedStyle(true);
                    else
                        element.Invalidate();
                }
            }
        }

        /// <summary>
        /// The format string the group's value display shows numbers with.
        /// </summary>
        public string TextFormat
        {
            get { return m_textFormatInfo.FormatString; }
            set { m_textFormatInfo.FormatString = value ?? string.Empty; MarkModified(); }
        }

        public TextFormatInfo TextFormatInfo
        {
            get { return m_textFormatInfo; }
            set { m_textFormatInfo = value ?? new TextFormatInfo(); MarkModified(); }
        }

        /// <summary>
        /// Gives every text element of the group the group's text format, so the value display
        /// shows on them; or takes it back.
        /// </summary>
        internal void UpdateValueDisplayAnimationOnChildElement(bool treatAsIcon)
        {
            foreach (aaGraphicElement element in this)
            {
                aaTextBox text = element as aaTextBox;
                if (text != null)
                    text.TextFormat = treatAsIcon ? TextFormat : string.Empty;
            }
        }
    }
}
