/*
 * Supplies the y axis, type, display name and copies to the base location animation, which scales
 * and applies the movement.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Moves its element up and down with the value of an expression.
    /// </summary>
    public class aaLocationVerticalAnimation : aaLocationAnimationBase
    {
        internal aaLocationVerticalAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // Set through the property, whose setter also marks the container as modified.
            LocationType = aaLocationType.Vertical_1;
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.Y; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("LocationVerticalAnimation"); }
        }

        /// <summary>
        /// Makes the base Apply move the element's y instead of its x.
        /// </summary>
        protected override bool IsHorizontal
        {
            get { return false; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaLocationVerticalAnimation(m_graphicElement);
        }
    }
}
