namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Xml;

    /// <summary>
    /// A custom property that stands for the history summary of a trend: its value comes from the
    /// historian rather than from an expression, so neither its data type nor its expression is
    /// saved. It names the reference whose history is summed up, the duration and start time of
    /// the span, the statistic taken and, for the statistics of a state, that state.
    /// </summary>
    public class aaHistorySummaryGraphicAttribute : aaGraphicAttribute
    {
        private static readonly string[] s_expressionNodes = { "ReferenceTag", "Duration", "StartTime", "State" };
        private const string XmlAttrHistoryStat = "HistoryStat";

        public aaHistorySummaryGraphicAttribute(aaGraphicAttributeManager parent)
            : base(parent)
        {
            ReferenceTag = new aaExpression();
            Duration = new aaExpression();
            StartTime = new aaExpression();
            State = new aaExpression();
        }

        /// <summary>The reference whose history is summed up.</summary>
        public aaExpression ReferenceTag { get; private set; }

        /// <summary>The length of the span, in minutes.</summary>
        public aaExpression Duration { get; private set; }

        /// <summary>The start of the span; empty for the span up to now.</summary>
        public aaExpression StartTime { get; private set; }

        /// <summary>The state the state statistics count.</summary>
        public aaExpression State { get; private set; }

        public aaHistoryStatProxy HistoryStat { get; set; }

        /// <summary>
        /// True for the statistics of a state (time in it, times entered).
        /// </summary>
        public static bool CanStateEnabled(aaHistoryStatProxy stat)
        {
            return stat == aaHistoryStatProxy.TimeInState || stat == aaHistoryStatProxy.StateCount;
        }

        /// <summary>
        /// True where the statistic cannot do without its state.
        /// </summary>
        public static bool IsStateRequired(aaHistoryStatProxy stat)
        {
            return CanStateEnabled(stat);
        }

        /// <summary>
        /// A history summary with the name, description, visibility and lock of the given custom
        /// property, in its manager.
        /// </summary>
        public static aaHistorySummaryGraphicAttribute ConvertFromBase(aaGraphicAttribute attribute)
        {
            aaHistorySummaryGraphicAttribute summary = new aaHistorySummaryGraphicAttribute(attribute.Parent);
            attribute.Clone(summary);
            return summary;
        }

        /// <summary>
        /// A plain custom property with the name, description, visibility and lock of the history
        /// summary, in its manager.
        /// </summary>
        public static aaGraphicAttribute ConvertToBase(aaGraphicAttribute attribute)
        {
            aaGraphicAttribute plain = new aaGraphicAttribute(attribute.Parent);
            attribute.Clone(plain);
            return plain;
        }

        public override aaGraphicAttribute Clone()
        {
            return Clone(new aaHistorySummaryGraphicAttribute(Parent));
        }

        public override aaGraphicAttribute Clone(aaGraphicAttribute itemClone)
        {
            base.Clone(itemClone);
            aaHistorySummaryGraphicAttribute summary = itemClone as aaHistorySummaryGraphicAttribute;
            if (summary != null)
            {
                summary.ReferenceTag = (aaExpression)ReferenceTag.Clone();
                summary.Duration = (aaExpression)Duration.Clone();
                summary.StartTime = (aaExpression)StartTime.Clone();
                summary.State = (aaExpression)State.Clone();
                summary.HistoryStat = HistoryStat;
            }
            return itemClone;
        }

        public override void Save(XmlDocument doc, XmlNode node, string embeddedSymbolName, bool isOverridden, aaXMLFormat eFormat)
        {
            base.Save(doc, node, embeddedSymbolName, isOverridden, eFormat);
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            XmlAttribute stat = doc.CreateAttribute(XmlAttrHistoryStat);
            stat.Value = HistoryStat.ToString();
            node.Attributes.SetNamedItem(stat);
            aaExpression[] expressions = { ReferenceTag, Duration, StartTime, State };
            for (int i = 0; i < expressions.Length; i++)
            {
                XmlNode child = doc.CreateElement(s_expressionNodes[i]);
                expressions[i].Save(doc, child, eFormat);
                node.AppendChild(child);
            }
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null || node.Attributes == null)
                return;
            XmlNode stat = node.Attributes.GetNamedItem(XmlAttrHistoryStat);
            aaHistoryStatProxy value;
            if (stat != null && Enum.TryParse(stat.Value, out value))
                HistoryStat = value;
            aaExpression[] expressions = { ReferenceTag, Duration, StartTime, State };
            for (int i = 0; i < expressions.Length; i++)
            {
                XmlNode child = node.SelectSingleNode(s_expressionNodes[i]);
                if (child != null)
                    expressions[i].Load(child, graphicVersion);
            }
        }
    }
}
