namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A rectangle element with a fill and a line.
    /// </summary>
    public class aaRectangle : aaGraphicElement
    {
        public aaRectangle(float x, float y, float width, float height)
        {
            m_baseRect = new aaRectangleStruct(new System.Drawing.RectangleF(x, y, width, height));
            m_boundingRect = m_baseRect;
            m_fillStyleData = new aaFillStyleData(new aaFillStyle(aaColor.White));
            m_lineStyleData = new aaLineStyleData(new aaLineStyle(new aaFillStyle(aaColor.Black), 1));
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Rectangle; }
        }
    }
}
