namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// The item list and value binding of a combo box.
    /// </summary>
    public class aaComboBoxAnimation : aaListAnimation
    {
        internal aaComboBoxAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.ComboBox; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaComboBoxAnimation(m_graphicElement);
        }
    }
}
