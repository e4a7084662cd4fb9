namespace ElleLix.Visualization.GraphicLibrary
{
    using System.Collections.Generic;

    /// <summary>
    /// The translations of the elements of a graphic.
    /// </summary>
    public class aaLocaleManager
    {
        private readonly Dictionary<aaGraphicElement, aaLocalizedElement> m_translations = new Dictionary<aaGraphicElement, aaLocalizedElement>();

        /// <summary>
        /// The language the graphic is made in.
        /// </summary>
        public int PrimaryLCID { get; set; } = System.Globalization.CultureInfo.CurrentUICulture.LCID;

        /// <summary>
        /// The language the graphic shows now; the container's SetLocaleInternal changes it.
        /// </summary>
        public int CurrentLCID { get; internal set; } = System.Globalization.CultureInfo.CurrentUICulture.LCID;

        /// <summary>
        /// The translations of an element, created when first asked for.
        /// </summary>
        public aaLocalizedElement GetTranslations(aaGraphicElement element)
        {
            aaLocalizedElement translations;
            if (!m_translations.TryGetValue(element, out translations))
            {
                translations = new aaLocalizedElement();
                m_translations.Add(element, translations);
            }
            return translations;
        }

        /// <summary>
        /// The number of languages the graphic has texts in.
        /// </summary>
        public int AllLocalesDefaultFontsCount
        {
            get
            {
                HashSet<int> locales = new HashSet<int>();
                foreach (aaLocalizedElement translations in m_translations.Values)
                    locales.UnionWith(translations.Values.Keys);
                return locales.Count;
            }
        }

        /// <summary>
        /// Drops the translations the given animations of the element had.
        /// </summary>
        public void ClearTranslations(aaGraphicElement element, aaAnimationType animationTypes)
        {
            aaLocalizedElement translations;
            if (!m_translations.TryGetValue(element, out translations))
                return;
            foreach (aaLocalizedElementLocale locale in translations.Values.Values)
            {
                if ((animationTypes & aaAnimationType.Tooltip) != 0)
                    locale.Remove(aaLocalizedElementTypes.ToolTipAnimation);
                if ((animationTypes & aaAnimationType.ValueDisplay) != 0)
                    locale.Remove(aaLocalizedElementTypes.ValueDisplayAnimation);
                if ((animationTypes & aaAnimationType.UserInput) != 0)
                    locale.Remove(aaLocalizedElementTypes.UserInputAnimation);
                if ((animationTypes & aaAnimationType.PushButton) != 0)
                    locale.Remove(aaLocalizedElementTypes.PushButtonAnimation);
            }
        }
    }
}
