namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Drawing;

    /// <summary>
    /// A line that joins two connection points. Its path is a list of control points; while
    /// AutoUpdatePath is set the path is laid out again from its end points when the connection
    /// type changes.
    /// </summary>
    public class aaConnector : aaPolyShape
    {
        private aaConnectionType m_connectionType = aaConnectionType.Angled;
        private bool m_autoUpdatePath = true;
        private aaConnectionPoint m_startPoint;
        private aaConnectionPoint m_endPoint;

        public aaConnector(PointF start, PointF end)
            : base(aaGraphicElementType.Connector, new[] { start, end })
        {
            LayOutPath();
        }

        /// <summary>
        /// How much of its second color a gradient line reaches at its peak, from 0 to 1; 1 for
        /// a line without a gradient.
        /// </summary>
        public float FallOffRate
        {
            get
            {
                aaGradientFill gradient = m_lineStyleData.LineColor != null ? m_lineStyleData.LineColor.GradientFill : null;
                return gradient != null ? gradient.FallOffRate : 1f;
            }
            set
            {
                aaGradientFill gradient = m_lineStyleData.LineColor != null ? m_lineStyleData.LineColor.GradientFill : null;
                if (gradient != null)
                    gradient.FallOffRate = value;
            }
        }

        public aaConnectionType ConnectionType
        {
            get { return m_connectionType; }
            set
            {
                if (m_connectionType == value)
                    return;
                m_connectionType = value;
                if (m_autoUpdatePath)
                    LayOutPath();
                MarkModified();
                Invalidate();
            }
        }

        /// <summary>
        /// True while the path follows the connection type; false once the user moved its points.
        /// </summary>
        public bool AutoUpdatePath
        {
            get { return m_autoUpdatePath; }
            set { m_autoUpdatePath = value; MarkModified(); }
        }

        public aaConnectionPoint StartConnectionPoint
        {
            get { return m_startPoint; }
        }

        public aaConnectionPoint EndConnectionPoint
        {
            get { return m_endPoint; }
        }

        /// <summary>
        /// Attaches the connector to the two points and runs it between them.
        /// </summary>
        public void Connect(aaConnectionPoint start, aaConnectionPoint end)
        {
            RemoveFromConnectedElement();
            m_startPoint = start;
            m_endPoint = end;
            AddToConnectedElement();
            m_controlPoints = new[] { start.m_baseRect.Location, end.m_baseRect.Location };
            LayOutPath();
        }

        /// <summary>
        /// Detaches the connector from its connection points; it keeps them, so that
        /// AddToConnectedElement attaches it again.
        /// </summary>
        public void RemoveFromConnectedElement()
        {
            if (m_startPoint != null)
                m_startPoint.m_connectors.Remove(this);
            if (m_endPoint != null)
                m_endPoint.m_connectors.Remove(this);
        }

        public void AddToConnectedElement()
        {
            if (m_startPoint != null && !m_startPoint.m_connectors.Contains(this))
                m_startPoint.m_connectors.Add(this);
            if (m_endPoint != null && !m_endPoint.m_connectors.Contains(this))
                m_endPoint.m_connectors.Add(this);
        }

        /// <summary>
        /// Lays the path out between its first and last point: straight, or across then down.
        /// </summary>
        private void LayOutPath()
        {
            PointF start = m_controlPoints[0];
            PointF end = m_controlPoints[m_controlPoints.Length - 1];
            if (m_connectionType == aaConnectionType.Straight || start.X == end.X || start.Y == end.Y)
                m_controlPoints = new[] { start, end };
            else
                m_controlPoints = new[] { start, new PointF(end.X, start.Y), end };
            UpdateBounds();
        }
    }
}
