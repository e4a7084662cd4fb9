/*
 * A TextBox subclass that takes its default style from its own type and, in each instance,
 * attaches handlers for mouse double-click and for the preview of losing keyboard focus.
 */
using System.Windows.Controls;
using System.Windows;

namespace WPFDocument.Base
{
  public class StudioTagTextBox : TextBox
  {
    private bool _changingFocus = false;

    #region Constructors

    static StudioTagTextBox()
    {
      // Overriding the default style key makes WPF look up a style keyed by this type instead of
      // inheriting the plain TextBox style.
      StudioTagTextBox.DefaultStyleKeyProperty.OverrideMetadata(typeof(StudioTagTextBox), new FrameworkPropertyMetadata(typeof(StudioTagTextBox)));
    }

    public StudioTagTextBox()
      : base()
    {
      this.MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(StudioTextBox_MouseDoubleClick);
      this.PreviewLostKeyboardFocus += new System.Windows.Input.KeyboardFocusChangedEventHandler(StudioTextBox_PreviewLostKeyboardFocus);
    }

    private void StudioTextBox_PreviewLostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
    {
      if (this.Text.Length > 0)
      {
        if (_changingFocus)
        {
        }
      }
    }

    void StudioTextBox_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
    {
      // Each double-click opens a modal message box and blocks until it is closed.
      MessageBox.Show("Test");
    }

    #endregion
  }
}
