using System.Threading;
using ElleLix.Client.ViewApp.CommonTypes;

namespace ElleLix.Client.Navigation.Internal
{
    /// <summary>
    /// The navigation model of a view application: the items under a top item, the contents their actions
    /// show, and the item navigated to last.
    /// </summary>
    public class NavigationModelInternal : NavigationModel
    {
        /// <summary>
        /// Creates the model and points the top item and all items under it at it.
        /// </summary>
        public NavigationModelInternal(string name, NavigationItemInternal rootItem)
            : base(name, rootItem)
        {
            this.NavModelInstanceCode = this.GetHashCode();
            rootItem.ResetParentNavModel(this, CancellationToken.None);
        }

        /// <summary>
        /// Gets the identity of this instance of the model, as the log names it.
        /// </summary>
        public int NavModelInstanceCode { get; }

        /// <summary>
        /// Gets or sets the table of the contents that the model's actions show.
        /// </summary>
        public IContentTable EditableContent { get; set; }

        /// <summary>
        /// Makes the item the current item, which announces it.
        /// </summary>
        internal void SetCurrentItem(NavigationItemInternal item)
        {
            this.CurrentItem = item;
        }
    }
}
