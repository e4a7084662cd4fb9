namespace ElleLix.Visualization.AnimationEditor
{
    /// <summary>
    /// An item of a combo box that shows a text for a value.
    /// </summary>
    public class aaComboBoxListItem<T>
    {
        private T m_value;
        private string m_text;

        public aaComboBoxListItem(T value, string text)
        {
            m_value = value;
            m_text = text;
        }

        public T Value
        {
            get { return m_value; }
        }

        public override string ToString()
        {
            return m_text;
        }
    }
}
