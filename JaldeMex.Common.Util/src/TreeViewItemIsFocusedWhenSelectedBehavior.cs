/*
 * Moves keyboard focus to a TreeViewItem when it becomes selected, including when it is already
 * selected at attach time. It does this only while its TreeView already holds keyboard focus
 * somewhere inside it, so a selection made while focus is elsewhere does not pull focus into the
 * tree.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    public class TreeViewItemIsFocusedWhenSelectedBehavior : Behavior<TreeViewItem>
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
            // Selected bubbles up from descendant items; this check keeps a child's selection from
            // focusing this item.
            if (sender != args.OriginalSource)
            {
                return;
            }

            OnSelected();
        }

        private void OnSelected()
        {
            // Skips the focus call when this item already has keyboard focus.
            if (!ReferenceEquals(Keyboard.FocusedElement, AssociatedObject))
            {
                TreeView treeView = GetTreeView();
                if (treeView != null && treeView.IsKeyboardFocusWithin)
                {
                    AssociatedObject.Focus();
                }
            }
        }

        /// <summary>
        /// Walks from each container to its owner (item, parent TreeViewItem, and so on) until a
        /// TreeView is found; returns null if a link is neither, such as an item with no owning
        /// items control.
        /// </summary>
        private TreeView GetTreeView()
        {
            var parentItem = AssociatedObject;
            while (parentItem != null)
            {
                var parentItemsControl = ItemsControl.ItemsControlFromItemContainer(parentItem);

                var treeView = parentItemsControl as TreeView;
                if (treeView != null)
                {
                    return treeView;
                }

                parentItem = parentItemsControl as TreeViewItem;
            }
            return null;
        }
    }
}
