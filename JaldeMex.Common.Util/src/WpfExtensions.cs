using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Extension helpers for mouse state, dispatcher calls, cursor position, read-only bindings and
    /// visibility checks.
    /// </summary>
    public static class WpfExtensions
    {
        /// <summary>
        /// Maps a MouseButton to the matching state on the event args; any value outside the five
        /// defined buttons throws ArgumentOutOfRangeException.
        /// </summary>
        public static MouseButtonState GetButtonState(this MouseEventArgs e, MouseButton button)
        {
            ThrowHelper.ThrowIfArgumentNull(e, "e");

            switch (button)
            {
                case MouseButton.Left:
                    return e.LeftButton;

                case MouseButton.Middle:
                    return e.MiddleButton;

                case MouseButton.Right:
                    return e.RightButton;

                case MouseButton.XButton1:
                    return e.XButton1;

                case MouseButton.XButton2:
                    return e.XButton2;

                default:
                    throw new ArgumentOutOfRangeException("button", "TODO");
            }
        }

        /// <summary>
        /// Invokes the specified callback using the given dispatcher, if needed.
        /// </summary>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="action">The callback.</param>
        public static void InvokeIfNeeded(this Dispatcher dispatcher, Action action)
        {
            ThrowHelper.ThrowIfArgumentNull(dispatcher, "dispatcher");
            ThrowHelper.ThrowIfArgumentNull(action, "action");

            // On the dispatcher thread the action runs inline; from any other thread Invoke blocks
            // the caller until the dispatcher has run it, and an exception thrown by the action
            // reaches the caller.
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Invokes the specified callback using the given dispatcher, if needed.
        /// </summary>
        /// <typeparam name="TResult">The type of the result returned by the callback.</typeparam>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="func">The callback.</param>
        /// <returns>The result returned by the callback.</returns>
        public static TResult InvokeIfNeeded<TResult>(this Dispatcher dispatcher, Func<TResult> func)
        {
            ThrowHelper.ThrowIfArgumentNull(dispatcher, "dispatcher");
            ThrowHelper.ThrowIfArgumentNull(func, "func");

            if (dispatcher.CheckAccess())
            {
                return func();
            }

            return dispatcher.Invoke(func);
        }

        /// <summary>
        /// Invokes the specified callback using the given dispatcher, if needed.
        /// </summary>
        /// <typeparam name="TResult">The type of the result returned by the callback.</typeparam>
        /// <param name="dispatcher">The dispatcher.</param>
        /// <param name="func">The callback.</param>
        /// <param name="arg">A <see cref="System.Object"/> to pass as the first parameter to <paramref name="func"/>.</param>
        /// <returns>The result returned by the callback.</returns>
        public static TResult InvokeIfNeeded<T, TResult>(this Dispatcher dispatcher, Func<T, TResult> func, T arg)
        {
            ThrowHelper.ThrowIfArgumentNull(dispatcher, "dispatcher");
            ThrowHelper.ThrowIfArgumentNull(func, "func");

            if (dispatcher.CheckAccess())
            {
                return func(arg);
            }

            // The untyped Invoke overload returns object, hence the cast back to TResult.
            return (TResult)dispatcher.Invoke(func, arg);
        }

        /// <summary>
        /// Gets the position of the mouse cursor relative to <paramref name="relativeTo"/> element.
        /// </summary>
        /// <param name="relativeTo">The element that the mouse position should be relative.</param>
        /// <returns>A <see cref="Point"/> that represents the position of the mouse cursor relative to <paramref name="relativeTo"/>.</returns>
        public static Point GetMousePosition(this Visual relativeTo)
        {
            ThrowHelper.ThrowIfArgumentNull(relativeTo, "relativeTo");

            // GetCursorPos gives screen coordinates, which PointFromScreen maps into the element's
            // space; the element must be connected to a presentation source or PointFromScreen
            // throws.
            NativeMethods.Win32Point mousePosition = new NativeMethods.Win32Point();
            NativeMethods.GetCursorPos(ref mousePosition);

            return relativeTo.PointFromScreen(new Point(mousePosition.X, mousePosition.Y));
        }

        /// <summary>
        /// Checks whether the cursor is over the specified <paramref name="target"/> element.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns><see langword="true" /> if the cursor is over the specified <paramref name="target"/> element.</returns>
        public static bool IsMouseOver(this Visual target)
        {
            ThrowHelper.ThrowIfArgumentNull(target, "target");

            // Descendant bounds are in the target's own coordinates, the same space
            // GetMousePosition returns, so the two compare directly. A visual with no content has
            // empty bounds and never contains the point.
            return VisualTreeHelper.GetDescendantBounds(target).Contains(GetMousePosition(target));
        }

        /// <summary>
        /// Adds a binding for a read-only property to the specified dependency object.
        /// </summary>
        /// <param name="viewObject">The object.</param>
        /// <param name="viewProperty">The read-only dependency property.</param>
        /// <param name="binding">The binding to add.</param>
        public static void AddReadOnlyPropertyBinding(
            this DependencyObject viewObject,
            DependencyProperty viewProperty,
            Binding binding)
        {
            ThrowHelper.ThrowIfArgumentNull(viewObject, "viewObject");
            ThrowHelper.ThrowIfArgumentNull(viewProperty, "viewProperty");
            ThrowHelper.ThrowIfArgumentNull(binding, "binding");

            // Only one behavior per property name may exist; matching uses the name alone, so
            // equally named properties of different owner types collide.
            if (viewObject.GetReadOnlyPropertyBinding(viewProperty).Any())
            {
                ThrowHelper.ThrowInvalidOperation("Unable to add a same read-only property binding");
            }

            ReadOnlyPropertyBindingBehavior bindingBehavior = new ReadOnlyPropertyBindingBehavior();
            bindingBehavior.PropertyName = viewProperty.Name;
            // A read-only property cannot be a binding target, so the behavior holds the value and
            // pushes it to the source. Mode is overwritten on the caller's binding, which must not
            // be in use yet, since a sealed binding cannot be changed.
            binding.Mode = BindingMode.OneWayToSource;
            BindingOperations.SetBinding(bindingBehavior, ReadOnlyPropertyBindingBehavior.ValueProperty, binding);
            Interaction.GetBehaviors(viewObject).Add(bindingBehavior);
        }

        /// <summary>
        /// Removes the binding for the specified read-only property of the given dependency object.
        /// </summary>
        /// <param name="viewObject">The view object.</param>
        /// <param name="viewProperty">The view property.</param>
        public static void RemoveReadOnlyPropertyBinding(
            this DependencyObject viewObject,
            DependencyProperty viewProperty)
        {
            ThrowHelper.ThrowIfArgumentNull(viewObject, "viewObject");
            ThrowHelper.ThrowIfArgumentNull(viewProperty, "viewProperty");

            List<Behavior> behaviors = viewObject.GetReadOnlyPropertyBinding(viewProperty).ToList();

            if (behaviors.Count > 1)
            {
                ThrowHelper.ThrowInvalidOperation(
                    string.Format("Found more than one read-only property binding for: {0}", viewProperty.Name));
            }

            // The binding is cleared and the behavior is detached. With no match
            // nothing happens.
            behaviors.ForEach(behavior => BindingOperations.ClearBinding(behavior, ReadOnlyPropertyBindingBehavior.ValueProperty));
            behaviors.ForEach(behavior => Interaction.GetBehaviors(viewObject).Remove(behavior));
        }

        /// <summary>
        /// Propogate the value in the given <see cref="TextBox"/> to the binding source,
        /// if it has not already been done.
        /// </summary>
        /// <param name="textBox">The <see cref="TextBox"/> being extend.</param>
        /// <remarks>
        /// Multiple calls to this method should be avoided as Validation.Error events
        /// will be raised on the each of them. Such an occurrence should only be
        /// times where validation errors are being purposely ignored.
        /// </remarks>
        public static void UpdateBindingSource(this TextBox textBox)
        {
            // Read-only or disabled boxes never push their text.
            if (!textBox.IsReadOnly && textBox.IsEnabled)
            {
                BindingExpression bindingExpression = textBox.GetBindingExpression(TextBox.TextProperty);

                if ((bindingExpression != null) && (bindingExpression.Status == BindingStatus.Active))
                {
                    // Check if the value has already been pushed back in which case
                    // calling BindingExpression.UpdateSource() will raise Validation.Error again.
                    string boundPropertyValue = null;

                    try
                    {
                        PropertyInfo property = bindingExpression.ResolvedSource
                                                ?.GetType()
                                                .GetProperty(bindingExpression.ResolvedSourcePropertyName);

                        boundPropertyValue = property?.GetValue(bindingExpression.ResolvedSource)?.ToString();
                    }
                    catch
                    {
                        // Nothing to do
                    }

                    // Compares with the source's current value as text; if reading it failed,
                    // boundPropertyValue stays null and the update runs. Example: source value 5
                    // with text "5" skips the push, text "05" does it.
                    if (!string.Equals(boundPropertyValue, textBox.Text, StringComparison.Ordinal))
                    {
                        bindingExpression.UpdateSource();
                    }
                }
            }
        }

        /// <summary>
        /// Gets whether the window is really active.
        /// </summary>
        /// <param name="window">An instance of <see cref="Window" />.</param>
        /// <returns>
        /// <see langword="true" /> if the window is really active;
        /// otherwise, <see langword="false" />.
        /// </returns>
        public static bool IsReallyActive(this Window window)
        {
            // Compares window handles with the Win32 foreground window rather than relying on
            // WPF's own activation state.
            return NativeMethods.GetForegroundWindow() == new WindowInteropHelper(window).Handle;
        }

        /// <summary>
        /// Gets whether the specified <paramref name="element"/> is fully visible inside the <paramref name="container"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="container">The container.</param>
        /// <returns><see langword="true" /> if the <paramref name="element"/> is fully visible inside the <paramref name="container"/>; otherwise, <see langword="false" />.</returns>
        public static bool IsFullyUserVisible(this FrameworkElement element, FrameworkElement container)
        {
            // IsCloseTo absorbs rounding from the transform when comparing with the full height.
            return GetUserVisibleHeight(element, container).IsCloseTo(element.ActualHeight);
        }

        /// <summary>
        /// Gets the height of the specified <paramref name="element"/> that is visible inside the <paramref name="container"/>.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="container">The container.</param>
        /// <returns>The height of the <paramref name="element"/> that is visible inside the <paramref name="container"/>.</returns>
        public static double GetUserVisibleHeight(this FrameworkElement element, FrameworkElement container)
        {
            // A null element or container, or a hidden element, counts as zero visible height. The
            // container must be a visual ancestor of the element, or TransformToAncestor throws.
            if ((container == null) || (element == null) || !element.IsVisible)
            {
                return 0;
            }

            // Get the element coordinates relative to the container:
            Rect elementBounds = element.TransformToAncestor(container).TransformBounds(
                                     new Rect(0.0, 0.0, element.ActualWidth, element.ActualHeight));

            // Get the control dimensions:
            Rect containerBounds = new Rect(0.0, 0.0, container.ActualWidth, container.ActualHeight);

            // Get the element visible region dimensions:
            containerBounds.Intersect(elementBounds);

            // Without overlap Intersect leaves Rect.Empty, whose Height is negative infinity
            // rather than 0. Example: a 40-high element at Y 80 in a 100-high container gives
            // 80..120 within 0..100, height 20.
            return containerBounds.Height;
        }

        /// <summary>
        /// Matches by property name only; the query is lazy and re-reads the behaviors each time it
        /// is enumerated.
        /// </summary>
        private static IEnumerable<Behavior> GetReadOnlyPropertyBinding(
            this DependencyObject viewObject,
            DependencyProperty viewProperty)
        {
            ThrowHelper.ThrowIfArgumentNull(viewObject, "viewObject");
            ThrowHelper.ThrowIfArgumentNull(viewProperty, "viewProperty");

            return Interaction.GetBehaviors(viewObject)
                              .OfType<ReadOnlyPropertyBindingBehavior>()
                              .Where(behavior => behavior.PropertyName.Equals(viewProperty.Name));
        }
    }
}
