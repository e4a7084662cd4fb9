using System.Windows;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// A helper class to work with XAML binding inheritance problem.
    /// </summary>
    public class BindingProxy : Freezable
    {
        #region Fields

        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register(
                "Data",
                typeof(object),
                typeof(BindingProxy),
                new UIPropertyMetadata(null));
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets a value of the <see cref="DataProperty" /> property.
        /// </summary>
        /// <value>An arbitrary object value that can be used to store custom information about this object.</value>
        /// <remarks>This is a most generic implementation of the property, though data binding would recommend more specific types.</remarks>
        public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Freezable requires this factory for cloning. As a Freezable in Resources, an instance
        /// inherits the DataContext, so elements outside the visual tree can bind to Data through
        /// it.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }
        #endregion
    }
}
