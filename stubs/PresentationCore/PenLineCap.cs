// Stand-in for System.Windows.Media.PenLineCap of WPF's PresentationCore (Mono has none).
namespace System.Windows.Media
{
    public enum PenLineCap
    {
        Flat,
        Square,
        Round,
        Triangle
    }
}
