/*
 * Runs a command when a selected leaf TreeViewItem is double-clicked with the left button. The
 * handler ignores other buttons, a missing Command, unselected items and items that have children.
 * Otherwise it queues the CanExecute check and the Execute call on the dispatcher instead of
 * running them inside the mouse event.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    public class TreeViewItemDoubleClickCommandBehavior : Behavior<TreeViewItem>
    {
        /// <summary>
        /// Registered as attached properties, but read and written here through the instance
        /// wrappers below.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached(
                "Command",
                typeof(ICommand),
                typeof(TreeViewItemDoubleClickCommandBehavior),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached(
                "CommandParameter",
                typeof(object),
                typeof(TreeViewItemDoubleClickCommandBehavior),
                new FrameworkPropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.MouseDoubleClick += OnMouseDoubleClick;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            AssociatedObject.MouseDoubleClick -= OnMouseDoubleClick;
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            if (Command == null)
            {
                return;
            }

            // Items.Count == 0 limits this to leaf items, so an item with child items never runs
            // the command.
            if (AssociatedObject.IsSelected && AssociatedObject.Items.Count == 0)
            {
                // InvokeAsync runs the command after the current mouse event finishes processing;
                // Command, CanExecute and CommandParameter are all evaluated at that later point,
                // not at the click.
                Dispatcher.InvokeAsync(() =>
                {
                    if (Command.CanExecute(CommandParameter))
                    {
                        Command.Execute(CommandParameter);
                    }
                });
            }
        }
    }
}
