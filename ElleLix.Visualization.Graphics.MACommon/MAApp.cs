using System;
using System.Globalization;
using ElleLix.Client.HostConfig;

namespace ElleLix.Visualization.Graphics.MACommon
{
    /// <summary>
    /// The mobile-access application: the folders it works in and its settings, which its host
    /// sets in the process environment before Initialize.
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

        /// <summary>True when the runtime serves an edge client (MAEdgeClient=true).</summary>
        public static bool IsEdgeClient { get; private set; }

        /// <summary>The product the application belongs to (MAProductCode), e.g. "InTouch"; empty when unset.</summary>
        public static string AigProductCode { get; private set; } = string.Empty;

        /// <summary>The repository (galaxy) whose data the displays reference (MARepositoryName).</summary>
        public static string AppSettingsRepositoryName { get; private set; }

        /// <summary>True when clients may not write or acknowledge (MAReadOnlyConnection=true).</summary>
        public static bool ReadOnlyConnection { get; private set; }

        /// <summary>The user the client acts as (MAClientUserName, else the process's user).</summary>
        public static string ClientUserName { get; private set; }

        /// <summary>The domain of the client user (MAClientDomainName); null when unset.</summary>
        public static string ClientDomainName { get; private set; }

        /// <summary>The locale id of the client's language (MALocaleId, else the current culture's).</summary>
        public static int LocalId { get; private set; }

        /// <summary>True when runtime details are written to the console (MAConsoleOutput=true).</summary>
        public static bool ConsoleOutput { get; private set; }

        /// <summary>The culture values are written in for clients, whatever the server's culture.</summary>
        public static CultureInfo EnglishCulture { get; } = new CultureInfo("en-US");

        /// <summary>The request processors the host registered.</summary>
        public static MARequestProcessor MARequestProcessor { get; } = new MARequestProcessor();

        /// <summary>
        /// Reads the folders and settings from the environment and loads the host configuration
        /// from InTouchConfig.
        /// </summary>
        public static void Initialize()
        {
            ViewAppPath = Environment.GetEnvironmentVariable("MAViewAppPath");
            ConvertedFilesPath = Environment.GetEnvironmentVariable("MAConvertedFilesPath");
            SymbolFilesPath = Environment.GetEnvironmentVariable("MASymbolFilesPath");
            AppXmlPath = Environment.GetEnvironmentVariable("AppXmlPath");
            IsEdgeClient = IsSet("MAEdgeClient");
            AigProductCode = Environment.GetEnvironmentVariable("MAProductCode") ?? string.Empty;
            AppSettingsRepositoryName = Environment.GetEnvironmentVariable("MARepositoryName");
            ReadOnlyConnection = IsSet("MAReadOnlyConnection");
            ConsoleOutput = IsSet("MAConsoleOutput");
            ClientUserName = Environment.GetEnvironmentVariable("MAClientUserName") ?? Environment.UserName;
            ClientDomainName = Environment.GetEnvironmentVariable("MAClientDomainName");
            int localeId;
            LocalId = int.TryParse(Environment.GetEnvironmentVariable("MALocaleId"), out localeId) ? localeId : CultureInfo.CurrentCulture.LCID;
            HostConfiguration.Load(Environment.GetEnvironmentVariable("InTouchConfig"));
        }

        /// <summary>
        /// Writes a runtime detail to the console when <see cref="ConsoleOutput"/> is on; the text is
        /// only made then.
        /// </summary>
        public static void ConsoleWriteLine(Func<string> message)
        {
            if (ConsoleOutput)
            {
                Console.WriteLine(message());
            }
        }

        /// <summary>
        /// The display file name of a symbol reference without its instance, folder and extension:
        /// "hmi!Pump", "Displays/Pump.aaDisp" and "Pump" all give "Pump".
        /// </summary>
        public static string GetDisplayFileName(string symbol)
        {
            string name = symbol.Substring(symbol.IndexOf('!') + 1).Replace('\\', '/');
            name = name.Substring(name.LastIndexOf('/') + 1);
            return name.EndsWith(".aaDisp", StringComparison.OrdinalIgnoreCase) ? name.Substring(0, name.Length - ".aaDisp".Length) : name;
        }

        /// <summary>
        /// Splits "instance!symbol" into the instance (empty without "!"), the symbol name and the
        /// symbol's id, its last dotted part: "hmi!Tank1.Overview" gives "hmi", "Tank1.Overview"
        /// and "Overview".
        /// </summary>
        public static void SplitInstanceAndSymbol(string symbol, out string instanceName, out string symbolName, out string id)
        {
            int separator = symbol.IndexOf('!');
            instanceName = separator < 0 ? string.Empty : symbol.Substring(0, separator);
            symbolName = GetDisplayFileName(symbol);
            id = symbolName.Substring(symbolName.LastIndexOf('.') + 1);
        }

        private static bool IsSet(string name)
        {
            bool value;
            return bool.TryParse(Environment.GetEnvironmentVariable(name), out value) && value;
        }
    }
}
