/*
 * A slider fixed to the vertical axis: passing Vertical to the base makes IsHorizontal false, so
 * drags use the mouse's Y and the element's Y and height.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    /// <summary>
    /// A slider the user drags up and down.
    /// </summary>
    public class aaSliderVerticalAnimation : aaSliderAnimationBase
    {
        internal aaSliderVerticalAnimation(aaGraphicElement graphicElement)
            : base(graphicElement, aaSliderType.Vertical)
        {
        }

        public override aaAnimationType Type
        {
            get { return aaAnimationType.VerticalSlider; }
        }

        public override string DisplayName
        {
            get { return aaGraphicLibraryResource.GetString("SliderVerticalAnimation"); }
        }

        /// <summary>
        /// The copy is bound to the same element.
        /// </summary>
        protected override aaAnimation CreateAnimation()
        {
            return new aaSliderVerticalAnimation(m_graphicElement);
        }
    }
}
