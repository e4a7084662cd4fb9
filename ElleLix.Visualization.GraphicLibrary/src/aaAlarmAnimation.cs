/*
 * Holds the seven reference expressions of an alarm border, together with a flag that chooses
 * between standard and custom references. The flag decides which single expression must not be
 * empty, and UpdateRequiredReferences reapplies that rule after construction, a change to the
 * flag, a reset and each load. Binary persistence writes the base fields, then the seven
 * expressions in array order, then the flag. XML persistence writes each expression as a named
 * child node and the flag as an attribute. DescriptionText names whichever reference is currently
 * required.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.IO;
    using System.Xml;

    /// <summary>
    /// Draws an alarm border around the element from the most urgent alarm of an object: its
    /// in-alarm, acknowledged, mode, severity and shelved states, and an indicator. In standard
    /// mode (RestrictInputValues) the state references follow from the attribute; otherwise each
    /// is configured on its own.
    /// </summary>
    public class aaAlarmAnimation : aaAnimation
    {
        /// <summary>
        /// These child-node names are the saved XML format; renaming one stops existing graphics
        /// from loading that expression.
        /// </summary>
        private const string m_xmlElement_Attribute = "Attribute";
        private const string m_xmlElement_AlarmMessage = "InAlarm";
        private const string m_xmlElement_AckedMessage = "Acked";
        private const string m_xmlElement_ModeMessage = "Mode";
        private const string m_xmlElement_SeverityMessage = "Severity";
        private const string m_xmlElement_ShelvedMessage = "Shelved";
        private const string m_xmlElement_IndicatorMessage = "Indicator";
        /// <summary>
        /// The attribute is saved as StandardReferences, not under the property's name.
        /// </summary>
        private const string m_xmlAttribute_RestrictInputValues = "StandardReferences";

        /// <summary>
        /// Index order is fixed: 0 Attribute, 1 InAlarm, 2 Acked, 3 Mode, 4 Severity, 5 Shelved, 6
        /// Indicator. Binary Save and Load walk the array, so this order is also the stream layout.
        /// </summary>
        private readonly aaExpression[] m_expressions = new aaExpression[7];
        /// <summary>
        /// New animations start in standard mode.
        /// </summary>
        private bool m_restrictInputValues = true;

        internal aaAlarmAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            for (int i = 0; i < m_expressions.Length; i++)
                m_expressions[i] = new aaExpression { ExpectedExpressionOrReference = true, AllowEmpty = true };
            UpdateRequiredReferences();
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaAlarmAnimation(m_graphicElement);
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.AlarmBorder; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("AlarmBorderAnimation"); }
        }

        public override aaExpression[] Expressions
        {
            // Array.Clone copies only the array, so callers cannot replace a slot but do share the
            // expression objects.
            get { return (aaExpression[])m_expressions.Clone(); }
        }

        /// <summary>
        /// The object (or attribute) whose most urgent alarm the border shows.
        /// </summary>
        public aaExpression Attribute
        {
            get { return m_expressions[0]; }
        }

        public aaExpression AlarmMessage
        {
            get { return m_expressions[1]; }
        }

        public aaExpression AckedMessage
        {
            get { return m_expressions[2]; }
        }

        public aaExpression ModeMessage
        {
            get { return m_expressions[3]; }
        }

        public aaExpression SeverityMessage
        {
            get { return m_expressions[4]; }
        }

        public aaExpression ShelvedMessage
        {
            get { return m_expressions[5]; }
        }

        public aaExpression IndicatorMessage
        {
            get { return m_expressions[6]; }
        }

        /// <summary>
        /// True for standard mode: the state references follow from the attribute.
        /// </summary>
        public bool RestrictInputValues
        {
            get { return m_restrictInputValues; }
            // The setter reapplies the required-reference rule; the loads assign the field
            // directly and call UpdateRequiredReferences themselves.
            set { m_restrictInputValues = value; UpdateRequiredReferences(); MarkContainerAsModified(); }
        }

        /// <summary>
        /// Standard mode needs the attribute, custom mode the in-alarm reference; the other
        /// references may stay empty.
        /// </summary>
        private void UpdateRequiredReferences()
        {
            // Standard mode (true) requires Attribute and lets AlarmMessage be empty; custom mode
            // (false) does the reverse.
            Attribute.AllowEmpty = !m_restrictInputValues;
            AlarmMessage.AllowEmpty = m_restrictInputValues;
        }

        public override string DescriptionText
        {
            get
            {
                string description = base.DescriptionText + aaGraphicLibraryResource.GetString("Animation.Space");
                // Uses the reference the mode requires. An empty one produces the NoExpression
                // text instead of the quoted reference.
                string reference = m_restrictInputValues ? Attribute.ExpressionString : AlarmMessage.ExpressionString;
                if (reference.Length == 0)
                    return description + aaGraphicLibraryResource.GetString("Animation.NoExpression") + aaGraphicLibraryResource.GetString("Animation.Dot");
                return description + aaGraphicLibraryResource.GetString("Animation.ConfgFor") + " \"" + reference + "\"" + aaGraphicLibraryResource.GetString("Animation.Dot");
            }
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            foreach (aaExpression expression in m_expressions)
                expression.ExpressionString = string.Empty;
            // A reset returns to standard mode, so Attribute becomes the required reference.
            m_restrictInputValues = true;
            UpdateRequiredReferences();
            // The base call comes last and clears the error flag and the shortcut.
            base.ClearConfigurationAndResetDefaultValues();
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            foreach (aaExpression expression in m_expressions)
                expression.Save(w);
            // The flag is written after all seven expressions, so Load must read it last.
            w.Write(m_restrictInputValues);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            foreach (aaExpression expression in m_expressions)
                expression.Load(r, graphicVersion, compiledBinaries);
            // Assigned directly, bypassing the setter, so the rule is reapplied on the next line.
            m_restrictInputValues = r.ReadBoolean();
            UpdateRequiredReferences();
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            // A null document or node writes nothing, not even the base attributes.
            if (doc == null || node == null)
                return;
            base.Save(doc, node, eFormat);
            SaveExpression(doc, node, m_xmlElement_Attribute, Attribute, eFormat);
            SaveExpression(doc, node, m_xmlElement_AlarmMessage, AlarmMessage, eFormat);
            SaveExpression(doc, node, m_xmlElement_AckedMessage, AckedMessage, eFormat);
            SaveExpression(doc, node, m_xmlElement_ModeMessage, ModeMessage, eFormat);
            SaveExpression(doc, node, m_xmlElement_SeverityMessage, SeverityMessage, eFormat);
            SaveExpression(doc, node, m_xmlElement_ShelvedMessage, ShelvedMessage, eFormat);
            SaveExpression(doc, node, m_xmlElement_IndicatorMessage, IndicatorMessage, eFormat);
            XmlAttribute attr = doc.CreateAttribute(m_xmlAttribute_RestrictInputValues);
            // bool.ToString writes "True" or "False", which bool.Parse in Load accepts.
            attr.Value = m_restrictInputValues.ToString();
            node.Attributes.SetNamedItem(attr);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            if (node == null)
                return;
            base.Load(node, graphicVersion);
            // An expression whose child node is missing keeps its current value.
            LoadExpression(node, m_xmlElement_Attribute, Attribute, graphicVersion);
            LoadExpression(node, m_xmlElement_AlarmMessage, AlarmMessage, graphicVersion);
            LoadExpression(node, m_xmlElement_AckedMessage, AckedMessage, graphicVersion);
            LoadExpression(node, m_xmlElement_ModeMessage, ModeMessage, graphicVersion);
            LoadExpression(node, m_xmlElement_SeverityMessage, SeverityMessage, graphicVersion);
            LoadExpression(node, m_xmlElement_ShelvedMessage, ShelvedMessage, graphicVersion);
            LoadExpression(node, m_xmlElement_IndicatorMessage, IndicatorMessage, graphicVersion);
            XmlNode attr = node.Attributes.GetNamedItem(m_xmlAttribute_RestrictInputValues);
            // Without the attribute the flag keeps its current value, which is true for a new
            // animation.
            if (attr != null)
                m_restrictInputValues = bool.Parse(attr.Value);
            UpdateRequiredReferences();
        }

        public override void Dispose()
        {
            // The expressions are disposed before base.Dispose clears the element reference.
            foreach (aaExpression expression in m_expressions)
                expression.Dispose();
            base.Dispose();
        }
    }
}
