namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// An animation configured on a custom configuration page of a well-known client control.
    /// The pages of a control are numbered from 0, and each page's animation type is a flag of its
    /// own above the library's animation types.
    /// </summary>
    public class aaCustomAnimation : aaAnimation
    {
        private const int FirstCustomAnimationBit = 36;

        private readonly int m_index;

        internal aaCustomAnimation(aaGraphicElement graphicElement, int index)
            : base(graphicElement)
        {
            m_index = index;
        }

        /// <summary>
        /// The animation type of the custom configuration page at the given position.
        /// </summary>
        public static aaAnimationType AnimationTypeFromIndex(int index)
        {
            return (aaAnimationType)(1L << (FirstCustomAnimationBit + index));
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaCustomAnimation(m_graphicElement, m_index);
        }

        public override aaAnimationType Type
        {
            get { return AnimationTypeFromIndex(m_index); }
        }

        public override string DisplayName
        {
            get { return "Custom"; }
        }
    }
}
