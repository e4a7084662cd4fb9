namespace ElleLix.Visualization.GraphicLibrary.CommonControls
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Runs work on the thread that owns a control.
    /// </summary>
    internal static class ThreadSupport
    {
        /// <summary>
        /// Runs the action at once on the control's thread, or marshals it there and waits.
        /// </summary>
        internal static void Invoke(Control control, Action action)
        {
            if (control.IsHandleCreated && control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
