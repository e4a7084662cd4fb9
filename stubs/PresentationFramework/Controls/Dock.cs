// Stand-in for System.Windows.Controls.Dock of WPF's PresentationFramework (Mono has none).
namespace System.Windows.Controls
{
    public enum Dock
    {
        Left,
        Top,
        Right,
        Bottom
    }
}
