using System;
namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// This class defines the bool changed event arguments for the combo box column within the truth table
    /// data grid view.
    /// </summary>
    public class TruthTableBoolChangedEventArgs: EventArgs
    {
        /// <summary>
        /// The index member.
        /// </summary>
        private int m_index;
        /// <summary>
        /// the flag member.
        /// </summary>
        private bool m_flag;
        /// <summary>
        /// This constructor takes the bool flag versus the ItemIndex.
        /// </summary>
        /// <param name="index">Specifies the item index, which is the row index of the selected item.</param>
        /// <param name="flag">Specifies the bool state, true or false whether to enable the control or not</param>
        public TruthTableBoolChangedEventArgs(int index, bool flag)
        {
            // Both values are fixed here and there are no setters, so every handler of one event
            // sees the same row and state.
            m_flag = flag;
            m_index = index;
        }
        /// <summary>
        /// This is the Flag property.
        /// </summary>
        public bool Flag
        {
            get
            {
                // Flag is passed through exactly as the raiser gave it.
                return m_flag;
            }
        }
        /// <summary>
        /// This property returns the row index of the selected item, that was changed.
        /// </summary>
        public int Index
        {
            get
            {
                // Index is not range checked, so a negative or stale row index reaches handlers
                // unchanged.
                return m_index;
            }
        }
    }
}
