/*
 * Keeps one language's translated texts of an element, one object per element part. Reading a part
 * through the indexer creates and stores its texts on first use, but only for the five parts that
 * Create knows. The setter replaces whatever a part holds without disposing it.
 */
namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// All translated texts of an element for one language, by the part of the element they belong
    /// to. The texts of an animation part are created when first asked for.
    /// </summary>
    public class aaLocalizedElementLocale
    {
        private readonly Dictionary<aaLocalizedElementTypes, object> m_items = new Dictionary<aaLocalizedElementTypes, object>();

        public aaLocalizedElementLocale(int localeID)
        {
            LocaleID = localeID;
        }

        public int LocaleID { get; private set; }

        public bool Contains(aaLocalizedElementTypes type)
        {
            return m_items.ContainsKey(type);
        }

        public object this[aaLocalizedElementTypes type]
        {
            get
            {
                object item;
                if (!m_items.TryGetValue(type, out item))
                {
                    item = Create(type);
                    // When Create returns null (for example for ElementFont), nothing is stored,
                    // so Contains stays false and the next read tries again.
                    if (item != null)
                        m_items.Add(type, item);
                }
                return item;
            }
            set { m_items[type] = value; }
        }

        public void Remove(aaLocalizedElementTypes type)
        {
            m_items.Remove(type);
        }

        /// <summary>
        /// Removes the texts of a part, disposing them when asked.
        /// </summary>
        public void Remove(aaLocalizedElementTypes type, bool dispose)
        {
            object item;
            // Only an IDisposable item is disposed. The entry is removed either way, even when
            // dispose is false or the part was never set.
            if (dispose && m_items.TryGetValue(type, out item) && item is System.IDisposable)
                ((System.IDisposable)item).Dispose();
            Remove(type);
        }

        private static object Create(aaLocalizedElementTypes type)
        {
            switch (type)
            {
                case aaLocalizedElementTypes.ToolTipAnimation: return new aaTooltipAnimationLocalizations();
                case aaLocalizedElementTypes.ValueDisplayAnimation: return new aaValueDisplayAnimationLocalizations();
                case aaLocalizedElementTypes.UserInputAnimation: return new aaUserInputAnimationLocalizations();
                case aaLocalizedElementTypes.PushButtonAnimation: return new aaPushButtonAnimationLocalizations();
                case aaLocalizedElementTypes.WellKnownClientControl: return new aaWellKnownClientControlLocalizations();
                // ElementFont and any unlisted value get no default object; their texts exist only
                // once assigned through the indexer.
                default: return null;
            }
        }
    }
}
