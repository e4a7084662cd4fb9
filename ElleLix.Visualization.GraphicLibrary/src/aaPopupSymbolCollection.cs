namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// The cache of popup windows: a closed popup can be kept hidden under a key made from what
    /// it shows, and shown again from the cache instead of being loaded anew. The cache is off
    /// until the host turns it on.
    /// </summary>
    public class aaPopupSymbolCollection
    {
        public enum PopupSymbolType
        {
            ShowSymbolPopup,
            ShowGraphicPopup
        }

        /// <summary>
        /// The address space a viewer process has for its graphics (2 GB).
        /// </summary>
        private const long ViewerAddressSpace = int.MaxValue;

        private static readonly aaPopupSymbolCollection s_instance = new aaPopupSymbolCollection();

        private readonly Dictionary<string, IPopupSymbol> m_popupSymbols = new Dictionary<string, IPopupSymbol>(StringComparer.OrdinalIgnoreCase);

        private aaPopupSymbolCollection()
        {
        }

        public static aaPopupSymbolCollection Instance
        {
            get { return s_instance; }
        }

        public bool IsPopupCacheEnabled { get; set; }

        /// <summary>
        /// The memory the viewer process still has for graphics.
        /// </summary>
        public static long AvailableViewerMemory
        {
            get { return ViewerAddressSpace - GC.GetTotalMemory(false); }
        }

        /// <summary>
        /// The key a popup is cached under: the kind of popup, the graphic it was opened from,
        /// the symbol and the object it runs for.
        /// </summary>
        public static string GenerateUniqueNameForCacheKey(aaShowPopupInfo popupInfo, aaGraphicContainer owningContainer, PopupSymbolType popupSymbolType)
        {
            aaGraphicContainer root = owningContainer != null ? owningContainer.RootContainer : null;
            return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}", popupSymbolType,
                root != null ? root.Name : string.Empty, popupInfo.AbsoluteSymbolReference, popupInfo.RuntimeSymbolOwningObject).ToLowerInvariant();
        }

        /// <summary>
        /// Keeps a popup under the key; false when the key is taken.
        /// </summary>
        public bool AddPopupSymbol(string key, IPopupSymbol popupSymbol)
        {
            if (key == null || m_popupSymbols.ContainsKey(key))
                return false;
            m_popupSymbols.Add(key, popupSymbol);
            return true;
        }

        public IPopupSymbol GetPopupSymbol(string key)
        {
            IPopupSymbol popupSymbol;
            return key != null && m_popupSymbols.TryGetValue(key, out popupSymbol) ? popupSymbol : null;
        }

        public bool RemovePopupSymbol(string key)
        {
            return key != null && m_popupSymbols.Remove(key);
        }
    }
}
