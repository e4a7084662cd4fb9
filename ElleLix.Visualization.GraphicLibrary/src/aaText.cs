namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A text element without fill or line, whose text doubles as its number format. It grows
    /// with its text unless its size is tiny.
    /// </summary>
    public class aaText : aaTextBox
    {
        /// <summary>
        /// The separators of the parts of a name or reference.
        /// </summary>
        public const char Dot = '.';

        public const char Colon = ':';

        public aaText(float x, float y, float width, float height)
            : base(x, y, width, height)
        {
            m_fillStyleData = null;
            m_lineStyleData = null;
            m_textStyleData.m_expandable = true;
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Text; }
        }

        /// <summary>
        /// The horizontal scale between the base size and the shown size.
        /// </summary>
        public float BaseAutoScaleX { get; private set; } = 1f;

        /// <summary>
        /// Works the horizontal scale out again from the shown width and the base width, before
        /// the text is replaced.
        /// </summary>
        internal void RecalculateBaseAutoScaleX()
        {
            BaseAutoScaleX = m_baseRect.Width > 0 ? m_boundingRect.Width / m_baseRect.Width : 1f;
        }
    }
}
