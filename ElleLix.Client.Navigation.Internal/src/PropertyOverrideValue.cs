using System.ComponentModel;
using ElleLix.Client.CommonTypes;
using ElleLix.Client.ViewApp.CommonTypes;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// A property override read from a stream before version 10: a fixed value.
    /// </summary>
    public class PropertyOverrideValue : IPropertyOverride, IPropertyValue
    {
        public PropertyOverrideValue(object value)
        {
            this.Value = value;
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }

        /// <inheritdoc />
        public object Value { get; }
    }
}
