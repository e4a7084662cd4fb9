// Stand-in for System.Windows.Media.Visual of WPF's PresentationCore (Mono has none): the base of elements (nothing is rendered).
namespace System.Windows.Media
{
    public abstract class Visual : DependencyObject
    {
    }
}
