using System.ComponentModel;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
    /// <summary>
    /// A property of an object (set through the property grid) as it was: doing the command gives
    /// the property that value back and registers the inverse with the value it replaced. A
    /// property of a part of an element (a color of its fill style) gives the element its part
    /// again, so that the element takes up the change.
    /// </summary>
    public class aaGenericPropertiesCommand : aaBaseUndoUnit
    {
        private object m_component;
        private object m_value;
        private string m_propertyName;
        private object m_owner;
        private string m_ownerPropertyName;

        public aaGenericPropertiesCommand(object component, object oldValue, string propertyName, string description)
            : this(component, oldValue, propertyName, description, null, null)
        {
        }

        protected aaGenericPropertiesCommand(object component, object oldValue, string propertyName, string description,
                                             object owner, string ownerPropertyName)
            : base(description)
        {
            m_component = component;
            m_value = oldValue;
            m_propertyName = propertyName;
            m_owner = owner;
            m_ownerPropertyName = ownerPropertyName;
        }

        public override bool Do(aaUndoManager pUndoManager)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(m_component)[m_propertyName];
            if (property == null)
                return false;
            aaGenericPropertiesCommand inverse = new aaGenericPropertiesCommand(m_component, property.GetValue(m_component), m_propertyName,
                                                                                m_description, m_owner, m_ownerPropertyName);
            property.SetValue(m_component, m_value);
            if (m_owner != null)
                TypeDescriptor.GetProperties(m_owner)[m_ownerPropertyName].SetValue(m_owner, m_component);
            aaGraphicElement element = (m_owner ?? m_component) as aaGraphicElement;
            if (element != null)
                element.Invalidate();
            if (pUndoManager == null || !pUndoManager.Add(inverse))
                inverse.Dispose();
            return true;
        }
    }

    /// <summary>
    /// A property of an element, named by the library's property name, as it was.
    /// </summary>
    public class aaGeneralPropertiesCommand : aaGenericPropertiesCommand
    {
        public aaGeneralPropertiesCommand(aaGraphicElement element, object oldValue, aaPropertyName property, string description)
            : base(element, oldValue, PropertyOf(property), description)
        {
        }

        /// <summary>
        /// The element property a library property name stands for.
        /// </summary>
        private static string PropertyOf(aaPropertyName property)
        {
            return property == aaPropertyName.aaPropName_SoftClip_Blend ? "Transparency" : property.ToString();
        }
    }

    /// <summary>
    /// A color (Color1, Color2, Color3) of a fill style of an element (its fill, line or text
    /// style, by the element's property name) as it was.
    /// </summary>
    public class aaFillStyleColorCommand : aaGenericPropertiesCommand
    {
        public aaFillStyleColorCommand(aaGraphicElement element, object oldValue, string colorName, string fillStyleProperty, string description)
            : base(FillStyle(element, fillStyleProperty), oldValue, colorName, description, element, fillStyleProperty)
        {
        }

        internal static object FillStyle(aaGraphicElement element, string fillStyleProperty)
        {
            return TypeDescriptor.GetProperties(element)[fillStyleProperty].GetValue(element);
        }
    }

    /// <summary>
    /// The transparency of a fill style of an element as it was; -1 for none.
    /// </summary>
    public class aaFillStyleTransparencyCommand : aaGenericPropertiesCommand
    {
        public aaFillStyleTransparencyCommand(aaGraphicElement element, int oldValue, string transparencyName, string fillStyleProperty, string description)
            : base(aaFillStyleColorCommand.FillStyle(element, fillStyleProperty), oldValue < 0 ? 0 : oldValue, transparencyName, description,
                   element, fillStyleProperty)
        {
        }
    }
}
