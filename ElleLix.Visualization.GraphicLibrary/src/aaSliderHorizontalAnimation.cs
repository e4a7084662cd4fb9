/*
 * A slider fixed to the horizontal axis: passing Horizontal to the base makes IsHorizontal true,
 * so drags use the mouse's X and the element's X and width.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A slider the user drags left and right.
    /// </summary>
    public class aaSliderHorizontalAnimation : aaSliderAnimationBase
    {
        internal aaSliderHorizontalAnimation(aaGraphicElement graphicElement)
            : base(graphicElement, aaSliderType.Horizontal)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.HorizontalSlider; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("SliderHorizontalAnimation"); }
        }

        /// <summary>
        /// The copy is bound to the same element.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaSliderHorizontalAnimation(m_graphicElement);
        }
    }
}
