/*
 * Links .NET culture objects to a native translation store. IndTranslationLanguage keeps an LCID,
 * a date order code (DMY, MDY or YMD) and a separator, and converts both ways: SetCultureInfo
 * reduces a CultureInfo to these values, and GetCulture builds a culture with a single short date
 * pattern from them. IndTranslationData wraps a native pointer created in its constructor. Its
 * methods forward to native calls and mostly return a fixed value when that pointer is null. The
 * language objects it hands out carry both the language pointer and the data pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using IndStudio.NET;
using System.Resources;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices.ComTypes;

namespace IndTranstation
{
    public partial class IndTranslationLanguage
    {
        /// <summary>
        /// Day, month and year order codes stored in m_dateFormat; GetCulture and SetCultureInfo
        /// compare against these exact strings.
        /// </summary>
        public static String DMY = "DMY";
        public static String MDY = "MDY";
        public static String YMD = "YMD";

        /// <summary>
        /// Order code, one of DMY, MDY or YMD when set by SetCultureInfo; GetCulture treats any
        /// other text as MDY.
        /// </summary>
        string m_dateFormat;
        /// <summary>
        /// Text placed between date parts, copied from the culture's DateSeparator and written back
        /// into it by GetCulture.
        /// </summary>
        string m_dateSeparator;
        // 翻译对照主体
        Dictionary<string, string> m_mapTranslations;

        // 目标语言
        int m_LCID;

        // 是否不要将此目标语言数据写入任何文件
        bool m_hide;

        public string DateFormat
        {
            get { return m_dateFormat; }
            set { m_dateFormat = value; }
        }

        public string DateSeparator
        {
            get { return m_dateSeparator; }
            set { m_dateSeparator = value; }
        }

        public Dictionary<string, string> MapTranslations
        {
            get { return m_mapTranslations; }
            set { m_mapTranslations = value; }
        }

        public int LCID
        {
            get { return m_LCID; }
            set { m_LCID = value; }
        }

        public bool Hide
        {
            get { return m_hide; }
            set { m_hide = value; }
        }

        public IndTranslationLanguage(System.Globalization.CultureInfo ci)
        {
            SetCultureInfo(ci);
        }

        /// <summary>
        /// Starts with LCID 0, an empty translation map, Hide false, and no date order or
        /// separator.
        /// </summary>
        public IndTranslationLanguage()
        {

            string empty = "";
            m_dateFormat = empty;
            m_dateSeparator = empty;
            m_mapTranslations = new Dictionary<string, string>();
            m_LCID = 0;
            m_hide = false;
           
        }

        /// <summary>
        /// Creates a CultureInfo for m_LCID and overrides its date separator and short date
        /// pattern, so dates formatted with the result follow the stored settings instead of the
        /// culture's defaults.
        /// </summary>
        public CultureInfo GetCulture()
        {

            // 按 LCID 生成语言环境描述
            CultureInfo culture = new CultureInfo(m_LCID);
            culture.DateTimeFormat.DateSeparator = m_dateSeparator;
            // For example, YMD with separator "-" gives yyyy-MM-dd, DMY with "." gives dd.MM.yyyy,
            // and any other code with "/" gives MM/dd/yyyy.
            string patten = "";

            // 按 m_dateSeparator 和 m_dateFormat 生成日期串
            if (m_dateFormat.CompareTo(DMY) == 0)		// 日月年格式
            {
                patten = "dd" + m_dateSeparator + "MM" + m_dateSeparator + "yyyy";
            }
            else if (m_dateFormat.CompareTo(YMD) == 0)		// 年月日格式
            {
                patten = "yyyy" + m_dateSeparator + "MM" + m_dateSeparator + "dd";
            }
            else		// 月日年格式
            {
                patten = "MM" + m_dateSeparator + "dd" + m_dateSeparator + "yyyy";
            }

            List<string> dateTimePatterns = new List<string>();
            dateTimePatterns.Add(patten);

            // Replaces every short date ('d') pattern with this one, so it becomes the culture's
            // short date format.
            culture.DateTimeFormat.SetAllDateTimePatterns(dateTimePatterns.ToArray(), 'd');

            return culture;
        }

        /// <summary>
        /// Reduces a culture to its LCID, order code and separator; GetCulture keeps only the order
        /// and separator of the first short date pattern, always with two-digit day and month and a
        /// four-digit year.
        /// </summary>
        public void SetCultureInfo(System.Globalization.CultureInfo ci)
        {
            // 获取 LCID
            m_LCID = ci.LCID;

            // 设置 dateFomat
            string dtFormat = ci.DateTimeFormat.GetAllDateTimePatterns('d')[0].ToLower();
            // Lowercasing lets month 'M' be found as 'm'. For example, M/d/yyyy becomes m/d/yyyy
            // with d at 2, m at 0 and y at 4, which matches neither DMY nor YMD and so is stored
            // as MDY.
            int posD = dtFormat.IndexOf('d');
            int posM = dtFormat.IndexOf('m');
            int posY = dtFormat.IndexOf('y');

            // Only strict d<m<y or y<m<d orders are recognised, and a letter missing from the
            // pattern gets -1 and counts as first. Every other order, such as y/d/m, is stored as
            // MDY.
            if (posD < posM && posM < posY)
                m_dateFormat = DMY;
            else if (posY < posM && posM < posD)
                m_dateFormat = YMD;
            else
                m_dateFormat = MDY;


            // 设置 dateSeperator
            m_dateSeparator = ci.DateTimeFormat.DateSeparator;
        }

    }

    public partial class IndTranslationData : IDisposable
    {
        private unsafe CIndTranslationData* m_pTranslationData;

        /// <summary>
        /// Frees the native data through Free, and only on the disposing path.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            unsafe
            {
                if (disposing)
                {
                    Free();
                }
            }
        }

        public void Dispose()                           //实现 IDisponsable 接口的 Dispose 函数
        {
            Dispose(true);
            GC.SuppressFinalize(this);                 //释放后不再调用 finalize 函数
        }

        /// <summary>
        /// Allocates the native translation data; most other methods check this pointer for null
        /// before using it.
        /// </summary>
        public IndTranslationData() 
        {
            unsafe
            {
                m_pTranslationData = IndTranslationData_new();
            }
        }

        /// <summary>
        /// Does nothing when there is no native data.
        /// </summary>
        public void SetSource(int source)
        {
            unsafe
            {
                if (m_pTranslationData != null)
                {
                    IndTranslationData_SetSource(m_pTranslationData, source);
                }
            }
        }

        /// <summary>
        /// Returns 0 when there is no native data, otherwise the native source value; GetTarget
        /// follows the same rule.
        /// </summary>
        public int GetSource()
        {
            unsafe
            {
                if (m_pTranslationData == null)
                    return 0;
                return IndTranslationData_GetSource(m_pTranslationData);
            }
        }

        /// <summary>
        /// Returns the native call's result, or 0 when there is no native data.
        /// </summary>
        public int SetTarget(int target)
        {

            unsafe
            {
                if (m_pTranslationData == null)
                    return 0;
                return IndTranslationData_SetTarget(m_pTranslationData, target);
            }
        }

        public int GetTarget()
        {
            unsafe
            {
                if (m_pTranslationData == null)
                    return 0;
                return IndTranslationData_GetTarget(m_pTranslationData);
            }
        }

        /// <summary>
        /// Looks up the LCID in the native store and wraps the language it finds together with the
        /// data pointer; returns null when the lookup finds nothing.
        /// </summary>
        public IndTranslationLanguage GetLanguage(int lcid)			// 没则返回NULL
        {
            unsafe
            {
                CIndTranslationLanguage* pTranslationLanguage = IndTranslationData_getLanguage(m_pTranslationData, (uint)lcid);
            
                if (pTranslationLanguage == null)
                    return null;

                return new IndTranslationLanguage(pTranslationLanguage, m_pTranslationData);
            }
        }

        /// <summary>
        /// Reuses an existing language for lang and clears its native m_hide flag so it is no
        /// longer hidden; otherwise adds a new one. Returns null when there is no native data.
        /// </summary>
        public IndTranslationLanguage AddLanguage(UInt32 lang)			// 已存在则返回原 LANG
        {
            unsafe 
            {
                CIndTranslationLanguage* pTranslationLanguage;

                if (m_pTranslationData == null)
                    return null;

                pTranslationLanguage = IndTranslationData_getLanguage(m_pTranslationData, lang);

                if (pTranslationLanguage == null)
                {
                    pTranslationLanguage = IndTranslationData_addLanguage(m_pTranslationData, lang);
                }
                else
                {
                    pTranslationLanguage->m_hide = 0;
                }

                return new IndTranslationLanguage(pTranslationLanguage, m_pTranslationData);
            }
        }

        /// <summary>
        /// Removes with hide 0, the full removal described in the comment below; returns -1 when
        /// there is no native data.
        /// </summary>
        public int RemoveLanguage(UInt32 lang)
        {
            unsafe
            {
                if (m_pTranslationData == null)
                    return -1;

                return IndTranslationData_removeLanguage(m_pTranslationData, lang, 0);			// 两种移除 LANG 的方式, hide==0:移除再添加造成顺序变动; hide==1 只隐藏
            }
        }

        /// <summary>
        /// Passes hide as 1 or 0 to the native call, which chooses between only hiding the language
        /// and removing it outright.
        /// </summary>
        public int RemoveLanguage(UInt32 lang, bool hide)
        {
            unsafe
            {
                if (m_pTranslationData == null)
                    return -1;

                return IndTranslationData_removeLanguage(m_pTranslationData, lang, hide ? 1 : 0);			// 两种移除 LANG 的方式, hide==0:移除再添加造成顺序变动; hide==1 只隐藏
            }
        }

        /// <summary>
        /// Removes every language in the list GetLanguages returns, each fully with hide 0; does
        /// nothing when there is no native data.
        /// </summary>
        public void RemoveAllButSourceAndTarget()			// 移除除Soucre和Target 以外的 LANG
        {
            unsafe
            {
                if (m_pTranslationData != null)
                {
                    List<IndTranslationLanguage> LanguageList = GetLanguages();
                    // 移除除Soucre和Target 以外的 LANG
                    foreach (IndTranslationLanguage language in LanguageList)
                    {
                        IndTranslationData_removeLanguage(m_pTranslationData, (uint)language.LCID, 0);			// 两种移除 LANG 的方式, hide==0:移除再添加造成顺序变动; hide==1 只隐藏
                    }
                }
            }

        }
    };
}
