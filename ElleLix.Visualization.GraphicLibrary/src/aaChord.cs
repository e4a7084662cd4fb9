namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// An arc of an ellipse closed by a straight line. It has a fill and a line.
    /// </summary>
    public class aaChord : aaGraphicElement
    {
        public aaChord(float x, float y, float width, float height)
        {
            m_baseRect = new aaRectangleStruct(x, y, width, height);
            m_boundingRect = m_baseRect;
            m_fillStyleData = new aaFillStyleData(new aaFillStyle(aaColor.White));
            m_lineStyleData = new aaLineStyleData(new aaLineStyle(new aaFillStyle(aaColor.Black), 1));
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Chord; }
        }
    }
}
