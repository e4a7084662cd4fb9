using System;
using System.Globalization;
using System.IO;

namespace CustomWidgetLib
{
    /// <summary>
    /// Save folder information for MobileAccess widget
    /// </summary>
    public class MobileAccessFolderInfo
    {
        #region Private Members
        private const String DefaultInTouchWebPath = "Web";
        private const String DefaultInTouchEllelixSymbolPath = "EllelixSymbols";
        private const String DefaultAlarmGroupConfigPath = "almgrp.ini";
        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the MobileAccessFolderInfo.
        /// </summary>
        /// <param name="isUsingOmiBlob"></param>
        public MobileAccessFolderInfo(Boolean isUsingOmiBlob = false)
        {
            // The flag is fixed at construction. It decides which Set method may be called and
            // which keys GetConfigParameterString emits.
            IsUsingOmiBlob = isUsingOmiBlob;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Get the flag whether widget is using OmiBlob for holding path information.
        /// </summary>
        public Boolean IsUsingOmiBlob
        {
            get;
            private set;
        }
        /// <summary>
        /// Get outputPath
        /// </summary>
        public String OutputPath
        {
            get;
            set;
        }
        /// <summary>
        /// Get inTouchSymbolPath
        /// </summary>
        public String InTouchSymbolsPath
        {
            get;
            set;
        }
        /// <summary>
        /// Get appConfigPath
        /// </summary>
        public String AppConfigPath
        {
            get;
            set;
        }
        /// <summary>
        /// Get stylesPath
        /// </summary>
        public String StylesPath
        {
            get;
            set;
        }
        /// <summary>
        /// Get symbolMetadataPath
        /// </summary>
        public String SymbolMetadataPath
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or set alarmGroupConfigPath
        /// </summary>
        public String AlarmGroupConfigPath
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets appRoot
        /// </summary>
        public String AppRoot
        {
            get;
            set;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Set the standard InTouch information
        /// </summary>
        /// <param name="intouchAppDataRootPath"></param>
        public void SetStandardInTouchInfo(String intouchAppDataRootPath)
        {
            // An OMI-mode instance must not receive the InTouch layout. Mixing the two would send
            // keys the server reads in the other mode.
            if(IsUsingOmiBlob)
            {
                throw new InvalidOperationException("Please create this instance with isUsingOmiBlob as false.");
            }
            // Output path
            OutputPath = Path.Combine(intouchAppDataRootPath, DefaultInTouchWebPath);
            // Path for InTouch Symbols
            InTouchSymbolsPath = Path.Combine(intouchAppDataRootPath, DefaultInTouchEllelixSymbolPath);
            //Alarm group configuration file path
            AlarmGroupConfigPath = Path.Combine(intouchAppDataRootPath, DefaultAlarmGroupConfigPath);
            // Path for config.data
            AppConfigPath = Path.Combine(intouchAppDataRootPath, DefaultInTouchWebPath);
            // Path for styles folder
            StylesPath = Path.Combine(intouchAppDataRootPath, DefaultInTouchWebPath);
            // Path for symbols folder
            SymbolMetadataPath = Path.Combine(intouchAppDataRootPath, DefaultInTouchWebPath);
        }
        /// <summary>
        /// Set the standard OMI information
        /// </summary>
        /// <param name="omiAppDataRootPath"></param>
        /// <param name="outputPath"></param>
        public void SetStandOmiInfo(String omiAppDataRootPath, String outputPath)
        {
            // The OMI layout needs an instance built with isUsingOmiBlob true, the mirror of the
            // check in SetStandardInTouchInfo.
            if(!IsUsingOmiBlob)
            {
                throw new InvalidOperationException("Please create this instance with isUsingOmiBlob as true.");
            }

            // Output path
            OutputPath = outputPath;

            // AppRoot
            AppRoot = omiAppDataRootPath;
        }
        /// <summary>
        /// (Internal Function) Get the configuration parameters for Mobile Access service's using, format is like {OutputPath:\"...\",AppRoot:\"...\"}
        /// </summary>
        /// <returns></returns>
        public String GetConfigParameterString()
        {
            // In OMI mode only OutputPath and AppRoot are sent, and the InTouch paths are ignored
            // even if they were set. A property that was never set is written as empty quotes.
            if(IsUsingOmiBlob)
            {
                return "{" + GetKeyValueString("OutputPath", OutputPath) + "," +
                    GetKeyValueString("AppRoot", AppRoot) + "}";
            }
            // For root C:\App this sends OutputPath, AppConfigPath, StylesPath and
            // SymbolMetadataPath as C:\App\Web, InTouchSymbolsPath as C:\App\EllelixSymbols and
            // AlarmGroupConfigPath as C:\App\almgrp.ini.
            return "{" + GetKeyValueString("OutputPath", OutputPath) + "," +
                GetKeyValueString("InTouchSymbolsPath", InTouchSymbolsPath) + "," +
                GetKeyValueString("AppConfigPath", AppConfigPath) + "," +
                GetKeyValueString("StylesPath", StylesPath) + "," +
                GetKeyValueString("SymbolMetadataPath", SymbolMetadataPath) + "," +
                GetKeyValueString("AlarmGroupConfigPath", AlarmGroupConfigPath) + "}";
        }

        /// <summary>
        /// Get data in format
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static String GetKeyValueString(String key, String value)
        {
            // Quotes are written as backslash-quote because the whole object is placed inside the
            // double-quoted InTouchConfig command-line argument. Key OutputPath with value C:\W
            // gives OutputPath:\"C:\W\".
            return String.Format(CultureInfo.CurrentCulture, "{0}:\\\"{1}\\\"", key, value);
        }
        #endregion
    }
}
