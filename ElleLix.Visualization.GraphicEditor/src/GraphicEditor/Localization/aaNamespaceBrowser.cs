using System;
using System.Windows.Forms;

namespace ElleLix.Visualization.Localization
{
    /// <summary>
    /// The toolbox's tree of the namespaces graphics are kept in. While it has the focus, the keys
    /// meant for it reach it before the editor's panels treat them as their own.
    /// </summary>
    public class aaNamespaceBrowser : TreeView
    {
        /// <summary>
        /// Which of the browser's keys go to it first.
        /// </summary>
        [Flags]
        public enum aaProcessKeyboardOptions
        {
            None = 0,

            /// <summary>
            /// Arrows, Home, End, Page Up and Page Down.
            /// </summary>
            Navigation = 1,

            /// <summary>
            /// Space, Enter, F2 and Delete.
            /// </summary>
            Editing = 2,

            All = Navigation | Editing
        }

        public aaNamespaceBrowser()
        {
            Name = "aaNamespaceBrowser";
            HideSelection = false;
        }

        /// <summary>
        /// Gives the browser a command key the options name while it has the focus; true when it
        /// took the key.
        /// </summary>
        public bool ProcessCmdKeyForBrowser(ref Message msg, Keys keyData, aaProcessKeyboardOptions options)
        {
            if (!Focused)
            {
                return false;
            }
            aaProcessKeyboardOptions kind;
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageUp:
                case Keys.PageDown:
                    kind = aaProcessKeyboardOptions.Navigation;
                    break;
                case Keys.Space:
                case Keys.Enter:
                case Keys.F2:
                case Keys.Delete:
                    kind = aaProcessKeyboardOptions.Editing;
                    break;
                default:
                    return false;
            }
            if ((options & kind) == 0)
            {
                return false;
            }
            OnKeyDown(new KeyEventArgs(keyData));
            return true;
        }
    }
}
