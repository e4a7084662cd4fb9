/*
 * Forwards a WPF routed command to an ICommand. When attached, the behavior adds a CommandBinding
 * for Source to the element's CommandBindings, and that binding's handlers call Target's
 * CanExecute and Execute with the routed parameter. Target can be set directly, passed to a
 * constructor, or bound through the Binding the third constructor installs on TargetProperty.
 * Source must be set before attachment, because the binding is created once in OnAttached and
 * removed in OnDetaching.
 */
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Bridges a WPF RoutedCommand to a ICommand in an MVVM-friendly way
    /// </summary>
    public class RoutedCommandBridge : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(
                "Source",
                typeof(RoutedCommand),
                typeof(RoutedCommandBridge),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.Register(
                "Target",
                typeof(ICommand),
                typeof(RoutedCommandBridge),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Created in OnAttached only when Source is set; null means nothing was added to the
        /// element, so OnDetaching has nothing to remove.
        /// </summary>
        private CommandBinding commandBinding;

        public RoutedCommandBridge()
        {
        }

        public RoutedCommandBridge(RoutedCommand source, ICommand target)
        {
            Source = source;
            Target = target;
        }

        public RoutedCommandBridge(RoutedCommand source, Binding targetBinding)
        {
            ThrowHelper.ThrowIfArgumentNull(targetBinding, nameof(targetBinding));
            Source = source;
            // Target then follows the binding instead of holding a fixed value.
            BindingOperations.SetBinding(this, RoutedCommandBridge.TargetProperty, targetBinding);
        }

        public RoutedCommand Source
        {
            get { return (RoutedCommand)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public ICommand Target
        {
            get { return (ICommand)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();

            // Source is read only here; setting it after attachment adds no binding until the
            // behavior is attached again.
            if (Source == null)
            {
                return;
            }

            this.commandBinding = new CommandBinding(Source, this.OnCommandExecuted, this.OnCommandCanExecute);
            // Once this binding is in the element's CommandBindings, the routed command calls the
            // two handlers below whenever it is routed through this element.
            AssociatedObject.CommandBindings.Add(this.commandBinding);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            if (this.commandBinding != null)
            {
                AssociatedObject.CommandBindings.Remove(this.commandBinding);
                this.commandBinding = null;
            }
        }

        /// <summary>
        /// Virtual so a derived bridge can change how the call reaches Target; both handlers check
        /// Target for null before calling these.
        /// </summary>
        protected virtual void Execute(object parameter)
        {
            Target.Execute(parameter);
        }

        protected virtual bool CanExecute(object parameter)
        {
            return Target.CanExecute(parameter);
        }

        private void OnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // With no Target the event stays unhandled, so routing continues to other command
            // bindings further along the route.
            if (Target == null)
            {
                return;
            }

            Execute(e.Parameter);
            // Marking the event handled stops the routed command from reaching other bindings.
            e.Handled = true;
        }

        private void OnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (Target == null)
            {
                return;
            }

            e.CanExecute = CanExecute(e.Parameter);
            e.Handled = true;
        }
    }
}
