namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Moves the control points of a shape: one expression per control point.
    /// </summary>
    public class aaPointAnimation : aaAnimation
    {
        private readonly List<aaExpression> m_pointExpressions = new List<aaExpression>();

        /// <summary>
        /// Starts with an empty X and Y expression for each control point of the element (one
        /// point, its place, for an element without control points).
        /// </summary>
        internal aaPointAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            IControlPointShape shape = graphicElement as IControlPointShape;
            int points = shape != null ? shape.ControlPoints.Length : 1;
            for (int i = 0; i < 2 * points; i++)
                m_pointExpressions.Add(new aaExpression { ExpectedExpressionOrReference = true });
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaPointAnimation(m_graphicElement);
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.PointAnimation; }
        }

        public override string DisplayName
        {
            get { return "Point"; }
        }

        public override aaExpression[] Expressions
        {
            get { return m_pointExpressions.ToArray(); }
        }

        /// <summary>
        /// The point expressions: X then Y of each point.
        /// </summary>
        public IList<aaExpression> PointExpressions
        {
            get { return m_pointExpressions; }
        }

        /// <summary>
        /// The texts of the point expressions; setting them replaces the expressions.
        /// </summary>
        public string[] ExpressionStrings
        {
            get
            {
                string[] strings = new string[m_pointExpressions.Count];
                for (int i = 0; i < strings.Length; i++)
                    strings[i] = m_pointExpressions[i].ExpressionString;
                return strings;
            }
            set
            {
                DisposeExpressions();
                if (value != null)
                {
                    foreach (string text in value)
                        m_pointExpressions.Add(new aaExpression { ExpressionString = text, ExpectedExpressionOrReference = true });
                }
                MarkContainerAsModified();
            }
        }

        public override void Save(BinaryWriter w)
        {
            base.Save(w);
            w.Write(m_pointExpressions.Count);
            foreach (aaExpression expression in m_pointExpressions)
                expression.Save(w);
        }

        public override void Load(BinaryReader r, uint graphicVersion, aaCompiledBinaries compiledBinaries)
        {
            base.Load(r, graphicVersion, compiledBinaries);
            DisposeExpressions();
            int count = r.ReadInt32();
            for (int i = 0; i < count; i++)
                m_pointExpressions.Add(new aaExpression(r, graphicVersion, compiledBinaries) { ExpectedExpressionOrReference = true });
        }

        public override void Dispose()
        {
            DisposeExpressions();
            base.Dispose();
        }

        private void DisposeExpressions()
        {
            foreach (aaExpression expression in m_pointExpressions)
                expression.Dispose();
            m_pointExpressions.Clear();
        }
    }
}
