namespace ElleLix.Visualization.Graphics.Animator
{
    using System;
    using System.Xml.Linq;
    using ElleLix.Visualization.Graphics.Common;
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// Shows the value of its expression as the element's text: numbers in the Format attribute's
    /// .NET format ("0.00"), in the display's culture; empty while there is no value.
    /// </summary>
    public class ValueDisplayAnimation : Animation
    {
        public ValueDisplayAnimation(XElement node)
            : this(AnimationType.ValueDisplay, node)
        {
        }

        protected ValueDisplayAnimation(AnimationType type, XElement node)
            : base(type, node)
        {
            this.Format = (string)node.Attribute("Format");
        }

        public string Format { get; }

        public override void UpdateGraphicElement(object target)
        {
            ShowValue(target, this.GetExpression(0), this.Format, this.GraphicElement);
        }

        /// <summary>
        /// Writes the value of <paramref name="expression"/> into <paramref name="target"/>'s text when it is one,
        /// as <paramref name="element"/>'s display shows it.
        /// </summary>
        internal static void ShowValue(object target, Expression expression, string format, GraphicElement element)
        {
            var text = target as ISupportText;
            if (text == null)
            {
                return;
            }

            string value = string.Empty;
            if (expression != null && expression.HasExpressionValue)
            {
                object raw = expression.ExpressionValue.RawValue;
                value = format != null && raw is IFormattable
                    ? ((IFormattable)raw).ToString(format, element.OwningContainer.Culture)
                    : Convert.ToString(raw, element.OwningContainer.Culture);
            }

            text.Text = value;
            text.FormattedText = value;
        }
    }
}
