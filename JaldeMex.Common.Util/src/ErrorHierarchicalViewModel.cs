using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Provides a view model to display an error.
    /// </summary>
    public sealed class ErrorHierarchicalViewModel : HierarchicalViewModel
    {
        #region Fields
        private readonly ErrorContext error;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorHierarchicalViewModel" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="error">The error.</param>
        public ErrorHierarchicalViewModel(LazyHierarchicalViewModel parent, ErrorContext error)
            : base(parent)
        {
            // Error is never null.
            ThrowHelper.ThrowIfArgumentNull(error, "error");
            this.error = error;
        }
        #endregion

        #region Public Properties
        public ErrorContext Error
        {
            get
            {
                return error;
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "This is for databinding")]
        public bool IsExpanding
        {
            get
            {
                // Constant true for data binding; it stays an instance member because bindings
                // resolve instance properties.
                return true;
            }
        }
        #endregion
    }
}
