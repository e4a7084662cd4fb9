using System;
using System.Windows.Forms;
using System.Drawing;

using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class provides the aaFont object selected when the font has been changed.
    /// </summary>
    public class FontChangedEventArgs : EventArgs
    {
        /// <summary>
        /// the font referenced by this class
        /// </summary>
        private aaFont m_font;

        /// <summary>
        /// Constructor: creates a new FontChangedEventArgs object
        /// </summary>
        public FontChangedEventArgs(aaFont font)
        {
            // The reference is stored as given. From aaFontEdit it is the font the control still
            // owns and disposes when it is replaced, so handlers must not dispose it.
            m_font = font;
        }

        /// <summary>
        /// Return the font referenced by this class
        /// </summary>
        public aaFont Font
        {
            get
            {
                return m_font;
            }
        }
    }
}
