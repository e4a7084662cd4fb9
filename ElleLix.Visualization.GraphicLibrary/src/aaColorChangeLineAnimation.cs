/*
 * Adds line pattern and weight to the color change animation's shared evaluate-and-apply flow. The
 * base Apply sets the line color. This Apply then, for a discrete expression only, picks the true
 * or false pattern and weight from the last boolean value. When the matching use-default flag is
 * set, it substitutes the pattern captured at Startup or the element's original weight. The eight
 * settings are saved after the base data in binary form and, for discrete expressions with the
 * LocalizableProperties format, as XML child nodes.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Changes the line color of its element with a boolean expression or a truth table. With a
    /// boolean expression it also changes the line pattern and weight; a value marked use-default
    /// stands for the element's own pattern or weight.
    /// </summary>
    public class aaColorChangeLineAnimation : aaColorChangeAnimation
    {
        /// <summary>
        /// Pattern and weight shown for a true or false value, used only when the matching
        /// use-default flag is false.
        /// </summary>
        private aaLinePattern m_trueLinePattern;
        private aaLinePattern m_falseLinePattern;
        /// <summary>
        /// Weights are whole numbers here, while the element's original weight is a float that
        /// DefaultLineWeight rounds.
        /// </summary>
        private int m_trueLineWeight = 1;
        private int m_falseLineWeight = 1;
        /// <summary>
        /// When a flag is true, the matching pattern or weight field is ignored and the element's
        /// own value is shown instead; a new animation starts with all four flags set.
        /// </summary>
        private bool m_trueLinePatternUseDefault = true;
        private bool m_falseLinePatternUseDefault = true;
        private bool m_trueLineWeightUseDefault = true;
        private bool m_falseLineWeightUseDefault = true;
        /// <summary>
        /// The element's pattern as it was at Startup. It is kept because Apply overwrites the
        /// element's LinePattern, which DefaultLinePattern reads.
        /// </summary>
        private aaLinePattern m_startupLinePattern;

        internal aaColorChangeLineAnimation(aaGraphicElement graphicElement)
            : base(graphicElement, true)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.LineChangeColor; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("LineColorAnimation"); }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaColorChangeLineAnimation(m_graphicElement);
        }

        public aaLinePattern TrueLinePattern
        {
            get { return m_trueLinePattern; }
            set { m_trueLinePattern = value; MarkContainerAsModified(); }
        }

        public aaLinePattern FalseLinePattern
        {
            get { return m_falseLinePattern; }
            set { m_falseLinePattern = value; MarkContainerAsModified(); }
        }

        public int TrueLineWeight
        {
            get { return m_trueLineWeight; }
            set { m_trueLineWeight = value; MarkContainerAsModified(); }
        }

        public int FalseLineWeight
        {
            get { return m_falseLineWeight; }
            set { m_falseLineWeight = value; MarkContainerAsModified(); }
        }

        public bool TrueLinePatternUseDefault
        {
            get { return m_trueLinePatternUseDefault; }
            set { m_trueLinePatternUseDefault = value; }
        }

        public bool FalseLinePatternUseDefault
        {
            get { return m_falseLinePatternUseDefault; }
            set { m_falseLinePatternUseDefault = value; }
        }

        public bool TrueLineWeightUseDefault
        {
            get { return m_trueLineWeightUseDefault; }
            set { m_trueLineWeightUseDefault = value; }
        }

        public bool FalseLineWeightUseDefault
        {
            get { return m_falseLineWeightUseDefault; }
            set { m_falseLineWeightUseDefault = value; }
        }

        /// <summary>
        /// The element's own line pattern.
        /// </summary>
        public aaLinePattern DefaultLinePattern
        {
            // Solid when there is no element or no line style data.
            get { return m_graphicElement != null && m_graphicElement.m_lineStyleData != null ? m_graphicElement.m_lineStyleData.LinePattern : aaLinePattern.Solid; }
        }

        /// <summary>
        /// The element's own line weight (not the one an animation shows).
        /// </summary>
        public int DefaultLineWeight
        {
            // Rounds the element's original weight with Math.Round, which rounds halves to even:
            // 1.6 gives 2, 2.5 gives 2 and 3.5 gives 4. With no line style it reports 1.
            get
            {
                aaLineStyleData lineStyleData = m_graphicElement != null ? m_graphicElement.m_lineStyleData : null;
                return lineStyleData != null && lineStyleData.m_lineStyle != null ? (int)Math.Round(lineStyleData.m_lineStyle.m_originalWeight) : 1;
            }
        }

        /// <summary>
        /// Resets to Solid, weight 1 and all use-default flags true; the captured startup pattern
        /// is left as it is.
        /// </summary>
        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_trueLinePattern = m_falseLinePattern = aaLinePattern.Solid;
            m_trueLineWeight = m_falseLineWeight = 1;
            m_trueLinePatternUseDefault = m_falseLinePatternUseDefault = true;
            m_trueLineWeightUseDefault = m_falseLineWeightUseDefault = true;
        }

        /// <summary>
        /// The color the base class reads and overwrites is the line style's LineColor; null when
        /// any link in the chain is missing.
        /// </summary>
        protected override aaFillStyle GetElementStyle()
        {
            return (m_graphicElement != null && m_graphicElement.m_lineStyleData != null && m_graphicElement.m_lineStyleData.m_lineStyle != null)
                ? m_graphicElement.m_lineStyleData.m_lineStyle.LineColor : null;
        }

        /// <summary>
        /// Skips the write when the element has no line style; the base Apply has already returned
        /// early when the element itself is null.
        /// </summary>
        protected override void SetElementStyle(aaFillStyle color)
        {
            if (m_graphicElement.m_lineStyleData != null && m_graphicElement.m_lineStyleData.m_lineStyle != null)
                m_graphicElement.m_lineStyleData.m_lineStyle.LineColor = color;
        }

        internal override void Startup(aaDataSubscriptionManager p_aaSubscriptionManager, aaGraphicContainer p_aaParentContainer, aaGraphicContainer p_aaOwningContainer, aaGraphicElement p_aaOwningElement, string p_owningObject)
        {
            // Captured before the base startup runs, so any Apply during it already finds the
            // element's own pattern here.
            m_startupLinePattern = DefaultLinePattern;
            base.Startup(p_aaSubscriptionManager, p_aaParentContainer, p_aaOwningContainer, p_aaOwningElement, p_owningObject);
        }

        /// <summary>
        /// Shows the color and, for a boolean expression, the pattern and weight of the value.
        /// </summary>
        public override void Apply()
        {
            // The color is applied first; pattern and weight follow only for a discrete expression
            // with line style data.
            base.Apply();
            aaLineStyleData lineStyleData = m_graphicElement != null ? m_graphicElement.m_lineStyleData : null;
            if (lineStyleData == null || m_colorChangeType != aaColorChangeType.Discrete)
                return;
            // Each use-default flag is chosen by the same boolean as the color. With m_bBoolData
            // true and TrueLineWeightUseDefault true, the weight comes from DefaultLineWeight even
            // if TrueLineWeight is 5.
            bool useDefaultPattern = m_bBoolData ? m_trueLinePatternUseDefault : m_falseLinePatternUseDefault;
            bool useDefaultWeight = m_bBoolData ? m_trueLineWeightUseDefault : m_falseLineWeightUseDefault;
            lineStyleData.LinePattern = useDefaultPattern ? m_startupLinePattern : (m_bBoolData ? m_trueLinePattern : m_falseLinePattern);
            // The weight default is read live from the original weight, while the pattern default
            // is the copy taken at Startup.
            lineStyleData.LineWeight = useDefaultWeight ? DefaultLineWeight : (m_bBoolData ? m_trueLineWeight : m_falseLineWeight);
            m_graphicElement.Invalidate();
        }

        /// <summary>
        /// Eight fields follow the base data; Load must read them in exactly this order and with
        /// the same types.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write((int)m_trueLinePattern);
            w.Write((int)m_falseLinePattern);
            w.Write(m_trueLineWeight);
            w.Write(m_falseLineWeight);
            w.Write(m_trueLinePatternUseDefault);
            w.Write(m_falseLinePatternUseDefault);
            w.Write(m_trueLineWeightUseDefault);
            w.Write(m_falseLineWeightUseDefault);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_trueLinePattern = (aaLinePattern)r.ReadInt32();
            m_falseLinePattern = (aaLinePattern)r.ReadInt32();
            m_trueLineWeight = r.ReadInt32();
            m_falseLineWeight = r.ReadInt32();
            m_trueLinePatternUseDefault = r.ReadBoolean();
            m_falseLinePatternUseDefault = r.ReadBoolean();
            m_trueLineWeightUseDefault = r.ReadBoolean();
            m_falseLineWeightUseDefault = r.ReadBoolean();
        }

        /// <summary>
        /// Writes the patterns and weights of a boolean expression as child nodes next to the
        /// colors.
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // Nothing extra is written for an analog expression or without LocalizableProperties.
            // The values go as child nodes, with patterns written by enum name.
            if (doc == null || node == null || m_colorChangeType != aaColorChangeType.Discrete || (eFormat & aaXMLFormat.LocalizableProperties) == 0)
                return;
            AppendValue(doc, node, "TrueLinePattern", m_trueLinePattern.ToString());
            AppendValue(doc, node, "TrueLinePatternUseDefault", XmlConvert.ToString(m_trueLinePatternUseDefault));
            AppendValue(doc, node, "FalseLinePattern", m_falseLinePattern.ToString());
            AppendValue(doc, node, "FalseLinePatternUseDefault", XmlConvert.ToString(m_falseLinePatternUseDefault));
            AppendValue(doc, node, "TrueLineWeight", XmlConvert.ToString(m_trueLineWeight));
            AppendValue(doc, node, "TrueLineWeightUseDefault", XmlConvert.ToString(m_trueLineWeightUseDefault));
            AppendValue(doc, node, "FalseLineWeight", XmlConvert.ToString(m_falseLineWeight));
            AppendValue(doc, node, "FalseLineWeightUseDefault", XmlConvert.ToString(m_falseLineWeightUseDefault));
        }

        /// <summary>
        /// Each missing element leaves its field unchanged, so a file saved for an analog
        /// expression or in another format keeps the current values. Pattern names are parsed
        /// case-insensitively, so "solid" and "Solid" both match.
        /// </summary>
        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            string value;
            if ((value = ReadValue(node, "TrueLinePattern")) != null)
                m_trueLinePattern = (aaLinePattern)Enum.Parse(typeof(aaLinePattern), value, true);
            if ((value = ReadValue(node, "TrueLinePatternUseDefault")) != null)
                m_trueLinePatternUseDefault = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "FalseLinePattern")) != null)
                m_falseLinePattern = (aaLinePattern)Enum.Parse(typeof(aaLinePattern), value, true);
            if ((value = ReadValue(node, "FalseLinePatternUseDefault")) != null)
                m_falseLinePatternUseDefault = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "TrueLineWeight")) != null)
                m_trueLineWeight = XmlConvert.ToInt32(value);
            if ((value = ReadValue(node, "TrueLineWeightUseDefault")) != null)
                m_trueLineWeightUseDefault = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "FalseLineWeight")) != null)
                m_falseLineWeight = XmlConvert.ToInt32(value);
            if ((value = ReadValue(node, "FalseLineWeightUseDefault")) != null)
                m_falseLineWeightUseDefault = XmlConvert.ToBoolean(value);
        }
    }
}
