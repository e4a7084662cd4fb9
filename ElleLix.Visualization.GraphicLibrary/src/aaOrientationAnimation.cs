namespace ElleLix.Visualization.GraphicLibrary
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Turns its element around its origin with the value of an expression: at the
    /// counter-clockwise value by the counter-clockwise angle, at the clockwise value by the
    /// clockwise angle, in proportion in between. The angle replaces the element's own angle or
    /// is added to it.
    /// </summary>
    public class aaOrientationAnimation : aaLinearAnimation
    {
        private static readonly string[] s_rangeNames = { "CCwMax", "CWMax", "CCwRotation", "CWRotation" };
        private static readonly string[] s_defaultRange = { "0", "100", "0", "360" };
        private const string m_xmlElement_ReplaceCurrentAngle = "ReplaceCurrentAngle";

        private bool m_replaceCurrentAngle;

        internal aaOrientationAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Rotation; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("OrientationAnimation"); }
        }

        protected override string[] RangeNames
        {
            get { return s_rangeNames; }
        }

        protected override string[] DefaultRange
        {
            get { return s_defaultRange; }
        }

        public aaExpression CCwMax
        {
            get { return Range(0); }
        }

        public aaExpression CWMax
        {
            get { return Range(1); }
        }

        public aaExpression CCwRotation
        {
            get { return Range(2); }
        }

        public aaExpression CWRotation
        {
            get { return Range(3); }
        }

        /// <summary>
        /// True when the animation's angle replaces the element's own angle, false when it is
        /// added to it.
        /// </summary>
        public bool ReplaceCurrentAngle
        {
            get { return m_replaceCurrentAngle; }
            set { m_replaceCurrentAngle = value; MarkContainerAsModified(); }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaOrientationAnimation(m_graphicElement);
        }

        /// <summary>
        /// The angle: counter-clockwise negative, clockwise positive.
        /// </summary>
        protected override double Scale(double value, double[] range)
        {
            return Clamp(wwScaledValue(value, range[0], range[1], -range[2], range[3]), -range[2], range[3]);
        }

        public override void Apply()
        {
            if (m_graphicElement == null || !m_hasScaledValue)
                return;
            m_graphicElement.Angle = m_replaceCurrentAngle ? (float)m_scaledValue : m_graphicElement.Angle_Internal + (float)m_scaledValue;
            m_graphicElement.Invalidate();
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write(m_replaceCurrentAngle);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_replaceCurrentAngle = r.ReadBoolean();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if (doc != null && node != null && (eFormat & aaXMLFormat.NonLocalizable) != 0)
                AppendValue(doc, node, m_xmlElement_ReplaceCurrentAngle, XmlConvert.ToString(m_replaceCurrentAngle));
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value = node != null ? ReadValue(node, m_xmlElement_ReplaceCurrentAngle) : null;
            if (value != null)
                m_replaceCurrentAngle = XmlConvert.ToBoolean(value);
        }
    }
}
