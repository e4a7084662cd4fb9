/*
 * Lets a property grid show and edit one wizard option through this wrapper. Because the class
 * implements ICustomTypeDescriptor, the grid asks it for its properties instead of reflecting on
 * it directly. GetProperties reflects over the class's own Name, Description and Rule properties
 * and wraps each one in a WizardPropertyDescriptor that carries the readOnly flag. Each of the
 * other descriptor methods passes straight to TypeDescriptor. Each property reads and writes the
 * wrapped option directly, so a grid edit changes the option at once.
 */
namespace ElleLix.Visualization.WizardOptionsEditor
{
    using System;
    using System.ComponentModel;
    using ElleLix.Visualization.WizardOptions;

    /// <summary>
    /// The object the property grid shows for the selected wizard option: its name, description and
    /// rule. When read-only, every property is shown read-only.
    /// </summary>
    public class WizardOptionGridProperties : ICustomTypeDescriptor
    {
        private readonly aaWizardOption wizardOption;

        private readonly bool readOnly;

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardOptionGridProperties"/> class.
        /// </summary>
        /// <param name="wizardOption">The selected option.</param>
        /// <param name="readOnly">Whether the option may not be changed.</param>
        public WizardOptionGridProperties(aaWizardOption wizardOption, bool readOnly)
        {
            this.wizardOption = wizardOption;
            this.readOnly = readOnly;
        }

        public string Name
        {
            get { return this.wizardOption.Name; }
            set { this.wizardOption.Name = value; }
        }

        public string Description
        {
            get { return this.wizardOption.WizardDescription; }
            set { this.wizardOption.WizardDescription = value; }
        }

        /// <summary>
        /// The converter attribute comes along with the reflected descriptor that GetProperties
        /// wraps, so the grid edits Rule through WizardExpressionConverter.
        /// </summary>
        [TypeConverter(typeof(WizardExpressionConverter))]
        public string Rule
        {
            get { return this.wizardOption.WizardExpressionString; }
            set { this.wizardOption.WizardExpressionString = value; }
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Passing true (noCustomTypeDesc) makes TypeDescriptor reflect over this class instead
            // of calling back into this method, which would otherwise recurse without end.
            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(this, attributes, true);
            PropertyDescriptor[] wizardProperties = new PropertyDescriptor[properties.Count];
            for (int i = 0; i < properties.Count; i++)
            {
                // Each reflected descriptor is wrapped in place, so the count and order stay as
                // reflected; with a null filter that is all three public properties.
                wizardProperties[i] = new WizardPropertyDescriptor(properties[i], this.readOnly);
            }

            return new PropertyDescriptorCollection(wizardProperties);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            // A null attribute array means no filtering.
            return this.GetProperties(null);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // The grid gets and sets values on this wrapper, which forwards them to the wrapped
            // option.
            return this;
        }
    }
}
