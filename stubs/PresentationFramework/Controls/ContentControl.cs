// Stand-in for System.Windows.Controls.ContentControl of WPF's PresentationFramework (Mono has none): an element with one content.
namespace System.Windows.Controls
{
    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }
}
