// Stand-in for System.Windows.UIElement of WPF's PresentationCore (Mono has none): an element (no layout, input or rendering).
using System.Windows.Media;

namespace System.Windows
{
    public class UIElement : Visual
    {
    }
}
