/*
 * Shared lookup values for the tag provider: a four-member primitive category enum, lowercase
 * type-keyword lists per category, XML name strings, array-parsing tokens and the prefixes handed
 * to every DataType. TagsSource uses the enum member names and the Unsupported string as keys in
 * its type registry, so renaming them changes which variables resolve.
 */
using System;
using System.Collections;

namespace SITIATagProvider
{
    class Constants
    {
        /// <summary>
        /// Member names double as registry keys: AddPrimitiveType registers Integer, Real, String
        /// and Boolean under these exact names, and ReadVariables looks primitives up by TagType
        /// name, so a variable finds a primitive entry only where both names match.
        /// </summary>
        internal enum PrimitiveTypes
        {
            Integer,
            Real,
            String,
            Boolean
        }

        /// <summary>
        /// Generic keyword lists grouped by category; TagsSource passes the uppercase Siemens lists
        /// to XSYManager instead of these.
        /// </summary>
        public static string[] boolValuesList = { "bool", "ebool" };
        public static string[] intValuesList = { "int", "uint", "byte", "udint", "word", "dint", "dword" };
        public static string[] realValuesList = { "real", "float", "double" };
        public static string[] stringValuesList = { "string", "time", "date", "dt", "tod" };
        public static bool useCustomValues = false;

        public static ArrayList boolValuesListCustom;
        public static ArrayList intValuesListCustom;
        public static ArrayList realValuesListCustom;
        public static ArrayList stringValuesListCustom;
        
        public static string DDTName = "DDTName";
        public static string structure = "structure";
        public static string variables = "variables";
        public static string variablesExchangeFile = "VariablesExchangeFile";
        public static string DDTSource = "DDTSource";
        public static string dataBlock = "dataBlock";
        public static string topologicalAddress = "topologicalAddress";
        public static string attribute = "attribute";
        public static string name = "name";
        public static string isVariableHMI = "IsVariableHMI";
        public static string value = "value";
        public static string typeName = "typeName";
        public static string deviceType = "deviceType";

        public static string arrayStartName = "ARRAY[";
        public static string OFString = "OF";
        public static char arryStartChar = '[';
        public static char arryEndChar = ']';
        public static char commaChar = ',';
        /// <summary>
        /// Key under which AddUnsupportedType registers the fallback type, matching the name of
        /// TagType.Unsupported.
        /// </summary>
        public static string unSupported = "Unsupported";

        /// <summary>
        /// Both prefixes are passed unchanged to each DataType constructor call in TagsSource.
        /// </summary>
        public static string addressPrefix = "";
        public static string sanitizationPrefix = "S_";
        public static string StringType = "STRING";
    }
}
