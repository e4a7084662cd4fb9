using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// A <see cref="StyleSelector"/> that composites several <see cref="StyleSelector"/>.
    /// </summary>
    [ContentProperty("Selectors")]
    public class CompoundStyleSelector : StyleSelector
    {
        #region Fields
        private readonly Collection<StyleSelector> selectors = new Collection<StyleSelector>();
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the selectors.
        /// </summary>
        /// <value>The selectors.</value>
        public Collection<StyleSelector> Selectors
        {
            get
            {
                // Child elements in XAML go into this collection through the ContentProperty
                // attribute.
                return selectors;
            }
        }

        /// <summary>
        /// Gets or sets the default style.
        /// </summary>
        /// <value>The default style.</value>
        public Style DefaultStyle { get; set; }
        #endregion

        #region Public Methods and Operators
        /// <summary>
        /// When overridden in a derived class, returns a <see cref="T:System.Windows.Style"/> based on custom logic.
        /// </summary>
        /// <param name="item">The content.</param>
        /// <param name="container">The element to which the style will be applied.</param>
        /// <returns>
        /// Returns an application-specific style to apply; otherwise, <see langword="null" />.
        /// </returns>
        /// <remarks>
        /// This is the first non null style of the <see cref="Selectors"/>.
        /// If none of them matches, <see cref="DefaultStyle"/> is used.
        /// </remarks>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            // Selectors run in order and stop at the first non-null style; later ones are not
            // called. With no selectors or no match, DefaultStyle is returned, which may itself be
            // null.
            return Selectors.Select(s => s.SelectStyle(item, container)).FirstOrDefault(s => s != null) ?? DefaultStyle;
        }
        #endregion
    }
}
