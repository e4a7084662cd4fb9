namespace JaldeMex.Common.Util
{
    /// <summary>
    /// A node whose children are loaded when it is first expanded. Until then a placeholder child stands in for
    /// them, so the tree shows the node as expandable.
    /// </summary>
    public abstract class LazyHierarchicalViewModel : HierarchicalViewModel
    {
        #region Fields
        private static readonly HierarchicalViewModel DummyChild = new HierarchicalViewModel(null);
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="LazyHierarchicalViewModel" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="hasChildren">if set to <see langword="true" />, the node starts with the placeholder child.</param>
        protected LazyHierarchicalViewModel(HierarchicalViewModel parent, bool hasChildren)
            : base(parent)
        {
            HasDummyChild = hasChildren;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the placeholder child is present; setting it adds or removes the placeholder.
        /// </summary>
        protected bool HasDummyChild
        {
            get
            {
                return InternalChildren.Count == 1 && InternalChildren[0] == DummyChild;
            }
            set
            {
                if (value && !HasDummyChild)
                {
                    InternalChildren.Add(DummyChild);
                }
                else if (!value)
                {
                    InternalChildren.Remove(DummyChild);
                }
            }
        }
        #endregion
    }
}
