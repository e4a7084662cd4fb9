/*
 * Selects a TreeViewItem on right mouse button down by giving it focus, since a TreeViewItem that
 * gains focus becomes selected.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    public class TreeViewItemIsSelectedOnRightClickBehavior : Behavior<TreeViewItem>
    {
        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.MouseRightButtonDown += OnMouseRightButtonDown;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.MouseRightButtonDown -= OnMouseRightButtonDown;
        }

        private void OnMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!e.Handled && AssociatedObject.IsEnabled)
            {
                // The event is marked handled only when focus actually moved to this item.
                e.Handled = AssociatedObject.Focus();
            }
        }
    }
}
