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
    }
}
