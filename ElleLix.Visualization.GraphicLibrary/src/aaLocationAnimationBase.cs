namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Moves its element along one axis with the value of an expression: at the top value it is
    /// moved up (left) by the up movement, at the bottom value down (right) by the down movement,
    /// and in between in proportion, from the place it is configured at.
    /// </summary>
    public abstract class aaLocationAnimationBase : aaLinearAnimation
    {
        private static readonly string[] s_rangeNames = { "ValueTop", "ValueBottom", "MoveUp", "MoveDown" };
        private static readonly string[] s_defaultRange = { "0", "100", "0", "100" };
        private const string m_xmlElement_LocationType = "LocationType";

        private aaLocationType m_locationType;

        protected aaLocationAnimationBase(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        protected override string[] RangeNames
        {
            get { return s_rangeNames; }
        }

        protected override string[] DefaultRange
        {
            get { return s_defaultRange; }
        }

        /// <summary>
        /// True for a movement along the x axis.
        /// </summary>
        protected abstract bool IsHorizontal { get; }

        public aaExpression ValueTop
        {
            get { return Range(0); }
        }

        public aaExpression ValueBottom
        {
            get { return Range(1); }
        }

        public aaExpression MoveUp
        {
            get { return Range(2); }
        }

        public aaExpression MoveDown
        {
            get { return Range(3); }
        }

        public aaLocationType LocationType
        {
            get { return m_locationType; }
            set { m_locationType = value; MarkContainerAsModified(); }
        }

        /// <summary>
        /// The movement: up (left) is negative, down (right) positive.
        /// </summary>
        protected override double Scale(double value, double[] range)
        {
            return Clamp(wwScaledValue(value, range[0], range[1], -range[2], range[3]), -range[2], range[3]);
        }

        /// <summary>
        /// Places the element its movement away from where it is configured.
        /// </summary>
        public override void Apply()
        {
            if (m_graphicElement == null || !m_hasScaledValue)
                return;
            if (IsHorizontal)
                m_graphicElement.m_boundingRect.X = m_graphicElement.m_baseRect.X + (float)m_scaledValue;
            else
                m_graphicElement.m_boundingRect.Y = m_graphicElement.m_baseRect.Y + (float)m_scaledValue;
            m_graphicElement.Invalidate();
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write((int)m_locationType);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_locationType = (aaLocationType)r.ReadInt32();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if (doc != null && node != null && (eFormat & aaXMLFormat.NonLocalizable) != 0)
                AppendValue(doc, node, m_xmlElement_LocationType, m_locationType.ToString());
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value = node != null ? ReadValue(node, m_xmlElement_LocationType) : null;
            if (value != null)
                m_locationType = (aaLocationType)Enum.Parse(typeof(aaLocationType), value, true);
        }
    }
}
