using System;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;
namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This is the event argument for the combo box column within the truth table
    /// data grid view.
    /// </summary>
    public class TruthTableNamedStyleChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The value member.
        /// </summary>
        private string m_NamedStyle;
        /// <summary>
        /// The index member.
        /// </summary>
        private int m_index;
        /// <summary>
        /// This constructor takes the named style versus the ItemIndex.
        /// </summary>
        /// <param name="index">Specifies the item index, which is the row index of the selected item.</param>
        /// <param name="namedStyleID">Specifies the named style, which is the value from the named style combo box</param>
        public TruthTableNamedStyleChangedEventArgs(int index, string namedStyleID)
        {
            // Nothing is checked here, so a null or empty style name reaches handlers unchanged.
            m_NamedStyle = namedStyleID;
            m_index = index;
        }
        /// <summary>
        /// This is the namedStyle property.
        /// </summary>
        public string NamedStyle
        {
            get
            {
                // This returns the same string reference given to the constructor.
                return m_NamedStyle;
            }
        }
        /// <summary>
        /// This property returns the row index of the selected item, that was changed.
        /// </summary>
        public int Index
        {
            get
            {
                // The row index is not range checked.
                return m_index;
            }
        }
    }
}
