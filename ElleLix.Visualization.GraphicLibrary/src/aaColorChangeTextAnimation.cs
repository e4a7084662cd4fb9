/*
 * Adds a font to the color change animation's shared evaluate-and-apply flow. The base Apply sets
 * the text color. This Apply then, for a discrete expression, gives the element a copy of the true
 * or false font, or of the font captured at Startup when the matching use-default flag is set. The
 * fonts are saved after the base data in binary form and, for discrete expressions with the
 * LocalizableProperties format, as TrueFont and FalseFont child elements.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Changes the text color of its element with a boolean expression or a truth table. With a
    /// boolean expression it also changes the font; a font marked use-default stands for the
    /// element's own font.
    /// </summary>
    public class aaColorChangeTextAnimation : aaColorChangeAnimation
    {
        /// <summary>
        /// Never null: the initializers, the setters and ClearConfigurationAndResetDefaultValues
        /// all replace null with a new aaFont, and both Save methods call into these objects.
        /// </summary>
        private aaFont m_trueFont = new aaFont();
        private aaFont m_falseFont = new aaFont();
        private bool m_trueFontUseDefault = true;
        private bool m_falseFontUseDefault = true;
        /// <summary>
        /// The element's font at Startup. It is kept because Apply overwrites the element's Font,
        /// which DefaultFont reads; while it is null, Apply leaves the font alone.
        /// </summary>
        private aaFont m_startupFont;

        internal aaColorChangeTextAnimation(aaGraphicElement graphicElement)
            : base(graphicElement, true)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.TextChangeColor; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("TextColorAnimation"); }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaColorChangeTextAnimation(m_graphicElement);
        }

        public aaFont TrueFont
        {
            get { return m_trueFont; }
            set { m_trueFont = value ?? new aaFont(); MarkContainerAsModified(); }
        }

        public aaFont FalseFont
        {
            get { return m_falseFont; }
            set { m_falseFont = value ?? new aaFont(); MarkContainerAsModified(); }
        }

        public bool TrueFontUseDefault
        {
            get { return m_trueFontUseDefault; }
            set { m_trueFontUseDefault = value; }
        }

        public bool FalseFontUseDefault
        {
            get { return m_falseFontUseDefault; }
            set { m_falseFontUseDefault = value; }
        }

        /// <summary>
        /// The element's own font.
        /// </summary>
        public aaFont DefaultFont
        {
            // A new default aaFont when there is no element or no text style data.
            get { return m_graphicElement != null && m_graphicElement.m_textStyleData != null ? m_graphicElement.m_textStyleData.Font : new aaFont(); }
        }

        /// <summary>
        /// Gives fresh fonts and sets both flags true; the startup font is left as it is.
        /// </summary>
        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_trueFont = new aaFont();
            m_falseFont = new aaFont();
            m_trueFontUseDefault = m_falseFontUseDefault = true;
        }

        /// <summary>
        /// The text color lives in the text style data's m_textStyle; null without an element or
        /// text style data.
        /// </summary>
        protected override aaFillStyle GetElementStyle()
        {
            return (m_graphicElement != null && m_graphicElement.m_textStyleData != null) ? m_graphicElement.m_textStyleData.m_textStyle : null;
        }

        protected override void SetElementStyle(aaFillStyle color)
        {
            if (m_graphicElement.m_textStyleData != null)
                m_graphicElement.m_textStyleData.m_textStyle = color;
        }

        internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer, aaGraphicElement p_aaOwningElement, string p_owningObject)
        {
            // Taken before the base startup runs, so any Apply during it can already fall back to
            // this font.
            m_startupFont = DefaultFont.Clone();
            base.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
        }

        /// <summary>
        /// Shows the color and, for a boolean expression, the font of the value.
        /// </summary>
        public override void Apply()
        {
            base.Apply();
            aaTextStyleData textStyleData = m_graphicElement != null ? m_graphicElement.m_textStyleData : null;
            if (textStyleData == null || m_colorChangeType != aaColorChangeType.Discrete)
                return;
            // With m_bBoolData false and FalseFontUseDefault true, the startup font is shown
            // whatever FalseFont holds.
            bool useDefault = m_bBoolData ? m_trueFontUseDefault : m_falseFontUseDefault;
            aaFont font = useDefault ? m_startupFont : (m_bBoolData ? m_trueFont : m_falseFont);
            // Only a missing startup font, as when Apply runs before Startup, leaves the font
            // unchanged. The element gets a clone, so it does not share the animation's font
            // objects.
            if (font != null)
                textStyleData.Font = font.Clone();
            m_graphicElement.Invalidate();
        }

        /// <summary>
        /// The fonts write themselves after the base data, then the two flags follow; Load reads
        /// them back in the same order.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_trueFont.Save(w);
            m_falseFont.Save(w);
            w.Write(m_trueFontUseDefault);
            w.Write(m_falseFontUseDefault);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_trueFont.Load(r, graphicVersion);
            m_falseFont.Load(r, graphicVersion);
            m_trueFontUseDefault = r.ReadBoolean();
            m_falseFontUseDefault = r.ReadBoolean();
        }

        /// <summary>
        /// Writes the fonts of a boolean expression as child nodes next to the colors.
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if (doc == null || node == null || m_colorChangeType != aaColorChangeType.Discrete || (eFormat & aaXMLFormat.LocalizableProperties) == 0)
                return;
            // Each font saves into its own child element, whose name Load looks up with
            // SelectSingleNode.
            m_trueFont.Save(doc, node.AppendChild(doc.CreateElement("TrueFont")));
            AppendValue(doc, node, "TrueFontUseDefault", XmlConvert.ToString(m_trueFontUseDefault));
            m_falseFont.Save(doc, node.AppendChild(doc.CreateElement("FalseFont")));
            AppendValue(doc, node, "FalseFontUseDefault", XmlConvert.ToString(m_falseFontUseDefault));
        }

        /// <summary>
        /// Fonts load in place into the existing objects, and any missing child or value keeps the
        /// current setting.
        /// </summary>
        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            XmlNode font = node.SelectSingleNode("TrueFont");
            if (font != null)
                m_trueFont.Load(font, graphicVersion);
            font = node.SelectSingleNode("FalseFont");
            if (font != null)
                m_falseFont.Load(font, graphicVersion);
            string value;
            if ((value = ReadValue(node, "TrueFontUseDefault")) != null)
                m_trueFontUseDefault = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "FalseFontUseDefault")) != null)
                m_falseFontUseDefault = XmlConvert.ToBoolean(value);
        }
    }
}
