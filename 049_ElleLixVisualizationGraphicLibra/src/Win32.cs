namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Windows.Forms;

    /// <summary>
    /// Window functions of the library.
    /// </summary>
    internal static class Win32
    {
        /// <summary>
        /// The text of a control's window.
        /// </summary>
        internal static string GetControlText(Control control)
        {
            return control != null ? control.Text : string.Empty;
        }
    }
}
