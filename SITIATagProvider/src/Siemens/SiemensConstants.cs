/*
 * Uppercase Siemens type names grouped into the four primitive categories; TagsSource hands them
 * to XSYManager.RedefinePrimitiveDatatypes so each exported type is classed as bool, integer, real
 * or string.
 */
using NativeWrappers;

namespace SITIATagProvider.Siemens
{
    class SiemensConstants
    {
        public static string[] boolValuesList = { "BOOL" };
        /// <summary>
        /// Array order must stay bool, int, real, string to match the argument order of
        /// RedefinePrimitiveDatatypes.
        /// </summary>
        public static string[] intValuesList = { "BITSET8", "BITSET16", "BITSET32", "BITSET64", "BYTE", "WORD", "INT64", "INT32", "INT16", "INT8", "UINT64", "UINT32", "UINT16", "UINT8" };
        public static string[] realValuesList = { "REAL32", "REAL64" };
        public static string[] stringValuesList = { "TIMESTAMP", "TIMESPAN", "RID", "AID", "BLOB", "STRING", "VARIANT", "WSTRING", "STRING2", "WSTRING2" };
    }
}
