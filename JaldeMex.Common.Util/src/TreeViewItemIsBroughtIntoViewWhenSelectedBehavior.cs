/*
 * Scrolls a TreeViewItem into view whenever it becomes selected, including when it is already
 * selected at attach time.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    public class TreeViewItemIsBroughtIntoViewWhenSelectedBehavior : Behavior<TreeViewItem>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.Selected += OnSelected;
            if (AssociatedObject.IsSelected)
            {
                OnSelected();
            }
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.Selected -= OnSelected;
        }

        private void OnSelected(object sender, RoutedEventArgs args)
        {
            // Selected bubbles up from descendant items; comparing sender with OriginalSource
            // ignores those, so only this item's own selection scrolls it.
            if (sender != args.OriginalSource)
            {
                return;
            }

            OnSelected();
        }

        private void OnSelected()
        {
            AssociatedObject.BringIntoView();
        }
    }
}
