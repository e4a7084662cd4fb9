namespace ElleLix.Visualization.Graphics.Animator
{
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// Moves the control points of an element to the coordinates its expressions give.
    /// </summary>
    public class PointAnimation : Animation
    {
        public PointAnimation(XElement node)
            : base(AnimationType.Point, node)
        {
        }
    }
}
