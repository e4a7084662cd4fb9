using System;
using ElleLix.Client.HostConfig;

namespace ElleLix.Visualization.Graphics.MACommon
{
    /// <summary>
    /// The mobile-access application: the folders it works in, which its host sets in the
    /// process environment before Initialize.
    /// </summary>
    public static class MAApp
    {
        /// <summary>The view application framework folder (MAViewAppPath).</summary>
        public static string ViewAppPath { get; private set; }

        /// <summary>The folder that receives converted files (MAConvertedFilesPath).</summary>
        public static string ConvertedFilesPath { get; private set; }

        /// <summary>The folder of the display files (MASymbolFilesPath).</summary>
        public static string SymbolFilesPath { get; private set; }

        /// <summary>The application's App.xml (AppXmlPath).</summary>
        public static string AppXmlPath { get; private set; }

        /// <summary>
        /// Reads the folders from the environment and loads the host configuration from
        /// InTouchConfig.
        /// </summary>
        public static void Initialize()
        {
            ViewAppPath = Environment.GetEnvironmentVariable("MAViewAppPath");
            ConvertedFilesPath = Environment.GetEnvironmentVariable("MAConvertedFilesPath");
            SymbolFilesPath = Environment.GetEnvironmentVariable("MASymbolFilesPath");
            AppXmlPath = Environment.GetEnvironmentVariable("AppXmlPath");
            HostConfiguration.Load(Environment.GetEnvironmentVariable("InTouchConfig"));
        }
    }
}
