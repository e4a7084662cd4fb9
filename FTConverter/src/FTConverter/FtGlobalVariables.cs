/*
 * Keeps shared, mutable program state in public static fields that any code can read or overwrite,
 * with no locking.
 */
using System.Collections.Generic;

namespace FTConverter
{
    public static class FtGlobalVariables
    {
        /// <summary>
        /// The string fields start as null until something assigns them, so code reading them
        /// relies on setup running first.
        /// </summary>
        public static string pathOutXMLs;
        public static string prefix;
        /// <summary>
        /// The collections are created once when the class loads and start empty.
        /// </summary>
        public static List<ScreenFT.Parameters> parametersFT = new List<ScreenFT.Parameters>();
        public static List<string> pathScreenXML = new List<string>();
        public static Dictionary<string, DriverTag> tagIwsDriverAdreessFT = new Dictionary<string, DriverTag>();
        public static string pathTagXML;
        public static string pathImages;
        public static string pathAlarmXML;
        public static string pathFtApp;
        public static bool fileScreenNotImportedCreated;
        public static string currentScreenGenerating;
    }
}
