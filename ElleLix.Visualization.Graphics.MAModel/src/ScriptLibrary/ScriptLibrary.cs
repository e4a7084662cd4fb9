namespace ElleLix.Visualization.Graphics.ScriptLibrary
{
    using System;
    using ElleLix.Visualization.Graphics.Model;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// The functions the scripts of the graphics call.
    /// </summary>
    public static class ScriptLibrary
    {
        /// <summary>
        /// Gets or sets the handler that shows the symbols graphics ask for.
        /// </summary>
        public static ShowDisplayCallbackHandler ShowDisplayCallback { get; set; }

        /// <summary>
        /// Gives the custom property <paramref name="name"/> of the graphic the value: the text
        /// itself when <paramref name="isConstant"/>, else the reference it names. Throws
        /// ArgumentException when the graphic has no such property.
        /// </summary>
        public static void SetCustomPropertyValue(GraphicContainer container, GraphicElement element, string name, string value, bool isConstant)
        {
            CustomProperty property = container.GetCustomProperty(name);
            if (property == null)
            {
                throw new ArgumentException("The graphic has no custom property " + name + ".");
            }

            Expression previous = property.Expression;
            property.Expression = isConstant
                ? GraphicContainer.CreateConstantExpression(new DataValue(value), property)
                : container.CreateExpression(value, property, element);
            if (previous != null)
            {
                previous.Dispose();
            }

            property.OnDataChange();
        }
    }
}
