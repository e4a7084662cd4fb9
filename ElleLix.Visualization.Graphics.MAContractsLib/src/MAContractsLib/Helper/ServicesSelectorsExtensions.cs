using System;
using System.Globalization;
using System.Reflection;
using ElleLix.Diagnostics;

namespace ElleLix.Visualization.Graphics.MAContractsLib.Helper
{
    /// <summary>
    /// Selects a service contract's members by name for the model proxy services.
    /// </summary>
    public static class ServicesSelectorsExtensions
    {
        /// <summary>
        /// Sets the contract property of that name (case ignored) on the model. The value is converted to the
        /// property's type when it is not of it already; a name the contract does not have, or has no setter for,
        /// is logged and left.
        /// </summary>
        public static void SetPropertyValue<T>(T model, string propertyName, object value)
        {
            PropertyInfo property = typeof(T).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null || !property.CanWrite)
            {
                Logger.LogWarning(() => "[ServicesSelectors] Property: " + propertyName + " of " + typeof(T).Name + " cannot be set.");
                return;
            }

            Type type = property.PropertyType;
            if (value != null && !type.IsInstanceOfType(value))
            {
                value = type.IsEnum
                    ? (value is string ? Enum.Parse(type, (string)value, true) : Enum.ToObject(type, value))
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            }

            property.SetValue(model, value, null);
        }
    }
}
