namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The fill of an element: its own fill style and, while a blink animation runs, the blink
    /// fill style shown in the blink phase.
    /// </summary>
    public class aaFillStyleData
    {
        internal aaFillStyle m_fillStyle;

        public aaFillStyleData(aaFillStyle fillStyle)
        {
            m_fillStyle = fillStyle;
        }

        public aaFillStyle FillStyle
        {
            get { return m_fillStyle; }
            set { m_fillStyle = value; }
        }

        public aaFillStyle BlinkFillStyle { get; set; }

        /// <summary>
        /// True while the blink phase is shown.
        /// </summary>
        public bool FillWithBlink { get; set; }

        /// <summary>
        /// The fill style that is painted now.
        /// </summary>
        public aaFillStyle CurrentFillStyle
        {
            get { return (FillWithBlink && BlinkFillStyle != null) ? BlinkFillStyle : m_fillStyle; }
        }
    }
}
