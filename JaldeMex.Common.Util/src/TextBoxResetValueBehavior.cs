/*
 * Gives a TextBox revert and commit keys. The text at focus time is remembered; Escape restores
 * it, and Enter accepts the current text as the new restore point. Losing focus while validation
 * errors are present restores the remembered text as well. previousText is the only state and is
 * refreshed on every GotFocus.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace JaldeMex.Common.Util
{
    public sealed class TextBoxResetValueBehavior : Behavior<TextBox>
    {
        private string previousText;

        protected override void OnAttached()
        {
            base.OnAttached();

            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
            AssociatedObject.GotFocus += OnGotFocus;
            AssociatedObject.LostFocus += OnLostFocus;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            AssociatedObject.GotFocus -= OnGotFocus;
            AssociatedObject.LostFocus -= OnLostFocus;

            base.OnDetaching();
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // If the text is unchanged, Escape is left unhandled so it continues to other
                // handlers.
                if (AssociatedObject.Text != this.previousText)
                {
                    AssociatedObject.Text = this.previousText;
                    e.Handled = true;
                    return;
                }
            }

            if (e.Key == Key.Enter)
            {
                if (AssociatedObject.Text != this.previousText)
                {
                    // E.g. focus with "10", type "12", press Enter: previousText becomes "12", so
                    // a later Escape restores "12", not "10".
                    this.previousText = AssociatedObject.Text;
                    AssociatedObject.SelectAll();
                    e.Handled = true;
                }
            }
        }

        private void OnGotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            this.previousText = AssociatedObject.Text;
        }

        private void OnLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.HasValidationErrors())
            {
                // After restoring previousText, UpdateTarget re-reads the bound source into Text,
                // so the box ends up showing the source value.
                AssociatedObject.Text = this.previousText;
                BindingExpression bindingExpression = BindingOperations.GetBindingExpression(AssociatedObject, TextBox.TextProperty);
                bindingExpression?.UpdateTarget();
            }
        }

        private bool HasValidationErrors()
        {
            // Validation.HasError is read through GetValue and converted to a bool; it is false
            // when no errors are recorded.
            return Convert.ToBoolean(AssociatedObject.GetValue(Validation.HasErrorProperty));
        }
    }
}
