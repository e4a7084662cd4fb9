namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// A point on an element where connectors attach. It lies in the element's container, and
    /// the element lists it among its connection points while it is there.
    /// </summary>
    public class aaConnectionPoint : aaGraphicElement
    {
        private readonly aaGraphicElement m_ownerElement;
        internal readonly List<aaConnector> m_connectors = new List<aaConnector>();

        public aaConnectionPoint(aaGraphicElement ownerElement, PointF location)
        {
            m_ownerElement = ownerElement;
            m_baseRect = new aaRectangleStruct(new RectangleF(location, SizeF.Empty));
            m_boundingRect = m_baseRect;
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.ConnectionPoint; }
        }

        /// <summary>
        /// The element the point belongs to.
        /// </summary>
        public aaGraphicElement OwnerElement
        {
            get { return m_ownerElement; }
        }

        /// <summary>
        /// The connectors attached to the point.
        /// </summary>
        public IList<aaConnector> Connectors
        {
            get { return m_connectors.AsReadOnly(); }
        }
    }
}
