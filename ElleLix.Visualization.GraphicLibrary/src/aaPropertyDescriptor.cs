namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// This class provides us the required mechanism to participate in the IPropertyValueUIService. This class works
    /// with the implementation of the CodeValueProvider which provides us the runtime mechanism to hook into the 
    /// IPropertyValueUIService and provide our own values.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class aaPropertyDescriptor : PropertyDescriptor
    {
        /// <summary>
        /// This would be our implementation of the IPropertyValueProvider for claiming to be the provider for 
        /// some set of properties.
        /// </summary>
        private IPropertyValueProvider m_valueProvider;

        /// <summary>
        /// This is an optional field from the attributes.
        /// </summary>
        private object m_defaultValue;

        /// <summary>
        /// This is the type of the value set.
        /// </summary>
        private Type m_propertyType;

        /// <summary>
        /// This is us providing a valid implementation of the aaPropertyDescriptor.
        /// </summary>
        /// <param name="valueProvider"></param>
        /// <param name="name"></param>
        /// <param name="propertyType"></param>
        /// <param name="attributes"></param>
        public aaPropertyDescriptor(IPropertyValueProvider valueProvider, string name, Type propertyType, 
            Attribute [] attributes) : base(name, attributes)
        {
            // Only the first DefaultValueAttribute counts. Without one, the default stays null.
            m_valueProvider = valueProvider;
            m_propertyType = propertyType;

            foreach (Attribute attr in attributes)
            {
                if (attr is DefaultValueAttribute)
                {
                    // set the default value from the attributes.
                    m_defaultValue = ((DefaultValueAttribute)attr).Value;
                    break;
                }
            }
        }

        /// <summary>
        /// This returns the value of the 'named' property.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override object GetValue(object component)
        {
            // The component parameter is ALWAYS the value that we returned on an AddExtenders
            // call, so it won't be useful in our implementation.

             return m_valueProvider.GetValue(this.Name);
        }

        /// <summary>
        /// This is an interface to set the named property to a new value.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="value"></param>
        public override void SetValue(object component, object value)
        {
            // The component is ignored; the value goes to the provider under this descriptor's
            // name.
            m_valueProvider.SetValue(this.Name, value);
        }

        /// <summary>
        /// Resetting the value required that we call the SetValue with the DefaultValue 
        /// we have so that our implementation may be re-used.
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public override bool CanResetValue(object component)
        {
            // Without a default value, reset is never offered.
            if (m_defaultValue != null)
                return !object.Equals(this.GetValue(component), m_defaultValue);
            return false;
        }

        /// <summary>
        /// This is necessary for us so that we may expose the correct type for the "named" property.
        /// </summary>
        public override System.Type PropertyType
        {
            get { return m_propertyType; }
        }

        /// <summary>
        /// This is necessary to let the caller know that we are 
        /// capable of handling the named properties.
        /// </summary>
        public override Type ComponentType
        {
            // Reports the provider's runtime type, since the provider holds the values rather than
            // the component.
            get { return m_valueProvider.GetType(); }
        }

        /// <summary>
        /// Indicates whether the property is marked read-only by its attributes.
        /// </summary>
        public override bool IsReadOnly
        {
            get { return (this.Attributes.Matches(
                ReadOnlyAttribute.Yes)); }
        }

        #region Reset and Serialization

        public override void ResetValue(object component)
        {
            // Writes the default through the provider even when it is null.
            this.SetValue(component, m_defaultValue);
        }

        public override bool ShouldSerializeValue(object component)
        {
            object val = GetValue(component);
            // Only values that differ from the default are serialized. Both null gives false, and
            // a null value with a non-null default gives true. A default of 5 with a value of 5
            // gives false.
            if (m_defaultValue == null && val == null)
                return false;
            else
            {
                return val == null || !val.Equals(m_defaultValue);
            }
        }
        #endregion Reset and Serialization
    }
}
