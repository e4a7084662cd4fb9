using System;
using System.Collections;

namespace BrivoVia
{
    /// <summary>
    /// Shared names for the importer. The PrimitiveTypes values and unSupported become the
    /// dictionary keys for the built-in types.
    /// </summary>
    class Constants
    {
        #region Primitive Types
        /// <summary>
        /// Enum.GetName on these values gives the keys that AddPrimitiveType registers. Renaming a
        /// value changes the type name a tag is looked up by.
        /// </summary>
        internal enum PrimitiveTypes
        {
            Integer,
            Real,
            String,
            Boolean
        }

        public static String[] boolValuesList = { "bool", "ebool"};

        public static String[] intValuesList = { "int", "uint", "byte", "udint", "word", "dint", "dword"};

        public static String[] realValuesList = { "real", "float", "double" };

        public static String[] stringValuesList = { "string", "time", "date", "dt", "tod"};

        #region ValuesObtained
        /// <summary>
        /// These lists are not initialized here. They stay null until something assigns them.
        /// </summary>
        public static ArrayList boolValuesListCustom;

        public static ArrayList intValuesListCustom;

        public static ArrayList realValuesListCustom;

        public static ArrayList stringValuesListCustom;
        #endregion


        #endregion

        public static String DDTName = "DDTName";

        // STRUCT Element Tag's Name as defined in .XSY File Schema 
        public static String structure = "structure";

        // Variable Element Tag's Name as defined in .XSY File Schema
        public static String variables = "variables";

        // Variable Exchange File Element Tag's Name as defined in .XSY File Schema
        public static String variablesExchangeFile = "VariablesExchangeFile";

        // DDT Source Element Tag's Name as defined in .XSY File Schema
        public static String DDTSource = "DDTSource";

        // DataBlock Element Tag's Name as defined in .XSY File Schema
        public static String dataBlock = "dataBlock";

        // topologicalAddress Element Tag's Name as defined in .XSY File Schema
        public static String topologicalAddress = "topologicalAddress";

        // attribute Element Tag's Name as defined in .XSY File Schema
        public static String attribute = "attribute";

        // name Element Tag's Name as defined in .XSY File Schema
        public static String name = "name";

        // IsVariableHMI Element Tag's Name as defined in .XSY File Schema
        public static String isVariableHMI = "IsVariableHMI";

        // value Element Tag's Name as defined in .XSY File Schema
        public static String value = "value";

        // typeName Element Tag's Name as defined in .XSY File Schema
        public static String typeName = "typeName";

        // deviceType Element Tag's Name as defined in .XSY File Schema
        public static String deviceType = "deviceType";

        // String Identifier for ARRAY Element
        public static String arrayStartName = "ARRAY[";

        // String Identifier for OF
        public static String OFString = "OF";

        // Character Identifier for ARRAY Start
        public static Char arryStartChar = '[';

        // Character Identifier for ARRAY End
        public static Char arryEndChar = ']';

        // Character used to separate multidimensional ARRAY
        public static Char commaChar = ',';

        /// <summary>
        /// Key under which AddUnsupportedType registers the TagType.Unsupported type. A DDT of the
        /// same name read earlier keeps that key.
        /// </summary>
        public static String unSupported = "Unsupported";

        public static string addressPrefix ="";

        /// <summary>
        /// Passed, together with addressPrefix, to every DataType that TagsSource creates.
        /// </summary>
        public static string sanitizationPrefix = "S_";

        public static string StringType ="STRING";
    }
}
