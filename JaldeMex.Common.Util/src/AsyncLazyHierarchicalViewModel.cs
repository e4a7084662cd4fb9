/*
 * Loads a tree node's children asynchronously on first expansion and tracks the load in
 * IsExpanding so views can show progress. OnExpanded starts Expand only while the base class
 * reports a dummy child. Expand lets the derived LoadChildrenAsync fill a fresh list and swaps it
 * into InternalChildren only on success with no collapse in between. OnCollapsed clears
 * IsExpanding, which is how a collapse during the await discards the pending result.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Defines an asynchronous version of a lazy hierarchical view model.
    /// </summary>
    public abstract class AsyncLazyHierarchicalViewModel : LazyHierarchicalViewModel
    {
        #region Fields

        /// <summary>
        /// True from the start of Expand until the children are installed or the node collapses.
        /// </summary>
        private bool isExpanding;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AsyncLazyHierarchicalViewModel" /> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="hasChildren">if set to <see langword="true" /> [has children].</param>
        protected AsyncLazyHierarchicalViewModel(HierarchicalViewModel parent, bool hasChildren)
            : base(parent,
                   hasChildren)
        {
        }

        #endregion

        #region Public Properties

        public bool IsExpanding
        {
            get
            {
                return isExpanding;
            }
            set
            {
                if (isExpanding != value)
                {
                    isExpanding = value;
                    // Notification is raised only on a real change, so setting the same value
                    // twice notifies nobody.
                    this.OnPropertyChanged(() => IsExpanding);
                }
            }
        }

        /// <summary>
        /// Text of the placeholder child that OnBusy adds while loading.
        /// </summary>
        protected abstract string BusyMessage { get; }

        #endregion

        #region Methods

        protected override async Task OnExpanded()
        {
            if (HasDummyChild)
            {
                await Expand();
            }
        }

        /// <summary>
        /// Expands the node.
        /// </summary>
        protected async Task Expand()
        {
            IsExpanding = true;

            try
            {
                List<HierarchicalViewModel> children = new List<HierarchicalViewModel>();

                // Children go into a separate list so the visible collection is untouched during
                // the await; the IsExpanding test drops the result if OnCollapsed ran meanwhile.
                if (await LoadChildrenAsync(children, CancellationToken.None) && IsExpanding)
                {
                    InternalChildren.Clear();
                    InternalChildren.AddRange(children);
                    SetIsExpanded(true);
                    IsExpanding = false;
                }
                else
                {
                    // A failed load and a collapse during loading both end in the collapsed state.
                    OnCollapsed();
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
        }

        /// <summary>
        /// Called when the node becomes collapsed.
        /// </summary>
        protected override void OnCollapsed()
        {
            // Cleared before the base call so an Expand still awaiting sees the collapse.
            IsExpanding = false;
            base.OnCollapsed();
        }

        /// <summary>
        /// Fills children and returns whether they should be shown; false makes Expand collapse the
        /// node.
        /// </summary>
        protected abstract Task<bool> LoadChildrenAsync(IList<HierarchicalViewModel> children, CancellationToken cancelToken);

        protected void OnBusy(object sender, EventArgs e)
        {
            if (HasDummyChild && IsExpanding)
            {
                HasDummyChild = false;
            }

            // The placeholder is added only into an empty list, and the node is marked expanded so
            // the placeholder is visible.
            if (IsExpanding && Children.Count == 0)
            {
                Children.Add(new WorkingHierarchicalViewModel(this, BusyMessage));
                SetIsExpanded(true);
            }
        }

        #endregion
    }
}
