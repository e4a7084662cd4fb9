namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Changes the fill color of an element: to the true or false color for a discrete
    /// expression, or to the color of the first matching breakpoint row for an analog one.
    /// </summary>
    public class aaColorChangeFillAnimation : aaColorChangeAnimation
    {
        internal aaColorChangeFillAnimation(aaGraphicElement graphicElement)
            : base(graphicElement, true)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.FillChangeColor; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("FillColorAnimation"); }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaColorChangeFillAnimation(m_graphicElement);
        }

        protected override aaFillStyle GetElementStyle()
        {
            return (m_graphicElement != null && m_graphicElement.m_fillStyleData != null) ? m_graphicElement.m_fillStyleData.m_fillStyle : null;
        }

        protected override void SetElementStyle(aaFillStyle color)
        {
            if (m_graphicElement.m_fillStyleData != null)
                m_graphicElement.m_fillStyleData.m_fillStyle = color;
        }
    }
}
