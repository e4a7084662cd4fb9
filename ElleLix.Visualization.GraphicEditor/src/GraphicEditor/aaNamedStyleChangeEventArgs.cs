using System;
using ElleLix.Visualization.GraphicLibrary;

namespace ElleLix.Visualization.GraphicEditor
{
	/// <summary>
    /// Event for NamedStyle change.
	/// </summary>
    public class aaNamedStyleChangeEventArgs : System.EventArgs
	{
        private aaNamedStyleInfo m_namedStyle;

        /// <summary>
        /// aaNamedStyleChangeEventArgs constructor
        /// </summary>
        /// <param name="namedStyle">aaNamedStyleInfo</param>
        public aaNamedStyleChangeEventArgs(aaNamedStyleInfo namedStyle)
        {
            // The reference is stored as passed. A null style is kept and returned by namedStyle.
            m_namedStyle = namedStyle;
        }

        /// <summary>
        /// Return the named style property.
        /// </summary>
        public aaNamedStyleInfo namedStyle
        {
            // Read-only, so the style is fixed at construction.
            get { return m_namedStyle; }
        }
	}
}
