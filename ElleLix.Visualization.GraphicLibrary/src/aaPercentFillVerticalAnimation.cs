/*
 * Sets the vertical percent fill of an element. Returning false from IsHorizontal makes the base
 * Apply write VerticalPercentFill and set the fill behavior to Vertical, or to Both if horizontal
 * fill was already on. CreateAnimation makes a new one bound to the same element.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Fills its element up or down to the percentage of a value.
    /// </summary>
    public class aaPercentFillVerticalAnimation : aaPercentFillAnimationBase
    {
        internal aaPercentFillVerticalAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.PercentFillVert; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("PercentFillVerticalAnimation"); }
        }

        protected override bool IsHorizontal
        {
            get { return false; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaPercentFillVerticalAnimation(m_graphicElement);
        }
    }
}
