/*
 * Holds the shared static lookup data for the symbol-file parser and the .xsy writer. It has
 * type-name lists that sort a data type into the integer, real, string or boolean group, one
 * combined list of atomic type names, and the element, attribute and token strings used to read
 * XML, build XML and build array type text.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SRTPSymbolicTagProvider
{
    class Constants
    {
		/// <summary>
		/// The four primitive categories, one for each of the four value lists below.
		/// </summary>
		internal enum PrimitiveTypes
		{
			Integer,Real,String,Boolean,
		}

		/// <summary>
		/// These four ArrayLists have no initializer here, so they stay null until some code
		/// assigns them.
		/// </summary>
		public static ArrayList boolValuesListCustom;
		public static ArrayList intValuesListCustom;
		public static ArrayList realValuesListCustom;
		public static ArrayList stringValuesListCustom;

        /// <summary>
        /// Each of these four arrays lists the spellings that belong to one PrimitiveTypes
        /// category; any exact lookup against them is case-sensitive.
        /// </summary>
        public static string[] boolValuesList = new string[]{ "bool",
                                                                "ebool"  ,
                                                               
                                                             };

        public static string[] intValuesList = new string[]  { "INT32",
                                                               "INT16",
                                                               "int" ,
                                                               "uint" ,
                                                               "byte"  ,
                                                               "udint" ,
                                                               "word"  ,
                                                               "dint"  ,
                                                               "dword"  ,
                                                             };


        public static string[] realValuesList = new string[] {
                                                                "real", 
                                                                "lreal",
																"real64",
																"float",
																"double",
                                                            };


        public static string[] stringValuesList = new string[] {
                                                                "string" ,
                                                                "time",
                                                                "date" ,
                                                                "dt",
                                                                "tod",
                                                           };
        
        /// <summary>
        /// ParseByXMLDocument treats a data type as atomic only when Array.IndexOf finds it here.
        /// That match is exact and case-sensitive, so each accepted capitalization is listed on its
        /// own. Repeated entries do not change the result, because only -1 versus any other index
        /// matters.
        /// </summary>
        public static string[] atomicTypeLists = new string[] { "bool", "BOOL", "ebool"
                                                              , "INT32", "INT16" , "int" , "INT", "uint" , "UINT" ,"byte"  , "BYTE"
                                                              , "udint", "word"  , "WORD", "DINT" , "dint"  , "dword", "DWORD"
                                                              , "real" , "lreal" , "real64", "float", "double", "string", "time"  , "date", "dt" , "tod"
                                                              , "INT32", "INT16", "int" , "uint"  , "byte"  , "UDINT" , "word", "dint", "dword"
                                                              , "real", "lreal", "float", "double", "REAL", "LREAL", "DOUBLE", "FLOAT", "string"
                                                              , "time", "date" , "dt" , "tod" , "STRING", "TIME", "DATE", "DT", "TOD"};

        /// <summary>
        /// The strings from here down name the XML elements and attributes that
        /// GenerateXSYFileArray writes, such as VariablesExchangeFile, dataBlock, variables,
        /// DDTSource, structure, typeName and topologicalAddress.
        /// </summary>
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
        /// <summary>
        /// arrayStartName, doubleDots, commaChar, arryEndChar and OFString are joined to build
        /// array type text. For a range of 0 to 9 over INT they give "ARRAY[0..9] OF INT".
        /// </summary>
        public static string arrayStartName = "ARRAY[";
        public static string OFString = "OF";
        public static char  arryStartChar = '[';
        public static char arryEndChar = ']';
        public static char commaChar = ',';
        public static string doubleDots = "..";
        public static string timeStamp = "TimeStampSource";
        public static string version = "Version";
        /// <summary>
        /// Written as the Version attribute of every DDTSource element, whatever version an SEDDT
        /// holds.
        /// </summary>
        public static string versionNo = "2.02";
        public static string dateTime = "dateTime";
        public static string ArrayDimension1 = "ArrayDimension1";
        public static string ArrayDimension2 = "ArrayDimension2";
        public static string IOAddress = "IOAddress";
        public static string DataType = "DataType";
        public static string unSupported = "Unsupported";
        public static string addressPrefix = string.Empty;
        public static string sanitizationPrefix = "S_";
        public static string StringType = "STRING";
      



    }
}
