/*
 * Scrolls a ListBox to a newly selected item: while attached it listens to SelectionChanged and
 * asks the list box to scroll that item into view.
 */
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Alters a ListBox so that it brings the selected item into view
    /// </summary>
    public sealed class ListBoxBringItemIntoViewWhenSelectedBehavior : Behavior<ListBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.SelectionChanged += this.OnSelectionChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.SelectionChanged -= this.OnSelectionChanged;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs args)
        {
            // Only a change that adds exactly one item scrolls; a pure deselection (0 added) or a
            // change adding several items leaves the view as it is.
            if (args.AddedItems.Count == 1)
            {
                AssociatedObject.ScrollIntoView(args.AddedItems[0]);
            }
        }
    }
}
