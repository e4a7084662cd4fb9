/*
 * Animates an element's height by having the base class size the Y position and height; by default
 * the top edge stays fixed.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Sizes the height of its element with the value of an expression.
    /// </summary>
    public class aaSizeHeightAnimation : aaSizeAnimationBase
    {
        internal aaSizeHeightAnimation(aaGraphicElement graphicElement)
            : base(graphicElement, aaSizeDirectionType.TopToBottom)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Height; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("SizeHeightAnimation"); }
        }

        protected override bool IsWidth
        {
            get { return false; }
        }

        /// <summary>
        /// The copy is bound to the same element and starts with the TopToBottom direction.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaSizeHeightAnimation(m_graphicElement);
        }
    }
}
