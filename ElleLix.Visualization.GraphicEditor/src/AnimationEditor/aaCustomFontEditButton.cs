using System.Windows.Forms;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class is a custom font edit button or a custom button in general,
    /// This class works like any other button except that it can ignore the Tab key up message.
    /// </summary>
    public class aaCustomFontEditButton : Button
    {
        #region fields
        /// <summary>
        /// The key up window message.
        /// </summary>
        private const int WM_KEYUP = 0x0101;

        /// <summary>
        /// A value indicating whether the Tab key up message is ignored.
        /// </summary>
        private bool m_ignoreKeyUp;
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets a value indicating whether the Tab key up message is ignored.
        /// </summary>
        public bool IgnoreKeyUp
        {
            get
            {
                return m_ignoreKeyUp;
            }
            set
            {
                m_ignoreKeyUp = value;
            }
        }
        #endregion 

        #region overridden methods
        /// <summary>
        /// Process windows messages.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Every message goes to the base button unless IgnoreKeyUp is set and the message is a
            // key-up.
            if (false == m_ignoreKeyUp || m.Msg != WM_KEYUP)
            {
                base.WndProc(ref m);
                return;
            }

            // WParam carries the key code, so only the Tab key-up is swallowed. Key-ups for all
            // other keys still reach the button.
            if ((Keys)m.WParam.ToInt32() != Keys.Tab)
                base.WndProc(ref m);
        }
        #endregion
    }
}
