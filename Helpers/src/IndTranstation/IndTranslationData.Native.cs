/*
 * Binds the IndStudio.dll C functions that create, query and free native translation data, and
 * reads its language list. The native data is reached only through m_pTranslationData. Free
 * releases it and clears the pointer. GetLanguages walks the native linked list of languages and
 * wraps each entry. Each wrapper keeps raw pointers into this same native data.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using IndStudio.NET;

namespace IndTranstation
{
    public partial class IndTranslationData
    {
        /// <summary>
        /// All imports use the Cdecl convention and raw pointers, so every caller has to run in an
        /// unsafe context.
        /// </summary>
        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe CIndTranslationData* IndTranslationData_new();

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void IndTranslationData_free(CIndTranslationData* pTranslationData);

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void IndTranslationData_SetSource(CIndTranslationData* pTranslationData, int source);

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int IndTranslationData_GetSource(CIndTranslationData* pTranslationData);

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int IndTranslationData_SetTarget(CIndTranslationData* pTranslationData, int target);

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int IndTranslationData_GetTarget(CIndTranslationData* pTranslationData);

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe CIndTranslationLanguage* IndTranslationData_getLanguage(CIndTranslationData* pTranslationData, uint lang);

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe CIndTranslationLanguage* IndTranslationData_addLanguage(CIndTranslationData* pTranslationData, uint lang);

        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int IndTranslationData_removeLanguage(CIndTranslationData* pTranslationData, uint lang, int hide);

        /// <summary>
        /// Clearing the pointer after freeing makes a second call a no-op, and it makes
        /// GetLanguages return an empty list afterwards.
        /// </summary>
        private unsafe void Free()
        {
            if (m_pTranslationData != null)
            {
                IndTranslationData_free(m_pTranslationData);
                m_pTranslationData = null;
            }
        }

        /// <summary>
        /// All languages in their order, hidden ones included.
        /// </summary>
        public List<IndTranslationLanguage> GetLanguages()
        {
            List<IndTranslationLanguage> languages = new List<IndTranslationLanguage>();
            unsafe
            {
                // When no data is held, either never created or already freed, the result is an
                // empty list rather than an exception.
                if (m_pTranslationData != null)
                {
                    // Follows m_next from m_first until it reaches null, keeping the native order
                    // and including hidden languages.
                    for (CIndTranslationLanguage* p = m_pTranslationData->m_first; p != null; p = p->m_next)
                    {
                        // The wrapper stores both pointers and takes its culture from the entry's
                        // LCID, so it is usable only while this native data has not been freed.
                        languages.Add(new IndTranslationLanguage(p, m_pTranslationData));
                    }
                }
            }
            return languages;
        }
    }
}
