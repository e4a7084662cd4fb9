using System.Collections.Generic;
using System.Globalization;
using IndStudio.NET;

namespace IndTranstation
{
    public partial class IndTranslationLanguage
    {
        // 本地语言数据及其所属的翻译数据
        private unsafe CIndTranslationLanguage* m_pTranslationLanguage;
        private unsafe CIndTranslationData* m_pTranslationData;

        /// <summary>
        /// Takes LCID and hide from the native entry; the date format and separator come from the LCID's culture.
        /// </summary>
        internal unsafe IndTranslationLanguage(CIndTranslationLanguage* pTranslationLanguage, CIndTranslationData* pTranslationData)
            : this(new CultureInfo((int)pTranslationLanguage->m_LCID))
        {
            m_pTranslationLanguage = pTranslationLanguage;
            m_pTranslationData = pTranslationData;
            m_mapTranslations = new Dictionary<string, string>();
            m_hide = pTranslationLanguage->m_hide != 0;
        }
    }
}
