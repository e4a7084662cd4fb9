namespace ElleLix.Visualization.Graphics.Animator
{
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// Moves the control points of an element to the coordinates its expressions give: the X and
    /// Y attributes of its node, for the element's first point.
    /// </summary>
    public class PointAnimation : Animation
    {
        public PointAnimation(XElement node)
            : base(AnimationType.Point, node)
        {
            this.ExpressionTexts = new[] { (string)node.Attribute("X"), (string)node.Attribute("Y") };
        }
    }
}
