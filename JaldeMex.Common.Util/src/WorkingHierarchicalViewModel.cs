namespace JaldeMex.Common.Util
{
    /// <summary>
    /// The busy node shown while a node loads its children.
    /// </summary>
    public sealed class WorkingHierarchicalViewModel : HierarchicalViewModel
    {
        #region Fields
        private readonly string message;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="WorkingHierarchicalViewModel" /> class.
        /// </summary>
        /// <param name="parent">The node that is loading.</param>
        /// <param name="message">The busy message.</param>
        public WorkingHierarchicalViewModel(HierarchicalViewModel parent, string message)
            : base(parent)
        {
            this.message = message;
        }
        #endregion

        #region Public Properties
        public string Message
        {
            get
            {
                return message;
            }
        }
        #endregion
    }
}
