namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The item list and value binding of a radio button group.
    /// </summary>
    public class aaRadioButtonGroupAnimation : aaListAnimation
    {
        internal aaRadioButtonGroupAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.RadioButtonGroup; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaRadioButtonGroupAnimation(m_graphicElement);
        }
    }
}
