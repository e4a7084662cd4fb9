namespace ElleLix.Visualization.GraphicLibraryInternal
{
    using System;
    using System.Collections.Generic;
    using ElleLix.Visualization.GraphicLibrary;

    /// <summary>
    /// The named styles of the configuration, which a hosting program hands to the graphic
    /// container host. The first entry, id 0, is the default style: an element with it keeps
    /// its own settings.
    /// </summary>
    public class aaGlobalNamedStyleCollectionInfo
    {
        private readonly List<aaNamedStyleInfo> m_namedStyles = new List<aaNamedStyleInfo> { new aaNamedStyleInfo { Id = 0, Name = aaNamedStyleInfo.DEFAULT_NAMEDSTYLE_NAME } };

        /// <summary>
        /// Adds a named style (or replaces the one of its id).
        /// </summary>
        public void Add(aaNamedStyleInfo namedStyle)
        {
            m_namedStyles.RemoveAll(style => style.Id == namedStyle.Id);
            m_namedStyles.Add(namedStyle);
        }

        /// <summary>
        /// The default style followed by the named styles.
        /// </summary>
        public aaNamedStyleInfo[] NamedStyles()
        {
            return m_namedStyles.ToArray();
        }

        public bool IsNamedStyleIdExists(ushort id)
        {
            return m_namedStyles.Exists(style => style.Id == id);
        }

        /// <summary>
        /// The named style of the id; for an unknown id the default style, or null when
        /// defaultWhenMissing is false.
        /// </summary>
        public aaNamedStyleInfo GetNamedStyleById(ushort id, bool defaultWhenMissing = true)
        {
            aaNamedStyleInfo namedStyle = m_namedStyles.Find(style => style.Id == id);
            return namedStyle ?? (defaultWhenMissing ? m_namedStyles[0] : null);
        }

        /// <summary>
        /// The named style of the name (case does not matter); the default style for an unknown
        /// name.
        /// </summary>
        public aaNamedStyleInfo GetNamedStyleByName(string name)
        {
            return m_namedStyles.Find(style => string.Equals(style.Name, name, StringComparison.OrdinalIgnoreCase)) ?? m_namedStyles[0];
        }
    }
}
