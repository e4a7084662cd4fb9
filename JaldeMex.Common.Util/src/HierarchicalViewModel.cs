using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// A node of a tree view model: its parent, its children and whether it is expanded.
    /// </summary>
    public class HierarchicalViewModel : INotifyPropertyChanged
    {
        #region Fields
        private readonly HierarchicalViewModel parent;
        private readonly ObservableCollection<HierarchicalViewModel> children = new ObservableCollection<HierarchicalViewModel>();
        private bool isExpanded;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Initializes a new instance of the <see cref="HierarchicalViewModel" /> class.
        /// </summary>
        /// <param name="parent">The parent, or null for a root.</param>
        public HierarchicalViewModel(HierarchicalViewModel parent)
        {
            this.parent = parent;
        }
        #endregion

        #region Public Events
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public Properties
        public HierarchicalViewModel Parent
        {
            get
            {
                return parent;
            }
        }

        public ObservableCollection<HierarchicalViewModel> Children
        {
            get
            {
                return children;
            }
        }

        /// <summary>
        /// Gets or sets whether the node is expanded. A change calls <see cref="OnExpanded" /> or
        /// <see cref="OnCollapsed" />.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                if (isExpanded != value)
                {
                    SetIsExpanded(value);
                    if (value)
                    {
                        OnExpanded();
                    }
                    else
                    {
                        OnCollapsed();
                    }
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// The same collection as <see cref="Children" />, for derived view models that fill it.
        /// </summary>
        protected ObservableCollection<HierarchicalViewModel> InternalChildren
        {
            get
            {
                return children;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets the expanded state without calling <see cref="OnExpanded" /> or <see cref="OnCollapsed" />.
        /// </summary>
        protected void SetIsExpanded(bool value)
        {
            if (isExpanded != value)
            {
                isExpanded = value;
                OnPropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// Called when the node becomes expanded.
        /// </summary>
        protected virtual Task OnExpanded()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// Called when the node becomes collapsed, or is to collapse: it ends up collapsed.
        /// </summary>
        protected virtual void OnCollapsed()
        {
            SetIsExpanded(false);
        }

        /// <summary>
        /// Raises <see cref="PropertyChanged" /> for the property the expression names, e.g. () => IsExpanded.
        /// </summary>
        protected void OnPropertyChanged<T>(Expression<Func<T>> property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }
        #endregion
    }
}
