/*
 * Resolves a resource by key from the application's resources when XAML asks for the value. When
 * nothing is found, it builds the value from the fallback according to the named fallback type.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Defines a markup extension that can be used in XAML namespaces to
    /// resolve a reference to a resource key in a given type family.
    /// Falls back to a known resource if the given reference is not recognized.
    /// </summary>
    public class FallbackResourceMarkupExtension : MarkupExtension
    {
        #region Fields

        /// <summary>
        /// Either a ready value, a string to parse or a key to look up, depending on
        /// fallbackResourceType.
        /// </summary>
        private readonly object fallbackResource;
        /// <summary>
        /// Compared case-sensitively with "Color" and "Brush"; any other value, null included,
        /// treats the fallback as a resource key.
        /// </summary>
        private readonly string fallbackResourceType;
        private readonly string value;

        #endregion

        #region Constructors and Destructors

        public FallbackResourceMarkupExtension(string value, object fallbackResource, string fallbackResourceType)
        {
            this.value = value;
            this.fallbackResource = fallbackResource;
            this.fallbackResourceType = fallbackResourceType;
        }
        #endregion

        #region Public Methods and Operators
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Only a null lookup triggers the fallback; a found resource is returned whatever its
            // type.
            object resource = Application.Current.TryFindResource(value);

            if (resource == null)
            {
                switch (fallbackResourceType)
                {
                    case "Color":
                        // The fallback must be a color string here, such as "#FF0000", or the cast
                        // fails.
                        resource = ColorConverter.ConvertFromString((string)fallbackResource);
                        break;

                    case "Brush":
                        // A Brush instance is returned as is; otherwise the fallback is parsed as
                        // brush text.
                        if (fallbackResource is Brush)
                        {
                            resource = fallbackResource;
                        }
                        else
                        {
                            var converter = new BrushConverter();
                            resource = converter.ConvertFromString((string)fallbackResource);
                        }
                        break;

                    default:
                        // This can still yield null when the fallback key is missing too.
                        resource = Application.Current.TryFindResource(fallbackResource);
                        break;
                }
            }

            return resource;
        }
        #endregion
    }
}
