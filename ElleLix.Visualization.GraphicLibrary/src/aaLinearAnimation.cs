namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.IO;
    using System.Xml;

    /// <summary>
    /// The base of the animations that map the value of an expression from a value range onto a
    /// range of their own (a movement, a size or fill percentage, an angle): the expression and
    /// the four range expressions (two values, two results), which may be constants or
    /// references. Evaluate maps the value, kept within the result range; Apply shows it.
    /// </summary>
    public abstract class aaLinearAnimation : aaAnimation
    {
        private const string m_xmlElement_Expression = "Expression";

        private readonly aaExpression m_expression = new aaExpression();
        private readonly aaExpression[] m_range = { new aaExpression(), new aaExpression(), new aaExpression(), new aaExpression() };

        /// <summary>
        /// The value as Evaluate last mapped it, once it could (the subscription manager applies
        /// after every evaluation, also one that found no value).
        /// </summary>
        protected double m_scaledValue;
        protected bool m_hasScaledValue;

        protected aaLinearAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            m_expression.ExpectedExpressionOrReference = true;
            m_animationDataType = aaAnimationDataType.Analog;
            SetDefaultRange();
        }

        /// <summary>
        /// The XML names of the four range expressions.
        /// </summary>
        protected abstract string[] RangeNames { get; }

        /// <summary>
        /// The texts a new animation's range expressions start with.
        /// </summary>
        protected abstract string[] DefaultRange { get; }

        /// <summary>
        /// Maps the value with the four range values, in the order of RangeNames.
        /// </summary>
        protected virtual double Scale(double value, double[] range)
        {
            return Clamp(wwScaledValue(value, range[0], range[1], range[2], range[3]), range[2], range[3]);
        }

        protected static double Clamp(double value, double bound1, double bound2)
        {
            return Math.Max(Math.Min(bound1, bound2), Math.Min(Math.Max(bound1, bound2), value));
        }

        protected aaExpression Range(int index)
        {
            return m_range[index];
        }

        public aaExpression Expression
        {
            get { return m_expression; }
        }

        public override aaExpression[] Expressions
        {
            get { return new[] { m_expression, m_range[0], m_range[1], m_range[2], m_range[3] }; }
        }

        private void SetDefaultRange()
        {
            string[] defaults = DefaultRange;
            for (int i = 0; i < m_range.Length; i++)
                m_range[i].ExpressionString = defaults[i];
        }

        public override void ClearConfigurationAndResetDefaultValues()
        {
            base.ClearConfigurationAndResetDefaultValues();
            m_expression.ExpressionString = string.Empty;
            SetDefaultRange();
        }

        internal override void Startup(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicContainer aaParentContainer,
                                       aaGraphicContainer aaOwningContainer, aaGraphicElement aaOwningElement, string owningObject)
        {
            if (!IsActive)
                return;
            StartupExpressions(Expressions, this, aaSubscriptionManager, aaParentContainer, aaOwningContainer, aaOwningElement, owningObject);
            if (Evaluate() == aaDataValueUpdateStatus.Updated)
                Apply();
        }

        internal override void Shutdown(aaDataSubscriptionManager aaSubscriptionManager, aaGraphicElement aaOwningElement)
        {
            ShutdownExpressions(Expressions, aaSubscriptionManager, aaOwningElement);
        }

        internal override void OnShow(aaDataSubscriptionManager aaSubscriptionManager)
        {
            if (aaSubscriptionManager == null)
                return;
            foreach (aaExpression expression in Expressions)
                aaSubscriptionManager.RegisterExpression(expression);
        }

        internal override void OnHide(aaDataSubscriptionManager aaSubscriptionManager)
        {
            if (aaSubscriptionManager == null)
                return;
            foreach (aaExpression expression in Expressions)
                aaSubscriptionManager.UnregisterExpression(expression);
        }

        /// <summary>
        /// Maps the expression's value once it and the range values are known as numbers.
        /// </summary>
        public override aaDataValueUpdateStatus Evaluate()
        {
            double value;
            double[] range = new double[m_range.Length];
            if (!TryGetNumber(m_expression, out value))
                return aaDataValueUpdateStatus.NoChange;
            for (int i = 0; i < range.Length; i++)
            {
                if (!TryGetNumber(m_range[i], out range[i]))
                    return aaDataValueUpdateStatus.NoChange;
            }
            m_scaledValue = Scale(value, range);
            m_hasScaledValue = true;
            return aaDataValueUpdateStatus.Updated;
        }

        /// <summary>
        /// The current value of an expression as a number; false while it has none or it is not
        /// a number.
        /// </summary>
        protected static bool TryGetNumber(aaExpression expression, out double value)
        {
            value = 0;
            if (expression.m_expressionValue == null || expression.m_expressionValue.IsEmpty)
                return false;
            try
            {
                value = expression.m_expressionValue.Double;
                return !double.IsNaN(value);
            }
            catch (FormatException)
            {
                return false;
            }
            catch (InvalidCastException)
            {
                return false;
            }
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            m_expression.Save(w);
            foreach (aaExpression range in m_range)
                range.Save(w);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            m_expression.Load(r, graphicVersion, compiledBinaries);
            foreach (aaExpression range in m_range)
                range.Load(r, graphicVersion, compiledBinaries);
        }

        public override void Save(XmlDocument doc, XmlNode node, aaXMLFormat eFormat)
        {
            base.Save(doc, node, eFormat);
            if (doc == null || node == null || (eFormat & aaXMLFormat.NonLocalizable) == 0)
                return;
            SaveExpression(doc, node, m_xmlElement_Expression, m_expression, eFormat);
            string[] names = RangeNames;
            for (int i = 0; i < m_range.Length; i++)
                SaveExpression(doc, node, names[i], m_range[i], eFormat);
        }

        public override void Load(XmlNode node, uint graphicVersion)
        {
            base.Load(node, graphicVersion);
            if (node == null)
                return;
            LoadExpression(node, m_xmlElement_Expression, m_expression, graphicVersion);
            string[] names = RangeNames;
            for (int i = 0; i < m_range.Length; i++)
                LoadExpression(node, names[i], m_range[i], graphicVersion);
        }

        public override void Dispose()
        {
            m_expression.Dispose();
            foreach (aaExpression range in m_range)
                range.Dispose();
            base.Dispose();
        }
    }
}
