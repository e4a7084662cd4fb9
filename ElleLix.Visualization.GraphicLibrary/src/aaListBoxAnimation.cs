namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The item list and value binding of a list box.
    /// </summary>
    public class aaListBoxAnimation : aaListAnimation
    {
        internal aaListBoxAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.ListBox; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaListBoxAnimation(m_graphicElement);
        }
    }
}
