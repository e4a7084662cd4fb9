namespace ElleLix.Visualization.Graphics.Animator
{
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// The pens of a trend: the references each pen draws.
    /// </summary>
    public class TrendPenAnimation : Animation
    {
        public TrendPenAnimation(XElement node)
            : base(AnimationType.TrendPen, node)
        {
        }
    }
}
