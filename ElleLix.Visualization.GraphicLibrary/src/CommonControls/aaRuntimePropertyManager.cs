namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Tells the scripts that watch an embedded control's runtime properties which property
    /// changed.
    /// </summary>
    public class aaRuntimePropertyManager
    {
        private readonly aaControlBase m_owner;

        /// <summary>
        /// The runtime properties resolved so far, by element and property name.
        /// </summary>
        private static readonly ConditionalWeakTable<aaGraphicElement, Dictionary<string, aaRuntimeProperty>> s_runtimeProperties =
            new ConditionalWeakTable<aaGraphicElement, Dictionary<string, aaRuntimeProperty>>();

        /// <summary>
        /// A property of an element as a reference names it: the element's property, with the
        /// element it belongs to. There is one for each element and property, so two references
        /// resolve to the same runtime property only when they name the same element's property.
        /// </summary>
        public class aaRuntimeProperty : aaCustomPropertyDescriptor
        {
            internal aaRuntimeProperty(aaGraphicElement element, PropertyDescriptor property)
                : base(property, false)
            {
                Element = element;
            }

            public aaGraphicElement Element { get; private set; }
        }

        internal aaRuntimePropertyManager(aaControlBase owner)
        {
            m_owner = owner;
        }

        /// <summary>
        /// Raised with the name of the property that changed.
        /// </summary>
        public event Action<aaControlBase, string> PropertyValueChanged;

        /// <summary>
        /// The runtime property a reference ("Element.Property", the element seen from the scope;
        /// "Property", the scope's own) names, or null.
        /// </summary>
        public static PropertyDescriptor ResolveScopedRuntimeProperty(aaGraphicElement scope, string reference, aaCompileContext context, bool searchUp)
        {
            int lastDot = reference != null ? reference.LastIndexOf('.') : -1;
            aaGraphicElement element = lastDot > 0 ? scope.ResolveScopedElement(reference.Substring(0, lastDot), context, true, searchUp) : scope;
            PropertyDescriptor property = element != null ? TypeDescriptor.GetProperties(element)[reference.Substring(lastDot + 1)] : null;
            if (property == null)
                return null;
            Dictionary<string, aaRuntimeProperty> properties = s_runtimeProperties.GetOrCreateValue(element);
            aaRuntimeProperty runtimeProperty;
            if (!properties.TryGetValue(property.Name, out runtimeProperty))
                properties[property.Name] = runtimeProperty = new aaRuntimeProperty(element, property);
            return runtimeProperty;
        }

        public void OnPropertyValueChanged(string propertyName)
        {
            Action<aaControlBase, string> handler = PropertyValueChanged;
            if (handler != null)
                handler(m_owner, propertyName);
        }
    }
}
