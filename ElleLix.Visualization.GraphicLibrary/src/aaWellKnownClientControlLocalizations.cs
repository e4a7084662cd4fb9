namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The translated strings of a well-known client control for one language, by the number the
    /// control gives each string, and the numbers of the strings that may be substituted.
    /// </summary>
    public class aaWellKnownClientControlLocalizations : aaLocalizations<int>
    {
        internal List<int> m_substituablestrings;

        /// <summary>
        /// Takes the control's strings in place of those held.
        /// </summary>
        public void FromDictionary(Dictionary<int, string> locale)
        {
            Clear();
            foreach (KeyValuePair<int, string> item in locale)
                SetValue(item.Key, item.Value);
        }

        public Dictionary<int, string> ToDictionary()
        {
            Dictionary<int, string> locale = new Dictionary<int, string>();
            foreach (int key in Keys)
            {
                aaStringType text = GetValue(key) as aaStringType;
                locale.Add(key, text != null ? text.Value : null);
            }
            return locale;
        }
    }
}
