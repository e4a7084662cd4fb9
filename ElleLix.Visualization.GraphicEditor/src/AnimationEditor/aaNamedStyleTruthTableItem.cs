using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicLibraryPublic;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// A row of the named style truth table: the expression and operator, the id of the row's
    /// named style, and whether the row uses that style (checked) or the element's own.
    /// </summary>
    internal class aaNamedStyleTruthTableItem : aaTruthTableItem
    {
        private ushort m_namedStyle;
        private ushort m_customNamedStyle;
        private bool m_customNamedStyleChecked = true;

        public aaNamedStyleTruthTableItem(aaExpression p_expression, aaBreakpointOperator p_operator, ushort p_namedStyle, bool p_customNamedStyleChecked)
            : base(p_expression, p_operator)
        {
            m_namedStyle = p_namedStyle;
            if (p_customNamedStyleChecked)
            {
                m_customNamedStyle = p_namedStyle;
            }
            m_customNamedStyleChecked = p_customNamedStyleChecked;
        }

        public aaNamedStyleTruthTableItem(aaDataType type)
            : base(type)
        {
        }

        /// <summary>
        /// Id of the named style the row shows.
        /// </summary>
        public ushort NamedStyle
        {
            get { return m_namedStyle; }
            set { m_namedStyle = value; }
        }

        /// <summary>
        /// Id of the named style chosen for the row itself.
        /// </summary>
        public ushort CustomNamedStyle
        {
            get { return m_customNamedStyle; }
            set { m_customNamedStyle = value; }
        }

        public bool CustomNamedStyleChecked
        {
            get { return m_customNamedStyleChecked; }
            set { m_customNamedStyleChecked = value; }
        }

        public aaNamedStyleTruthTableItem Clone()
        {
            aaNamedStyleTruthTableItem newItem = new aaNamedStyleTruthTableItem(m_expression, m_operator, m_namedStyle, m_customNamedStyleChecked);
            newItem.m_customNamedStyle = m_customNamedStyle;
            return newItem;
        }
    }
}
