namespace ElleLix.Visualization.Graphics.Animator
{
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// The value binding of a client control, such as a trend client.
    /// </summary>
    public class CustomAnimation : Animation
    {
        public CustomAnimation(XElement node)
            : base(AnimationType.Custom, node)
        {
        }
    }
}
