namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A picture element and the color that is left out where the picture is painted, when it
    /// has one.
    /// </summary>
    public class aaImage : aaGraphicElement
    {
        public aaImage(float x, float y, float width, float height)
        {
            m_baseRect = new aaRectangleStruct(new RectangleF(x, y, width, height));
            m_boundingRect = m_baseRect;
            m_lineStyleData = new aaLineStyleData(new aaLineStyle(new aaFillStyle(aaColor.Black), 1));
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Picture; }
        }

        public Color TransparentColor { get; set; } = Color.White;

        public bool HasTransparentColor { get; set; }
    }
}
