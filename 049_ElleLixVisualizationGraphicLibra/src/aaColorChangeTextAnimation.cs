namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Changes the text color of an element: to the true or false color for a discrete
    /// expression, or to the color of the first matching breakpoint row for an analog one.
    /// </summary>
    public class aaColorChangeTextAnimation : aaColorChangeAnimation
    {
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

        protected override aaFillStyle GetElementStyle()
        {
            return (m_graphicElement != null && m_graphicElement.m_textStyleData != null) ? m_graphicElement.m_textStyleData.m_textStyle : null;
        }

        protected override void SetElementStyle(aaFillStyle color)
        {
            if (m_graphicElement.m_textStyleData != null)
                m_graphicElement.m_textStyleData.m_textStyle = color;
        }
    }
}
