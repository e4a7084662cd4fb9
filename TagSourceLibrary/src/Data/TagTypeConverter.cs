/*
 * Maps IEC-style type names to Studio tag types and seeds a caller's type table with primitive
 * DataType entries. The static constructor fills the uppercase-keyed lookup once, before first
 * use. FromIECType reads that lookup. FillProviderTypes walks five name arrays and adds one
 * DataType per name, each typed through FromIECType.
 */
using System;
using System.Collections.Generic;
using TagSourceLibrary.PLC;

namespace TagSourceLibrary.Data
{
    /// <summary>
    /// Provides a class to convert provider types to Studio tag types.
    /// </summary>
    public static class TagTypeConverter
    {
        private static string[] _unsupportedTypes = new string[] {"UNSUPPORTED"};
        private static string[] _boolTypes = new string[] { "BOOL", "BIT" }; 
        private static string[] _intTypes = new string[] { "BYTE", "WORD", "DWORD", "SINT", "USINT", "INT", "UINT", "DINT", "UDINT" };
        private static string[] _realTypes = new string[] { "REAL", "LREAL" };
        private static string[] _stringTypes = new string[] { "STRING", "TIME", "DATE", "TIME_OF_DAY", "DT", "DATE_AND_TIME", "LTIME", "WSTRING", "ULINT", "LINT", "LWORD", "TOD" };
        private static string[] _pointerTypes = new string[] { "POINTER" };       
        /// <summary>
        /// Every key is uppercase. Every name in the five arrays passed to FillProviderTypes has an
        /// entry here, so each of those DataType entries gets a category other than the fallback.
        /// </summary>
        private static Dictionary<string, TagType> _iecDic;
        
        static TagTypeConverter() {
            _iecDic = new Dictionary<string, TagType>();

            _iecDic.Add("UNSUPPORTED", TagType.Unsupported);
            
            _iecDic.Add("BOOL", TagType.Boolean);
            _iecDic.Add("BIT", TagType.Boolean);

            _iecDic.Add("BYTE", TagType.Integer);
            _iecDic.Add("WORD", TagType.Integer);
            _iecDic.Add("DWORD", TagType.Integer);
            _iecDic.Add("SINT", TagType.Integer);
            _iecDic.Add("USINT", TagType.Integer);
            _iecDic.Add("INT", TagType.Integer);
            _iecDic.Add("UINT", TagType.Integer);
            _iecDic.Add("DINT", TagType.Integer);
            _iecDic.Add("UDINT", TagType.Integer);

            _iecDic.Add("REAL", TagType.Real);
            _iecDic.Add("LREAL", TagType.Real);
            
            _iecDic.Add("STRING", TagType.String);
            _iecDic.Add("TIME", TagType.String);
            _iecDic.Add("DATE", TagType.String);
            _iecDic.Add("TIME_OF_DAY", TagType.String);
            _iecDic.Add("DT", TagType.String);
            _iecDic.Add("DATE_AND_TIME", TagType.String);
            _iecDic.Add("LTIME", TagType.String);
            _iecDic.Add("WSTRING", TagType.String);
            _iecDic.Add("ULINT", TagType.String);
            _iecDic.Add("LINT", TagType.String);
            _iecDic.Add("LWORD", TagType.String);
            _iecDic.Add("TOD", TagType.String);
        }

        /// <summary>
        /// Returns the IFX tag type from a given IEC type.       
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        public static TagType FromIECType(string type) {
            // Uppercasing makes the lookup case-insensitive. For example, "dint" becomes "DINT",
            // which maps to Integer. A null type throws here, because ToUpper is called on it.
            if (_iecDic.ContainsKey(type.ToUpper())) {              
                return _iecDic[type.ToUpper()];
            }
            else {                
                // Any name without a key, such as "POINTER" or a structure name, falls back to
                // Unsupported instead of throwing.
                return TagType.Unsupported;
            }
        }

        /// <summary>
        /// Fills the provider types given a TagsSourceBase.        
        /// </summary>
        /// <param name="_providerTypes">The _provider types.</param>
        /// <param name="tsb">The TSB.</param>
        public static void FillProviderTypes(Dictionary<string, DataType> _providerTypes, TagsSourceBase tsb) {
            
            // Each name appears in only one array, so the call order does not change the result.
            // Entries already in _providerTypes are kept, which makes repeated calls harmless.
            FillProviderTypesWithPrimitiveTypes(_providerTypes, tsb, _unsupportedTypes);
            FillProviderTypesWithPrimitiveTypes(_providerTypes, tsb, _boolTypes);
            FillProviderTypesWithPrimitiveTypes(_providerTypes, tsb, _intTypes);
            FillProviderTypesWithPrimitiveTypes(_providerTypes, tsb, _realTypes);
            FillProviderTypesWithPrimitiveTypes(_providerTypes, tsb, _stringTypes);
        }

        /// <summary>
        /// Fills the provider types with primitive types.
        /// </summary>
        /// <param name="_providerTypes">The _provider types.</param>
        /// <param name="tsb">The TSB.</param>
        /// <param name="types">The types.</param>
        private static void FillProviderTypesWithPrimitiveTypes(Dictionary<string, DataType> _providerTypes, TagsSourceBase tsb, string[] types) {            
            foreach(string t in types) {
                // A DataType is built for every name, even when the key already exists. In that
                // case the new object is simply discarded.
                DataType dt  = new DataType(_providerTypes, "", "S_", tsb.SourceName, tsb.Structures);
                dt.Name = t;
                // The type comes from the same lookup as FromIECType. For example, "LWORD" gets
                // TagType.String, not Integer.
                dt.Type = TagTypeConverter.FromIECType(t);          

                // This check is needed because Dictionary.Add throws ArgumentException on an
                // existing key. Whatever DataType the caller already stored under that name wins.
                if (!_providerTypes.ContainsKey(t)) {
                    _providerTypes.Add(t, dt);
                }
            }
        }
        
    }
}
