namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Showing the color the last Evaluate chose; each color change animation sets it on its own
    /// style of the element.
    /// </summary>
    public abstract partial class aaColorChangeAnimation
    {
        /// <summary>
        /// Gives the element a copy of the color of the last evaluation: the true or false color
        /// for a discrete expression, the color of the matching row for an analog one, or the
        /// default color when no row matched.
        /// </summary>
        public override void Apply()
        {
            aaFillStyle color;
            if (m_colorChangeType == aaColorChangeType.Discrete)
                color = m_bBoolData ? m_trueColor : m_falseColor;
            else
                color = (m_foundIndex >= 0 && m_breakpointColors != null && m_foundIndex < m_breakpointColors.Length) ? m_breakpointColors[m_foundIndex] : DefaultFillStyle;
            if (m_graphicElement == null || color == null)
                return;
            SetElementStyle(color.Clone());
            m_hasApplied = true;
            m_graphicElement.Invalidate();
        }

        /// <summary>
        /// Puts the color on the element's fill, line or text.
        /// </summary>
        protected abstract void SetElementStyle(aaFillStyle color);
    }
}
