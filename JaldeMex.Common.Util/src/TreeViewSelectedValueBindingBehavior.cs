/*
 * Mirrors the tree's selection into SelectedValue from attach until detach, one way only. Changing
 * SelectedValue from a binding never changes what the tree has selected.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    public class TreeViewSelectedValueBindingBehavior : Behavior<TreeView>
    {
        /// <summary>
        /// BindsTwoWayByDefault lets a plain binding on SelectedValue write back to its source. No
        /// change callback is registered, so a value pushed in from the source selects nothing in
        /// the tree.
        /// </summary>
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register(
                "SelectedValue",
                typeof(object),
                typeof(TreeViewSelectedValueBindingBehavior),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, null));

        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.SelectedItemChanged += OnSelectedItemChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.SelectedItemChanged -= OnSelectedItemChanged;
        }

        private void OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Skipped when the tree is empty or holds TreeViewItem objects directly, so only data
            // items are passed on. In those cases SelectedValue keeps its last value.
            if (!AssociatedObject.Items.IsEmpty && !(AssociatedObject.SelectedItem is TreeViewItem))
            {
                // Reads TreeView.SelectedValue rather than SelectedItem, so a SelectedValuePath
                // set on the tree decides what is passed on.
                SelectedValue = AssociatedObject.SelectedValue;
            }
        }
    }
}
