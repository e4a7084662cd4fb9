/*
 * Binds a check box to its value and, optionally, its caption to the title expression. The title
 * callback writes the caption only while OverrideCaption is set, so the flag must be true for the
 * expression's value to show. ClearConfigurationAndResetDefaultValues turns the flag off. The flag
 * is saved after the base data, in binary form and in XML.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibrary.CommonControls;

    /// <summary>
    /// The value binding of a check box; with OverrideCaption the caption shows the value of the
    /// title expression.
    /// </summary>
    public class aaCheckBoxAnimation : aaCommonControlAnimation
    {
        /// <summary>
        /// Element name used by both the XML Save and Load, so the two stay in step only while both
        /// use it.
        /// </summary>
        private const string m_xmlElement_OverrideCaption = "OverrideCaption";

        private readonly aaExpression m_titleExpression = new aaExpression();
        private bool m_overrideCaption;

        internal aaCheckBoxAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // Ignores the value when the element is not an aaCheckBox or when the caption override
            // is off.
            AddSetting("TitleExpression", m_titleExpression, data =>
            {
                aaCheckBox checkBox = m_graphicElement as aaCheckBox;
                if (checkBox != null && m_overrideCaption)
                    checkBox.Caption = data.String;
            });
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.CheckBox; }
        }

        public bool OverrideCaption
        {
            get { return m_overrideCaption; }
            set { m_overrideCaption = value; MarkContainerAsModified(); }
        }

        public aaExpression TitleExpression
        {
            get { return m_titleExpression; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaCheckBoxAnimation(m_graphicElement);
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_overrideCaption = false;
        }

        /// <summary>
        /// The flag comes after the base data, so Load must read it at the same point in the
        /// stream.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write(m_overrideCaption);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_overrideCaption = r.ReadBoolean();
        }

        /// <summary>
        /// Written only for the NonLocalizable format, as "true" or "false".
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if ((eFormat & aaXMLFormat.NonLocalizable) != 0)
                AppendValue(doc, node, m_xmlElement_OverrideCaption, XmlConvert.ToString(m_overrideCaption));
        }

        /// <summary>
        /// When the element is absent, as in a file saved without the NonLocalizable format, the
        /// current flag is kept.
        /// </summary>
        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            string value = ReadValue(node, m_xmlElement_OverrideCaption);
            if (value != null)
                m_overrideCaption = XmlConvert.ToBoolean(value);
        }
    }
}
