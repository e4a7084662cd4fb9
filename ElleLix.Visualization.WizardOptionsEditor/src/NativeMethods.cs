namespace ElleLix.Visualization.WizardOptionsEditor
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The user32 calls of the wizard options editor.
    /// </summary>
    internal static class NativeMethods
    {
        private const int WM_HSCROLL = 0x0114;

        private const int SB_LEFT = 6;

        /// <summary>
        /// Scrolls the options tree back to its left edge, after a move has scrolled it to the moved node.
        /// </summary>
        /// <param name="wizardOptionTreeControl">The options tree control.</param>
        internal static void Scroll(WizardOptionTreeControl wizardOptionTreeControl)
        {
            SendMessage(wizardOptionTreeControl.TreeViewBrowser.Handle, WM_HSCROLL, (IntPtr)SB_LEFT, IntPtr.Zero);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
    }
}
