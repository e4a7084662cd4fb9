namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// The base of the windows a graphic pops up in; it tracks the button and key held down in the
    /// window.
    /// </summary>
    public class aaShowSymbolAnimationDialog : Form
    {
        internal aaKeyMouseStatus m_keymouseStatus = new aaKeyMouseStatus();
    }
}
