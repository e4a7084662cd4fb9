namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>
    /// An HTML widget placed in a graphic. The property grid edits the widget's properties by
    /// name; UpdateWidgetAttributes carries them into the element's custom properties, through
    /// which they are compiled and bound at runtime.
    /// </summary>
    public class aaHtmlWidgetControl : aaGraphicElement
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public aaHtmlWidgetControl(string widgetName, float x, float y, float width, float height)
        {
            WidgetName = widgetName ?? string.Empty;
            m_baseRect = new aaRectangleStruct(new RectangleF(x, y, width, height));
            m_boundingRect = m_baseRect;
        }

        public override aaGraphicElementType Type
        {
            get { return aaGraphicElementType.HtmlWidget; }
        }

        /// <summary>
        /// The name of the widget the element shows.
        /// </summary>
        public string WidgetName { get; private set; }

        /// <summary>
        /// The value of a widget property, or null when it has none.
        /// </summary>
        public object GetPropertyValue(string propertyName)
        {
            object value;
            return m_properties.TryGetValue(propertyName, out value) ? value : null;
        }

        public void SetPropertyValue(string propertyName, object value)
        {
            m_properties[propertyName] = value;
            MarkModified();
        }

        /// <summary>
        /// Gives each widget property a custom property of its name holding its value.
        /// </summary>
        public void UpdateWidgetAttributes()
        {
            aaGraphicAttributeManager attributes = GraphicAttributeMgr;
            foreach (KeyValuePair<string, object> property in m_properties)
            {
                aaGraphicAttribute attribute = attributes[property.Key];
                if (attribute == null)
                {
                    attribute = new aaGraphicAttribute(attributes) { Name = property.Key };
                    attributes.Add(attribute);
                }
                attribute.Value = property.Value != null ? Convert.ToString(property.Value, System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
            }
            Invalidate();
        }
    }
}
