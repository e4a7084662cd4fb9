namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The fill of an element: its own fill style, the style of the part a percent fill leaves
    /// unfilled, how the percent fills run and, while a blink animation runs, the blink fill
    /// style shown in the blink phase.
    /// </summary>
    public class aaFillStyleData
    {
        internal aaFillStyle m_fillStyle;
        private int m_horizontalPercentFill = 100;
        private int m_verticalPercentFill = 100;

        public aaFillStyleData(aaFillStyle fillStyle)
        {
            m_fillStyle = fillStyle;
        }

        public aaFillStyle FillStyle
        {
            get { return m_fillStyle; }
            set { m_fillStyle = value; }
        }

        /// <summary>
        /// The style of the part a percent fill leaves unfilled.
        /// </summary>
        public aaFillStyle UnfilledStyle { get; set; } = new aaFillStyle(aaColor.White);

        public aaFillOrientation FillOrientation { get; set; }

        public aaFillBehavior FillBehavior { get; set; }

        public aaHorizontalDirection HorizontalDirection { get; set; }

        public aaVerticalDirection VerticalDirection { get; set; }

        /// <summary>
        /// The filled share of the width, from 0 to 100.
        /// </summary>
        public int HorizontalPercentFill
        {
            get { return m_horizontalPercentFill; }
            set { m_horizontalPercentFill = System.Math.Max(0, System.Math.Min(100, value)); }
        }

        /// <summary>
        /// The filled share of the height, from 0 to 100.
        /// </summary>
        public int VerticalPercentFill
        {
            get { return m_verticalPercentFill; }
            set { m_verticalPercentFill = System.Math.Max(0, System.Math.Min(100, value)); }
        }

        /// <summary>
        /// The part of the given area the fill style paints; the unfilled style paints the rest.
        /// </summary>
        internal System.Drawing.RectangleF GetFilledRect(System.Drawing.RectangleF rect)
        {
            if (FillBehavior == aaFillBehavior.Horizontal || FillBehavior == aaFillBehavior.Both)
            {
                float width = rect.Width * m_horizontalPercentFill / 100f;
                if (HorizontalDirection == aaHorizontalDirection.RightToLeft)
                    rect.X = rect.Right - width;
                rect.Width = width;
            }
            if (FillBehavior == aaFillBehavior.Vertical || FillBehavior == aaFillBehavior.Both)
            {
                float height = rect.Height * m_verticalPercentFill / 100f;
                if (VerticalDirection == aaVerticalDirection.BottomToTop)
                    rect.Y = rect.Bottom - height;
                rect.Height = height;
            }
            return rect;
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
