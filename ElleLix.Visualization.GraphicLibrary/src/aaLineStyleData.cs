namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The line of an element and, while a blink animation runs, the blink line color.
    /// </summary>
    public class aaLineStyleData
    {
        internal aaLineStyle m_lineStyle;

        public aaLineStyleData(aaLineStyle lineStyle)
        {
            m_lineStyle = lineStyle;
        }

        public aaLineStyle LineStyle
        {
            get { return m_lineStyle; }
            set { m_lineStyle = value; }
        }

        /// <summary>
        /// The color of the line.
        /// </summary>
        public aaFillStyle LineColor
        {
            get { return m_lineStyle != null ? m_lineStyle.LineColor : null; }
            set { if (m_lineStyle != null) m_lineStyle.LineColor = value; }
        }

        public aaLinePattern LinePattern
        {
            get { return m_lineStyle != null ? m_lineStyle.Pattern : aaLinePattern.Solid; }
            set { if (m_lineStyle != null) m_lineStyle.Pattern = value; }
        }

        public float LineWeight
        {
            get { return m_lineStyle != null ? m_lineStyle.Weight : 0f; }
            set { if (m_lineStyle != null) m_lineStyle.Weight = value; }
        }

        /// <summary>
        /// The GDI+ line cap a line end is drawn with.
        /// </summary>
        public static System.Drawing.Drawing2D.LineCap LineCapTypeToLineCap(aaLineCapType capType)
        {
            return (System.Drawing.Drawing2D.LineCap)capType;
        }

        /// <summary>
        /// The caps the line starts and ends with.
        /// </summary>
        public aaLineCapType StartCap { get; set; }

        public aaLineCapType EndCap { get; set; }

        /// <summary>
        /// The sizes of the rectangle caps the line starts and ends with.
        /// </summary>
        public aaLineCapSize StartCapSize { get; set; }

        public aaLineCapSize EndCapSize { get; set; }

        /// <summary>
        /// True for the line of an open shape, whose ends can have caps.
        /// </summary>
        public bool HasLineEnds { get; internal set; }

        public bool BlinkLineEnable { get; set; }

        public aaFillStyle LineBlinkColor { get; set; }

        /// <summary>
        /// True while the blink phase is shown.
        /// </summary>
        public bool BlinkLineStarted { get; set; }

        /// <summary>
        /// The line color that is painted now.
        /// </summary>
        public aaFillStyle CurrentLineColor
        {
            get
            {
                if (BlinkLineStarted && BlinkLineEnable && LineBlinkColor != null)
                    return LineBlinkColor;
                return m_lineStyle != null ? m_lineStyle.LineColor : null;
            }
        }
    }
}
