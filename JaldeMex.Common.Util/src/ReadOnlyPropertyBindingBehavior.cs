/*
 * Copies the current value of a named property of the attached element into the bindable Value
 * property. OnAttached binds the assembly-internal InternalValue to the element's PropertyName
 * path, and each change of that binding fires OnInternalValueChanged, which writes the new value
 * to Value. PropertyName must be set before the behavior attaches, since it is read only there.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    public class ReadOnlyPropertyBindingBehavior : Behavior<UIElement>
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                nameof(Value),
                typeof(object),
                typeof(ReadOnlyPropertyBindingBehavior),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Holds the bound source value; its change callback is the only path by which Value
        /// follows the element.
        /// </summary>
        internal static readonly DependencyProperty InternalValueProperty =
            DependencyProperty.Register(
                "InternalValue",
                typeof(object),
                typeof(ReadOnlyPropertyBindingBehavior),
                new FrameworkPropertyMetadata(null, OnInternalValueChanged));

        [SuppressMessage("Microsoft.Naming", "CA1721:PropertyNamesShouldNotMatchGetMethods", Justification = "MEF Pattern (getter matching property nane")]
        public object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public string PropertyName { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();

            // For example, with PropertyName "IsMouseOver", hovering changes the element's
            // property, the binding updates InternalValue, and the callback sets Value to true.
            BindingOperations.SetBinding(
                this,
                InternalValueProperty,
                new Binding(PropertyName) { Source = AssociatedObject });
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // Clearing the binding returns InternalValue to its default of null, which through the
            // change callback also sets Value to null if it was not already.
            BindingOperations.ClearBinding(this, InternalValueProperty);
        }

        private static void OnInternalValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var bindingBehavior = (ReadOnlyPropertyBindingBehavior)d;

            bindingBehavior.Value = e.NewValue;
        }
    }
}
