// Stand-in for System.Windows.Visibility of WPF's PresentationCore (Mono has none).
namespace System.Windows
{
    public enum Visibility : byte
    {
        Visible,
        Hidden,
        Collapsed
    }
}
