namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The value binding of a check box.
    /// </summary>
    public class aaCheckBoxAnimation : aaCommonControlAnimation
    {
        internal aaCheckBoxAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.CheckBox; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaCheckBoxAnimation(m_graphicElement);
        }
    }
}
