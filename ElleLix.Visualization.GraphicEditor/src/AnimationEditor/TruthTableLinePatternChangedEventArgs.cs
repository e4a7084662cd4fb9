using System;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicLibrary;
using ElleLix.Visualization.GraphicEditor;
namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class is the line pattern event argument for the combo box column within the truth table
    /// data grid view.
    /// </summary>
    public class TruthTableLinePatternChangedEventArgs: EventArgs
    {
        /// <summary>
        /// The value member.
        /// </summary>
        private aaLinePattern m_linePattern;
        /// <summary>
        /// The index member.
        /// </summary>
        private int m_index;
        /// <summary>
        /// This constructor takes the line pattern  versus the ItemIndex.
        /// </summary>
        /// <param name="index">Specifies the item index, which is the row index of the selected item.</param>
        /// <param name="linePattern">Specifies the linepattern, which is the value from the linepattern combo box</param>
        public TruthTableLinePatternChangedEventArgs(int index, aaLinePattern linePattern)
        {
            // As an enum, any integer cast to aaLinePattern is accepted; nothing here checks that
            // it is a defined member.
            m_linePattern = linePattern;
            m_index = index;
        }
        /// <summary>
        /// This is the linePattern property.
        /// </summary>
        public aaLinePattern LinePattern
        {
            get
            {
                // Handlers get the value exactly as raised, with no default applied.
                return m_linePattern;
            }
        }
        /// <summary>
        /// This property returns the row index of the selected item, that was changed.
        /// </summary>
        public int Index
        {
            get
            {
                // The row index is passed through without a range check.
                return m_index;
            }
        }
    }
}
