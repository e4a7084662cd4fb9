/*
 * Animates an element's width by having the base class size the X position and width; by default
 * the left edge stays fixed.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Sizes the width of its element with the value of an expression.
    /// </summary>
    public class aaSizeWidthAnimation : aaSizeAnimationBase
    {
        internal aaSizeWidthAnimation(aaGraphicElement graphicElement)
            : base(graphicElement, aaSizeDirectionType.LeftToRight)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Width; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("SizeWidthAnimation"); }
        }

        protected override bool IsWidth
        {
            get { return true; }
        }

        /// <summary>
        /// The copy is bound to the same element and starts with the LeftToRight direction.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaSizeWidthAnimation(m_graphicElement);
        }
    }
}
