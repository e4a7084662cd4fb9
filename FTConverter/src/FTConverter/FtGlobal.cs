using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using driver;
using alarm;


namespace FTConverter {
    public static class FtGlobal {
        public static string pathOutXMLs;
        public static string prefix;
        public static string pathTagXML;
        public static string pathImages = "";
        public static string pathAlarmXML = "";

        // App FactoryTalk View Site Edition
        public static string pathFtApp;
        public static string pathLogFile;
        public static bool logFileCreated;

        // Get path from filesPath in each .xml file from App listPathFile in ScreensLib
        public static List<ScreenFT.Parameters> parametersFT = new List<ScreenFT.Parameters>();

        // Dict contains the Driver and its IWS name, to remit to its address.
        // Key-> IWS_Driver.Add: [0] Tag_Name, [1] IWS_Driver
        public static Dictionary<string, DriverTag> tagIwsDriverAdreessFT = new Dictionary<string, DriverTag>();

        // List all pattern path of screens.xml files.
        public static List<string> pathScreenXML = new List<string>();

        // Dictionary aux with the oldTagName and newName
        // key-> old Tag Name, value -> [0] = new Tag Name, [1] = Driver, [2] = Address
        // [3] = Description , [4] = Min, [5] = Max, [6] = EngUnits,  [7] ExpressionTag, [8] Limit
        // [9] isExpression -> isExpression == true for ExpressionTag == "true";
        public static Dictionary<string, string> lReplacedTags = new Dictionary<string, string>();

		public static string currentFileGenerating;
		public static string currentObjectGenerating;
		public static bool importingScreenWithoutTagFile;

        /// <summary>
        /// Appends one error line to the log file at pathLogFile. The first call in a run recreates
        /// the file, because logFileCreated starts false, so entries from an earlier run are
        /// dropped. Later calls add a blank line before each entry.
        /// </summary>
        public static void Log(string screenName, string function, string error, string objectName = "") {
            string txt;
            // The Object part is left out when objectName is empty, which is the default.
            if (objectName.Equals("")) {
				txt = "Error: Operation: " + function + " - File: " + screenName + ", " + error;               
			}
            else {
				txt = "Error: Operation: " + function + " - File: " + screenName + ", Object: \"" + objectName + "\": " + error;
            }

			// This branch also covers the file being deleted while the program runs: it is created
			// again.
			if (!File.Exists(FtGlobal.pathLogFile) || !FtGlobal.logFileCreated) {
				using (StreamWriter sw = File.CreateText(FtGlobal.pathLogFile)) {					
					sw.WriteLine(txt);
					sw.Close();
					FtGlobal.logFileCreated = true;
				}
			}
			else if (File.Exists(FtGlobal.pathLogFile)) {
				using (TextWriter tw = new StreamWriter(FtGlobal.pathLogFile,true)) {
					tw.Write(Environment.NewLine);
					tw.WriteLine(txt);
					tw.Close();
				}
			}
        }

		/// <summary>
		/// Same create-or-append rule as the overload above, but the message is written as given,
		/// with no "Error:" prefix.
		/// </summary>
		public static void Log(string customMsg) {
			if (!File.Exists(FtGlobal.pathLogFile) || !FtGlobal.logFileCreated) {
				using (StreamWriter sw = File.CreateText(FtGlobal.pathLogFile)) {					
					sw.WriteLine(customMsg);
					sw.Close();
					FtGlobal.logFileCreated = true;
				}
			}
			else if (File.Exists(FtGlobal.pathLogFile)) {
				using (TextWriter tw = new StreamWriter(FtGlobal.pathLogFile,true)) {
					tw.Write(Environment.NewLine);
					tw.WriteLine(customMsg);
					tw.Close();
				}
			}
		}

		//------------------------------------- REMOVE INDICE FROM ARRAY OF ObjectBase
        public static ObjectBase[] RemoveIndiceFromArray (ObjectBase[] array, int removeAt) {
            ObjectBase[] newArray = new ObjectBase[array.Length - 1];
			
            // Copy the items consider the removed item
			int j = 0;
			for (int i = 0; i < array.Length; i++) {
				if (i != removeAt) {
					newArray[j] = array[i];
					j++;
				}
            }
            return newArray;
        }
		/// <summary>
		/// Splits a line on commas that lie outside quotes. Double quotes are counted and kept in
		/// the fields. Example: a,"b,c",d gives a / "b,c" / d.
		/// </summary>
		public static List<string> SplitCsvLine (string s) {
			List<string> fields = new List<string>();
			int startFieldPos = 0;
			int quoteCount = 0;
			
			for (int i = 0; i < s.Length; i++) {
				switch (s[i]) {
					case '"': ++quoteCount; break;
					
					case ',':
						// An even count means every quote opened so far has been closed, so this
						// comma is a separator.
						if ((quoteCount & 1) == 0) {
							fields.Add (s.Substring (startFieldPos, i - startFieldPos));
							startFieldPos = i + 1;
						}
					break;
				}
			}
			// The text after the last separator is always added, so an empty line gives one empty
			// field and a trailing comma gives an empty last field.
			fields.Add (s.Substring (startFieldPos));
			return fields;
		}
    }
}
