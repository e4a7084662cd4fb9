// Stand-in for System.Windows.Documents.Adorner of WPF's PresentationFramework (Mono has none): an element bound to the element it adorns (nothing is drawn).
namespace System.Windows.Documents
{
    public abstract class Adorner : FrameworkElement
    {
        protected Adorner(UIElement adornedElement)
        {
            this.AdornedElement = adornedElement;
        }

        public UIElement AdornedElement { get; }
    }
}
