/*
 * Models a loaded widget as a named list of properties and exposes each one for property-grid
 * style editing. WidgetProperty holds one value and tracks whether its latest value came from the
 * client (the Value setter) or from the widget wrapper. Widget subscribes to each property's
 * change notification and re-raises it with the property as sender. WidgetPropertyDescriptor maps
 * a property's type string to int, bool or string, and reads and writes through the same
 * WidgetProperty instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel;
using ElleLix.Client.CommonCore;
using ElleLix.Diagnostics;
using CustomWidgetLib;
using Newtonsoft.Json;

namespace ElleLix.Client.WidgetHost
{
    public class Widget : Disposable
    {
        /// <summary>
        /// Becomes null on Dispose, so adding, looking up and enumerating properties must not
        /// happen after that.
        /// </summary>
        private List<WidgetProperty> properties;

        public Widget(string name)
        {
            Name = name;
            properties = new List<WidgetProperty>();
        }

        public string Name { get; }
        public IEnumerable<WidgetProperty> Properties => properties;

        public event PropertyChangedEventHandler PropertyChanged;

        public void AddProperty(WidgetProperty property)
        {
            // The handler is removed again in Dispose, which walks this same list.
            property.PropertyChanged += Property_PropertyChanged;
            properties.Add(property);
            Logger.LogCustom("WidgetProperty", () => $"Adding widget property '{property.Name}' with hashcode '{property.GetHashCode()}' to properties collection and subscribing to property change event");
        }

        public void SetValueFromWidgetWrapper(string name, object value)
        {
            // Names are compared ordinally and case-sensitively. If names repeat, the first match
            // wins, and an unknown name is ignored.
            var prop = properties.FirstOrDefault(p => p.Name == name);
            prop?.SetValueFromWidgetWrapper(value);
        }

        /// <summary>
        /// Example: properties a (client-set to 5), b (set by the wrapper) and c (client-set to
        /// null) yield ("a","5") and ("c",""). b is skipped because its HasClientValue is false.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public IEnumerable<(string key, string value)> PropertyValues =>
            properties.Where(p => p.HasClientValue).Select(p => ( p.Name, p.Value?.ToString() ?? string.Empty));

        private void Property_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Logger.LogCustom("WidgetProperty", () => $">>Property_PropertyChanged '{e.PropertyName}' for property");
            // The sender stays the WidgetProperty, and both setters report the name "Value", so
            // subscribers identify the changed property through the sender.
            PropertyChanged?.Invoke(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (WidgetProperty prop in properties)
                {
                    // Unsubscribing means the properties no longer reference this widget through
                    // the handler.
                    prop.PropertyChanged -= Property_PropertyChanged;
                }
                properties.Clear();
                properties = null;
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Exposes one WidgetProperty to PropertyDescriptor consumers. The component argument is
    /// ignored throughout, so every call reads or writes the wrapped property.
    /// </summary>
    public class WidgetPropertyDescriptor : PropertyDescriptor
    {
        private WidgetProperty widgetProperty;

        public WidgetPropertyDescriptor(WidgetProperty widgetProperty) :
            base(widgetProperty.Name, new Attribute[0])
        {
            this.widgetProperty = widgetProperty;
            Logger.LogCustom("WidgetProperty", () => $">>WidgetPropertyDescriptor() - Widgetproperty hashcode '{this.widgetProperty.GetHashCode()}' '{this.widgetProperty.Name}'");
        }

        public override bool CanResetValue(object component)
        {
            return false;
        }

        public override object GetValue(object component)
        {
            return this.widgetProperty.Value;
        }

        public override void ResetValue(object component)
        {
        }

        /// <summary>
        /// Writes through the Value setter, so the property is marked client-set and raises
        /// PropertyChanged.
        /// </summary>
        public override void SetValue(object component, object value)
        {
            Logger.LogCustom("WidgetProperty", () => $">>SetValue WidgetPropDesc - Widgetproperty hashcode '{widgetProperty.GetHashCode()}' '{widgetProperty.Name}' value ='{widgetProperty.Value}'");
            this.widgetProperty.Value = value;
        }

            
        public override bool ShouldSerializeValue(object component)
        {
            return false;
        }

        public override Type ComponentType { get { return typeof(WidgetProperty); } }

        public override bool IsReadOnly { get { return false; } }

        [SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Equals(System.String,System.String,System.StringComparison)")]
        public override Type PropertyType
        {
            // The comparison ignores case, so "Integer" or "BOOLEAN" also match; any other type
            // string, including null, falls back to string.
            get
            {
                if (string.Equals(widgetProperty.Type, "integer",
                    System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return typeof(int);
                }

                if (string.Equals(widgetProperty.Type, "boolean", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    return typeof(bool);
                }
                return typeof(string);
            }
        }
            
        public override string Description
        {
            get
            {
                var description = widgetProperty.Description;
                // Takes the first value of the description dictionary, whatever its key. A null
                // dictionary gives null, and an empty one makes First throw.
                return description?.Values.First();
            }
        }
        public override string Category { get { return Strings.WidgetPrperties; } }
    }

    public class WidgetProperty : INotifyPropertyChanged
    {
        /// <summary>
        /// Assigned directly by the constructor and by SetValueFromWidgetWrapper, so those paths do
        /// not mark the value as client-set.
        /// </summary>
        private object value;
        private bool hasClientValue;

        public WidgetProperty(string name, object value, string type, Dictionary<string, string> description)
        {
            Name = name;
            this.value = value;
            Type = type;
            Description = description;
            
            Logger.LogCustom("WidgetProperty", () => $"WIDGET PROPERTY CREATED- for property '{Name}' VALUE ='{value}' with hashcode '{GetHashCode()}'");
        }

        public string Name { get; }

        public object Value
        {
            get
            {
                return value;
            }
            set
            {


                    this.value = value;
                    // Any assignment, even of an unchanged value, marks the property client-set
                    // and raises PropertyChanged named "Value".
                    this.HasClientValue = true;
                    this.OnPropertyChanged();
                    Logger.LogCustom("WidgetProperty", () => $"Property value setter and ONPC '{Name}' with hashcode '{GetHashCode()}' VALUE ='{value}'");
                
            }
        }

        public bool HasClientValue
        {
            get
            {
                return hasClientValue;
            }
            set
            {
                hasClientValue = value;
                Logger.LogCustom("WidgetProperty", () => $"HasClientValue = '{value}' for property '{Name}' with hashcode '{GetHashCode()}'");
            }
        }

        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods")]
        public string Type { get; }

        public Dictionary<string, string> Description { get; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Takes a value from the widget wrapper. It replaces the value and clears HasClientValue,
        /// so PropertyValues no longer reports it, but it still raises PropertyChanged.
        /// </summary>
        internal void SetValueFromWidgetWrapper(object value)
        {
            this.value = value;
            HasClientValue = false;
            OnPropertyChanged(nameof(Value));
        }

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
