/*
 * Supplies the x axis, type, display name and copies to the base location animation, which scales
 * and applies the movement.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// Moves its element left and right with the value of an expression.
    /// </summary>
    public class aaLocationHorizontalAnimation : aaLocationAnimationBase
    {
        internal aaLocationHorizontalAnimation(aaGraphicElement graphicElement)
            : base(graphicElement)
        {
            // Set through the property, whose setter also marks the container as modified.
            LocationType = aaLocationType.aaLocationHorizontalLinear;
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.X; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("LocationHorizontalAnimation"); }
        }

        /// <summary>
        /// Makes the base Apply move the element's x instead of its y.
        /// </summary>
        protected override bool IsHorizontal
        {
            get { return true; }
        }

        protected override aaAnimation CreateAnimation()
        {
            return new aaLocationHorizontalAnimation(m_graphicElement);
        }
    }
}
