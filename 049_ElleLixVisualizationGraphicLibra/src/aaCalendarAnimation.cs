namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The value binding of a calendar.
    /// </summary>
    public class aaCalendarAnimation : aaCommonControlAnimation
    {
        internal aaCalendarAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Calendar; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaCalendarAnimation(m_graphicElement);
        }
    }
}
