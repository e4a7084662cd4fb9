namespace ElleLix.Visualization.CommonUtilities
{
    using System.Windows.Forms;

    /// <summary>
    /// Shows the editors' messages to the user.
    /// </summary>
    public static class DialogService
    {
        /// <summary>
        /// Shows the message in a message box and waits until the user closes it.
        /// </summary>
        /// <param name="message">The message.</param>
        public static void ShowMessage(string message)
        {
            MessageBox.Show(message);
        }
    }
}
