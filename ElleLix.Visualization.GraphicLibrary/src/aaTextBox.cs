namespace ElleLix.Visualization.GraphicLibrary
{
    using ElleLix.Visualization.TextFormatter;

    /// <summary>
    /// A box with a fill, a line and a text, whose numbers are shown with a text format.
    /// </summary>
    public class aaTextBox : aaGraphicElement
    {
        public aaTextBox(float x, float y, float width, float height)
        {
            m_baseRect = new aaRectangleStruct(new System.Drawing.RectangleF(x, y, width, height));
            m_boundingRect = m_baseRect;
            m_fillStyleData = new aaFillStyleData(new aaFillStyle(aaColor.White));
            m_lineStyleData = new aaLineStyleData(new aaLineStyle(new aaFillStyle(aaColor.Black), 1));
            m_textStyleData = new aaTextStyleData(this, new aaFillStyle(aaColor.Black));
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.TextBox; }
        }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string Text
        {
            get { return m_textStyleData.Text; }
            set { m_textStyleData.Text = value; MarkModified(); }
        }

        /// <summary>
        /// The format string numbers are shown with.
        /// </summary>
        public string TextFormat
        {
            get { return m_textStyleData.TextFormat; }
            set { m_textStyleData.TextFormat = value; MarkModified(); }
        }

        public TextFormatInfo TextFormatInfo
        {
            get { return m_textStyleData.textFormatInfo; }
            set { m_textStyleData.textFormatInfo = value; MarkModified(); }
        }
    }
}
