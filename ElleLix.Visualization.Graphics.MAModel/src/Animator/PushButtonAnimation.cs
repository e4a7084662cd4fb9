namespace ElleLix.Visualization.Graphics.Animator
{
    using System;
    using System.Xml.Linq;
    using ElleLix.Client.Scripting;
    using ElleLix.Visualization.Graphics.Common;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// A push button: when the user presses it, it writes true (Set), false (Reset) or the opposite
    /// of the current value (Toggle), as its Action attribute says, to the reference its expression is.
    /// </summary>
    public class PushButtonAnimation : Animation
    {
        public PushButtonAnimation(XElement node)
            : base(AnimationType.PushButton, node)
        {
            string action = (string)node.Attribute("Action");
            this.Action = action == null ? PushButtonAction.Toggle : (PushButtonAction)Enum.Parse(typeof(PushButtonAction), action, true);
        }

        public PushButtonAction Action { get; }

        public override void Execute(TriggerType trigger)
        {
            var expression = this.GetExpression(0) as ReferenceExpression;
            if (expression == null)
            {
                throw new InvalidOperationException("The push button of " + this.GraphicElement.Name + " writes to no reference.");
            }

            bool value = this.Action == PushButtonAction.Set
                || (this.Action == PushButtonAction.Toggle && !(expression.HasExpressionValue && expression.ExpressionValue.ValueAsBool));
            expression.Reference.SetVTS(new VTS(new DataValue(value)) { TimestampInternal = DateTime.Now });
        }
    }
}
