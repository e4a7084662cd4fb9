using System;
using System.Windows.Forms;
using ElleLix.Visualization.GraphicEditor;
namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class defines the value event arguments for the integer value column within the truth table
    /// data grid view.
    /// </summary>
    public class TruthTableValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The value member.
        /// </summary>
        private int m_value;
        /// <summary>
        /// The index member.
        /// </summary>
        private int m_index;
        /// <summary>
        /// This constructor takes the value versus the ItemIndex.
        /// </summary>
        /// <param name="index">Specifies the item index, which is the row index of the selected item.</param>
        /// <param name="value">Specifies the active value member which is usually the value of the Integer Truth Table Value column</param>
        public TruthTableValueChangedEventArgs(int index, int value)
        {
            // The value is stored as given, with no limit applied, so handlers see any int the
            // raiser passes.
            m_value = value;
            m_index = index;
        }
        /// <summary>
        /// This is value property.
        /// </summary>
        public int Value
        {
            get
            {
                // This is the value from the constructor, unchanged.
                return m_value;
            }
        }
        /// <summary>
        /// This property returns the row index of the selected item, that was changed.
        /// </summary>
        public int Index
        {
            get
            {
                // A negative or out-of-range row passes through unchanged.
                return m_index;
            }
        }
    }
}
