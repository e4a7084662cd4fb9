/*
 * Chooses which named style its element shows from the value of an expression and writes it to the
 * element. Startup records the element's style at that moment as the fallback and subscribes to
 * the expressions that Expressions lists. Evaluate turns their current values into
 * m_namedStyleToApply, and Apply then puts that style on the element. The truth table is held in
 * four parallel arrays, indexed by row, that SetBreakPoints always rebuilds together so their
 * lengths match. Binary and XML Save and Load keep the same settings, and each Load reads them in
 * the order its Save writes them.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;
    using ElleLix.Visualization.GraphicLibraryPublic;

    /// <summary>
    /// Gives its element a named style by the value of an expression: the true or false style
    /// of a boolean expression, or the style of the first truth table row whose condition holds
    /// (the value compared with the row's value by the row's operator, as the data type says).
    /// A style marked use-default, or no row holding, stands for the element's own style.
    /// </summary>
    public class aaNamedStyleAnimation : aaAnimation
    {
        /// <summary>
        /// The main expression, whose value picks the style in both modes.
        /// </summary>
        private readonly aaExpression m_expression = new aaExpression();
        private aaNamedStyleChangeType m_namedStyleChangeType;
        /// <summary>
        /// Named style IDs for a true or a false value, used only when the matching use-default
        /// flag is false.
        /// </summary>
        private ushort m_trueNamedStyle;
        private ushort m_falseNamedStyle;
        /// <summary>
        /// These start as true, so a new animation falls back to the element's own style for both
        /// values.
        /// </summary>
        private bool m_trueNamedUseDefault = true;
        private bool m_falseNamedUseDefault = true;
        /// <summary>
        /// Decides how Holds compares a value with a row: as a boolean, as a string, or otherwise
        /// as a double.
        /// </summary>
        private aaDataType m_dataType = aaDataType.Unknown;
        /// <summary>
        /// Applies only to string comparisons in the truth table.
        /// </summary>
        private bool m_ignoreCase = true;
        /// <summary>
        /// Row i of the truth table is element i of these four arrays.
        /// </summary>
        private aaExpression[] m_breakpointExpressions = new aaExpression[0];
        private aaBreakpointOperator[] m_breakpointOperators = new aaBreakpointOperator[0];
        private ushort[] m_breakpointNamedStyles = new ushort[0];
        private bool[] m_breakpointNamedStylesUseDefault = new bool[0];
        /// <summary>
        /// The style the element had at startup, used for any use-default choice and when no row
        /// holds.
        /// </summary>
        private ushort m_startupNamedStyle;
        /// <summary>
        /// Set by Evaluate and read by Apply.
        /// </summary>
        private ushort m_namedStyleToApply;

        internal aaNamedStyleAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_expression.ExpectedExpressionOrReference = true;
            // Discrete matches what the NamedStyleChangeType setter picks for every mode other
            // than TruthTable.
            m_animationDataType = aaAnimationDataType.Discrete;
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.NamedStyle; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("NamedStyleAnimation"); }
        }

        public aaExpression Expression
        {
            get { return m_expression; }
        }

        public aaNamedStyleChangeType NamedStyleChangeType
        {
            get { return m_namedStyleChangeType; }
            set
            {
                m_namedStyleChangeType = value;
                // Keeps the animation's data type in step with the mode: only TruthTable counts as
                // a truth table.
                m_animationDataType = value == aaNamedStyleChangeType.TruthTable ? aaAnimationDataType.TruthTable : aaAnimationDataType.Discrete;
                MarkContainerAsModified();
            }
        }

        public ushort TrueNamedStyle
        {
            get { return m_trueNamedStyle; }
            set { m_trueNamedStyle = value; MarkContainerAsModified(); }
        }

        public ushort FalseNamedStyle
        {
            get { return m_falseNamedStyle; }
            set { m_falseNamedStyle = value; MarkContainerAsModified(); }
        }

        public bool TrueNamedUseDefault
        {
            get { return m_trueNamedUseDefault; }
            set { m_trueNamedUseDefault = value; }
        }

        public bool FalseNamedUseDefault
        {
            get { return m_falseNamedUseDefault; }
            set { m_falseNamedUseDefault = value; }
        }

        /// <summary>
        /// The type the truth table compares the value as.
        /// </summary>
        public aaDataType DataType
        {
            get { return m_dataType; }
            set { m_dataType = value; }
        }

        public bool IgnoreCase
        {
            get { return m_ignoreCase; }
            set { m_ignoreCase = value; }
        }

        public int BreakpointCount
        {
            get { return m_breakpointExpressions.Length; }
        }

        public aaExpression[] BreakpointExpressions
        {
            get { return m_breakpointExpressions; }
        }

        public aaBreakpointOperator[] BreakpointOperators
        {
            get { return m_breakpointOperators; }
        }

        public ushort[] BreakpointNamedStyles
        {
            get { return m_breakpointNamedStyles; }
        }

        public bool[] BreakpointNamedStylesUseDefault
        {
            get { return m_breakpointNamedStylesUseDefault; }
        }

        /// <summary>
        /// Takes the truth table: for each of the count rows its value, operator, named style
        /// and whether the style is the element's own.
        /// </summary>
        public void SetBreakPoints(int count, aaExpression[] expressions, aaBreakpointOperator[] operators, ushort[] namedStyles, bool[] useDefaults)
        {
            // Each array is rebuilt at count length, so the four always match. With count 0 the
            // input arrays are never read, which is why callers may pass null.
            m_breakpointExpressions = new aaExpression[count];
            m_breakpointOperators = new aaBreakpointOperator[count];
            m_breakpointNamedStyles = new ushort[count];
            m_breakpointNamedStylesUseDefault = new bool[count];
            for (int i = 0; i < count; i++)
            {
                // A null row expression becomes an empty one, so the save and dispose loops can
                // call every row without a null check.
                m_breakpointExpressions[i] = expressions[i] ?? new aaExpression();
                m_breakpointOperators[i] = operators[i];
                m_breakpointNamedStyles[i] = namedStyles[i];
                m_breakpointNamedStylesUseDefault[i] = useDefaults[i];
            }
            MarkContainerAsModified();
        }

        public override aaExpression[] Expressions
        {
            get
            {
                // Outside truth table mode only the main expression is listed, so rows left from
                // an earlier table are neither started nor shut down.
                if (m_namedStyleChangeType != aaNamedStyleChangeType.TruthTable)
                    return new[] { m_expression };
                // Example: three rows give four expressions, the main one at index 0 and the rows
                // at 1 to 3.
                aaExpression[] expressions = new aaExpression[m_breakpointExpressions.Length + 1];
                expressions[0] = m_expression;
                m_breakpointExpressions.CopyTo(expressions, 1);
                return expressions;
            }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaNamedStyleAnimation(m_graphicElement);
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_expression.ExpressionString = string.Empty;
            // Set through the property so that the animation's data type also goes back to
            // discrete.
            NamedStyleChangeType = aaNamedStyleChangeType.ApplySpecificNamedStyle;
            m_trueNamedStyle = m_falseNamedStyle = 0;
            m_trueNamedUseDefault = m_falseNamedUseDefault = true;
            m_dataType = aaDataType.Unknown;
            m_ignoreCase = true;
            // Empties the table; with count 0 the null arrays are never indexed.
            SetBreakPoints(0, null, null, null, null);
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            // An inactive animation records no fallback style and subscribes to nothing.
            if (!IsActive)
                return;
            // Taken before subscribing, so the fallback is the style the element had before this
            // animation changed it; with no element it is 0.
            m_startupNamedStyle = m_graphicElement != null ? m_graphicElement.NamedStyleID : (ushort)0;
            StartupExpressions(Expressions, this, aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            // Builds its list from Expressions as Startup does, so a mode change between the two
            // calls gives a different list.
            ShutdownExpressions(Expressions, aaSubscriptionManager, aaOwningElement);
        }

        /// <summary>
        /// Picks the named style of the current value.
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            aaData value = m_expression.m_expressionValue;
            // With no value yet, or an empty one, the last chosen style stays.
            if (value == null || value.IsEmpty)
                return aaDataValueUpdateStatus.NoChange;
            try
            {
                if (m_namedStyleChangeType == aaNamedStyleChangeType.ApplySpecificNamedStyle)
                {
                    bool state = value.Boolean;
                    bool useDefault = state ? m_trueNamedUseDefault : m_falseNamedUseDefault;
                    // Example: true with TrueNamedUseDefault false gives TrueNamedStyle; false
                    // with FalseNamedUseDefault true gives the startup style.
                    m_namedStyleToApply = useDefault ? m_startupNamedStyle : (state ? m_trueNamedStyle : m_falseNamedStyle);
                    return aaDataValueUpdateStatus.Updated;
                }
                // The startup style stands when no row holds.
                m_namedStyleToApply = m_startupNamedStyle;
                // Rows are tried in order and the first that holds wins. With rows >= 50 to style
                // 3 and >= 80 to style 5, the value 90 gets style 3.
                for (int i = 0; i < m_breakpointExpressions.Length; i++)
                {
                    aaData breakpoint = m_breakpointExpressions[i].m_expressionValue;
                    // A row whose value is missing or empty is skipped rather than compared.
                    if (breakpoint != null && !breakpoint.IsEmpty && Holds(value, m_breakpointOperators[i], breakpoint))
                    {
                        m_namedStyleToApply = m_breakpointNamedStylesUseDefault[i] ? m_startupNamedStyle : m_breakpointNamedStyles[i];
                        break;
                    }
                }
                return aaDataValueUpdateStatus.Updated;
            }
            catch (FormatException)
            {
                // A failed conversion reports NoChange. In truth table mode the chosen style has
                // already been reset to the startup style by this point.
                return aaDataValueUpdateStatus.NoChange;
            }
            catch (InvalidCastException)
            {
                return aaDataValueUpdateStatus.NoChange;
            }
        }

        private bool Holds(aaData value, aaBreakpointOperator op, aaData breakpoint)
        {
            int comparison;
            switch (m_dataType)
            {
                case aaDataType.Boolean:
                    // A boolean table matches only with Equal; every other operator never holds,
                    // whatever the values.
                    return op == aaBreakpointOperator.Equal && value.Boolean == breakpoint.Boolean;
                case aaDataType.String:
                case aaDataType.WideString:
                case aaDataType.Variant:
                    // Strings, wide strings and variants compare as text under the current
                    // culture, with case ignored when IgnoreCase is set.
                    comparison = CultureInfo.CurrentCulture.CompareInfo.Compare(value.String, breakpoint.String, m_ignoreCase ? CompareOptions.IgnoreCase : CompareOptions.None);
                    break;
                default:
                    // Every other type, Unknown included, compares as a double. Value 7 against
                    // row value 10 gives a negative result, so LessThan holds.
                    comparison = value.Double.CompareTo(breakpoint.Double);
                    break;
            }
            // Maps the sign of the comparison to the row's operator; an operator not listed never
            // holds.
            switch (op)
            {
                case aaBreakpointOperator.Equal: return comparison == 0;
                case aaBreakpointOperator.LessThan: return comparison < 0;
                case aaBreakpointOperator.LessThanEqual: return comparison <= 0;
                case aaBreakpointOperator.GreaterThan: return comparison > 0;
                case aaBreakpointOperator.GreaterThanEqual: return comparison >= 0;
                default: return false;
            }
        }

        public override void Apply()
        {
            // Writes only when the style differs, so a repeated Evaluate with the same result
            // leaves the element alone.
            if (m_graphicElement != null && m_graphicElement.NamedStyleID != m_namedStyleToApply)
                m_graphicElement.NamedStyleID = m_namedStyleToApply;
        }

        /// <summary>
        /// Binary layout: base data, main expression, mode, the two styles and flags, data type,
        /// case rule, row count, then each row. The binary Load reads it back in this order.
        /// </summary>
        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_expression.Save(w);
            w.Write((int)m_namedStyleChangeType);
            w.Write(m_trueNamedStyle);
            w.Write(m_falseNamedStyle);
            w.Write(m_trueNamedUseDefault);
            w.Write(m_falseNamedUseDefault);
            w.Write((int)m_dataType);
            w.Write(m_ignoreCase);
            // The row count comes first so that Load can size its arrays before reading the rows.
            w.Write(m_breakpointExpressions.Length);
            for (int i = 0; i < m_breakpointExpressions.Length; i++)
            {
                m_breakpointExpressions[i].Save(w);
                w.Write((int)m_breakpointOperators[i]);
                w.Write(m_breakpointNamedStyles[i]);
                w.Write(m_breakpointNamedStylesUseDefault[i]);
            }
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_expression.Load(r, graphicVersion, compiledBinaries);
            m_namedStyleChangeType = (aaNamedStyleChangeType)r.ReadInt32();
            m_trueNamedStyle = r.ReadUInt16();
            m_falseNamedStyle = r.ReadUInt16();
            m_trueNamedUseDefault = r.ReadBoolean();
            m_falseNamedUseDefault = r.ReadBoolean();
            m_dataType = (aaDataType)r.ReadInt32();
            m_ignoreCase = r.ReadBoolean();
            // Each row is read as expression, operator, style and flag, matching Save.
            int count = r.ReadInt32();
            aaExpression[] expressions = new aaExpression[count];
            aaBreakpointOperator[] operators = new aaBreakpointOperator[count];
            ushort[] namedStyles = new ushort[count];
            bool[] useDefaults = new bool[count];
            for (int i = 0; i < count; i++)
            {
                expressions[i] = new aaExpression(r, graphicVersion, compiledBinaries);
                operators[i] = (aaBreakpointOperator)r.ReadInt32();
                namedStyles[i] = r.ReadUInt16();
                useDefaults[i] = r.ReadBoolean();
            }
            // Installs the rows read through SetBreakPoints, which also marks the container as
            // modified.
            SetBreakPoints(count, expressions, operators, namedStyles, useDefaults);
        }

        /// <summary>
        /// Writes the expression and the styles; a truth table as one row node per breakpoint.
        /// </summary>
        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            // These settings are written only when the format asks for the non-localizable part.
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            SaveExpression(doc, node, "Expression", m_expression, eFormat);
            AppendValue(doc, node, "NamedStyleChangeType", m_namedStyleChangeType.ToString());
            // The true/false mode writes only its two styles and flags; any other mode writes only
            // the table.
            if (m_namedStyleChangeType == aaNamedStyleChangeType.ApplySpecificNamedStyle)
            {
                AppendValue(doc, node, "TrueNamedStyle", XmlConvert.ToString(m_trueNamedStyle));
                AppendValue(doc, node, "TrueNamedUseDefault", XmlConvert.ToString(m_trueNamedUseDefault));
                AppendValue(doc, node, "FalseNamedStyle", XmlConvert.ToString(m_falseNamedStyle));
                AppendValue(doc, node, "FalseNamedUseDefault", XmlConvert.ToString(m_falseNamedUseDefault));
                return;
            }
            // Table layout: data type and case rule as attributes, then one TruthTableRow per row
            // in evaluation order. Each row has operator, style and use-default attributes and its
            // value under BreakPoint.
            XmlElement table = (XmlElement)node.AppendChild(doc.CreateElement("TruthTableBreakPoints"));
            table.SetAttribute("DataType", m_dataType.ToString());
            table.SetAttribute("IgnoreCase", XmlConvert.ToString(m_ignoreCase));
            for (int i = 0; i < m_breakpointExpressions.Length; i++)
            {
                XmlElement row = (XmlElement)table.AppendChild(doc.CreateElement("TruthTableRow"));
                row.SetAttribute("Operator", m_breakpointOperators[i].ToString());
                row.SetAttribute("NamedStyle", XmlConvert.ToString(m_breakpointNamedStyles[i]));
                row.SetAttribute("UseDefault", XmlConvert.ToString(m_breakpointNamedStylesUseDefault[i]));
                SaveExpression(doc, row, "BreakPoint", m_breakpointExpressions[i], eFormat);
            }
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            LoadExpression(node, "Expression", m_expression, graphicVersion);
            // Each setting is applied only if its node is present, so missing ones keep their
            // current values. The mode goes through its setter to keep the data type in step.
            string value = ReadValue(node, "NamedStyleChangeType");
            if (value != null)
                NamedStyleChangeType = (aaNamedStyleChangeType)Enum.Parse(typeof(aaNamedStyleChangeType), value, true);
            if ((value = ReadValue(node, "TrueNamedStyle")) != null)
                m_trueNamedStyle = XmlConvert.ToUInt16(value);
            if ((value = ReadValue(node, "TrueNamedUseDefault")) != null)
                m_trueNamedUseDefault = XmlConvert.ToBoolean(value);
            if ((value = ReadValue(node, "FalseNamedStyle")) != null)
                m_falseNamedStyle = XmlConvert.ToUInt16(value);
            if ((value = ReadValue(node, "FalseNamedUseDefault")) != null)
                m_falseNamedUseDefault = XmlConvert.ToBoolean(value);
            // Without a TruthTableBreakPoints node the current rows stay as they are.
            XmlElement table = node.SelectSingleNode("TruthTableBreakPoints") as XmlElement;
            if (table == null)
                return;
            // GetAttribute returns an empty string for a missing attribute, so a table or row
            // without one of these makes the parse throw.
            m_dataType = (aaDataType)Enum.Parse(typeof(aaDataType), table.GetAttribute("DataType"), true);
            m_ignoreCase = XmlConvert.ToBoolean(table.GetAttribute("IgnoreCase"));
            // Rows are read in document order, which becomes the order in which Evaluate tries
            // them.
            XmlNodeList rows = table.SelectNodes("TruthTableRow");
            aaExpression[] expressions = new aaExpression[rows.Count];
            aaBreakpointOperator[] operators = new aaBreakpointOperator[rows.Count];
            ushort[] namedStyles = new ushort[rows.Count];
            bool[] useDefaults = new bool[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                XmlElement row = (XmlElement)rows[i];
                expressions[i] = new aaExpression();
                LoadExpression(row, "BreakPoint", expressions[i], graphicVersion);
                operators[i] = (aaBreakpointOperator)Enum.Parse(typeof(aaBreakpointOperator), row.GetAttribute("Operator"), true);
                namedStyles[i] = XmlConvert.ToUInt16(row.GetAttribute("NamedStyle"));
                useDefaults[i] = XmlConvert.ToBoolean(row.GetAttribute("UseDefault"));
            }
            SetBreakPoints(rows.Count, expressions, operators, namedStyles, useDefaults);
        }

        public override void Dispose()
        {
            // Disposes the main expression and every row before the base class.
            m_expression.Dispose();
            foreach (aaExpression expression in m_breakpointExpressions)
                expression.Dispose();
            base.Dispose();
        }
    }
}
