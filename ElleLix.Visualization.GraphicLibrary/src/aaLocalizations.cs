namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The translated texts of one part of an element for one language, by the part's text key.
    /// A string set through SetValue is kept as an aaStringType.
    /// </summary>
    public class aaLocalizations<TKey>
    {
        private readonly Dictionary<TKey, object> m_values = new Dictionary<TKey, object>();

        public Dictionary<TKey, object>.ValueCollection Values
        {
            get { return m_values.Values; }
        }

        public Dictionary<TKey, object>.KeyCollection Keys
        {
            get { return m_values.Keys; }
        }

        public bool Contains(TKey key)
        {
            return m_values.ContainsKey(key);
        }

        public object GetValue(TKey key)
        {
            object value;
            return m_values.TryGetValue(key, out value) ? value : null;
        }

        public void SetValue(TKey key, object value)
        {
            m_values[key] = value is string ? new aaStringType((string)value) : value;
        }

        public void Remove(TKey key)
        {
            m_values.Remove(key);
        }

        public void Clear()
        {
            m_values.Clear();
        }
    }
}
