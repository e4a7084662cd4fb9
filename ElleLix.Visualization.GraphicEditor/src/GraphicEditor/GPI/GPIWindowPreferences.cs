using System.Drawing;

namespace ElleLix.Visualization.GraphicEditor.GPI
{
    /// <summary>
    /// The GPI window's placement for the editor session: kept when a window closes and used
    /// when the next one opens.
    /// </summary>
    internal sealed class GPIWindowPreferences
    {
        /// <summary>
        /// The one set of preferences all GPI windows share.
        /// </summary>
        internal static GPIWindowPreferences Default
        {
            get { return m_default; }
        }

        /// <summary>
        /// True until a GPI window has closed; the window then keeps its designer placement.
        /// </summary>
        internal bool isFirstTime
        {
            get { return m_isFirstTime; }
            set { m_isFirstTime = value; }
        }

        internal Point LocationDetail
        {
            get { return m_locationDetail; }
            set { m_locationDetail = value; }
        }

        internal int WindowWidth
        {
            get { return m_windowWidth; }
            set { m_windowWidth = value; }
        }

        internal int WindowHeight
        {
            get { return m_windowHeight; }
            set { m_windowHeight = value; }
        }

        internal bool IsMaximizedState
        {
            get { return m_isMaximizedState; }
            set { m_isMaximizedState = value; }
        }

        /// <summary>
        /// Whether the counter grid shows; it does until the user collapses it.
        /// </summary>
        internal bool IsDetailsShown
        {
            get { return m_isDetailsShown; }
            set { m_isDetailsShown = value; }
        }

        #region Private Class Data
        private static readonly GPIWindowPreferences m_default = new GPIWindowPreferences();
        private bool m_isFirstTime = true;
        private Point m_locationDetail;
        private int m_windowWidth;
        private int m_windowHeight;
        private bool m_isMaximizedState;
        private bool m_isDetailsShown = true;
        #endregion
    }
}
