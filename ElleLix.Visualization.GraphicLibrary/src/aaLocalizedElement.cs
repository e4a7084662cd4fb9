namespace ElleLix.Visualization.GraphicLibrary
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The translations of one element, by locale ID.
    /// </summary>
    public class aaLocalizedElement : IDisposable
    {
        public Dictionary<int, aaLocalizedElementLocale> Values { get; } = new Dictionary<int, aaLocalizedElementLocale>();

        /// <summary>
        /// The translations for a locale, created when first asked for.
        /// </summary>
        public aaLocalizedElementLocale GetLocale(int localeID)
        {
            aaLocalizedElementLocale locale;
            if (!Values.TryGetValue(localeID, out locale))
            {
                locale = new aaLocalizedElementLocale(localeID);
                Values.Add(localeID, locale);
            }
            return locale;
        }

        public void Dispose()
        {
            Values.Clear();
        }
    }
}
