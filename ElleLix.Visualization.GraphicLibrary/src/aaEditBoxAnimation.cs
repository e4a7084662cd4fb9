namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The value binding of a edit box.
    /// </summary>
    public class aaEditBoxAnimation : aaCommonControlAnimation
    {
        internal aaEditBoxAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.EditBox; }
        }

        /// <summary>
        /// The copy is bound to the same element. An edit box adds no settings of its own.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaEditBoxAnimation(m_graphicElement);
        }
    }
}
