namespace ElleLix.Visualization.Graphics.Animator
{
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Common;

    /// <summary>
    /// Shows the value of its expression, as a value display does, and takes the value the user
    /// enters for it (of its DataType).
    /// </summary>
    public class UserInputAnimation : ValueDisplayAnimation
    {
        public UserInputAnimation(XElement node)
            : base(AnimationType.UserInput, node)
        {
        }
    }
}
