namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Changes the line color of an element: to the true or false color for a discrete
    /// expression, or to the color of the first matching breakpoint row for an analog one.
    /// </summary>
    public class aaColorChangeLineAnimation : aaColorChangeAnimation
    {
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

        protected override aaFillStyle GetElementStyle()
        {
            return (m_graphicElement != null && m_graphicElement.m_lineStyleData != null && m_graphicElement.m_lineStyleData.m_lineStyle != null)
                ? m_graphicElement.m_lineStyleData.m_lineStyle.LineColor : null;
        }

        protected override void SetElementStyle(aaFillStyle color)
        {
            if (m_graphicElement.m_lineStyleData != null && m_graphicElement.m_lineStyleData.m_lineStyle != null)
                m_graphicElement.m_lineStyleData.m_lineStyle.LineColor = color;
        }
    }
}
