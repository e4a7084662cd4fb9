namespace ElleLix.Visualization.Graphics.Animator
{
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// The value binding of a common control (list, calendar, edit box).
    /// </summary>
    public class WCCAnimation : Animation
    {
        public WCCAnimation(XElement node)
            : base(AnimationType.WCC, node)
        {
        }

        /// <summary>
        /// Shows the value of its expression as the control's text, as a value display does.
        /// </summary>
        public override void UpdateGraphicElement(object target)
        {
            ValueDisplayAnimation.ShowValue(target, this.GetExpression(0), null, this.GraphicElement);
        }
    }
}
