/*
 * Sets the horizontal percent fill of an element. Returning true from IsHorizontal makes the base
 * Apply write HorizontalPercentFill and set the fill behavior to Horizontal, or to Both if
 * vertical fill was already on. CreateAnimation makes a new one bound to the same element.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Fills its element across to the percentage of a value.
    /// </summary>
    public class aaPercentFillHorizontalAnimation : aaPercentFillAnimationBase
    {
        internal aaPercentFillHorizontalAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.PercentFillHoriz; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("PercentFillHorizontalAnimation"); }
        }

        protected override bool IsHorizontal
        {
            get { return true; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaPercentFillHorizontalAnimation(m_graphicElement);
        }
    }
}
