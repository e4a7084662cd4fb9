namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A status element: it shows the data status its data status animation finds, the worst
    /// quality and status of the data it watches.
    /// </summary>
    public class aaStatus : aaGraphicElement
    {
        public aaStatus(float x, float y, float width, float height)
        {
            m_baseRect = new aaRectangleStruct(new RectangleF(x, y, width, height));
            m_boundingRect = m_baseRect;
            Animations.Add(aaAnimationType.DataStatus);
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.Status; }
        }

        /// <summary>
        /// The worst quality and status of the data the element watches.
        /// </summary>
        public aaDataSourceValueStatus DataStatus { get; internal set; } = new aaDataSourceValueStatus();
    }
}
