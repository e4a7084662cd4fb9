// Stand-in for System.Windows.Media.Brush of WPF's PresentationCore (Mono has none): what strokes and fills are painted with.
namespace System.Windows.Media
{
    public abstract class Brush : Freezable
    {
    }
}
