/*
 * Exposes one element property as a reference whose VTS holds that property's value, read in the
 * constructor; GraphicContainer.CreateExpression builds one for expression text naming an element
 * and subscribes the expression to it.
 */
namespace ElleLix.Visualization.Graphics.Model
{
    using System;
    using ElleLix.Visualization.Services.RuntimeData.RuntimeDataSupport;

    /// <summary>
    /// A reference of a graphic to a property of one of its elements, "Element.Property"; its VTS
    /// holds the property's value.
    /// </summary>
    public class ElementPropertyReference : Reference
    {
        private readonly GraphicElement element;

        public ElementPropertyReference(GraphicElement element, string referenceString)
            : base(null, referenceString, 0)
        {
            this.element = element;
            // The property name is the text after the last dot: "Group1.Rect2.Width" gives Width,
            // and a string with no dot is used whole.
            object value = element.GetPropertyValue(referenceString.Substring(referenceString.LastIndexOf('.') + 1));
            // Any value but a string becomes a double, so a property the element lacks (null)
            // becomes 0.
            this.ReferenceVTS.ValueInternal = value is string ? new DataValue((string)value) : new DataValue(Convert.ToDouble(value));
            this.ReferenceVTS.Status = StatusHelper.StatusGood;
        }

        public override ReferenceType ReferenceType
        {
            get { return ReferenceType.Property; }
        }

        public override string ExternalReferenceString
        {
            get { return this.ReferenceString; }
        }

        public GraphicContainer OwningContainer
        {
            get { return this.element.OwningContainer; }
        }

        public GraphicElement GetGraphicElement()
        {
            return this.element;
        }
    }
}
