using System.IO;
using ElleLix.Client.HostConfig;
using ElleLix.Diagnostics;
using ElleLix.Visualization.Graphics.MACommon;

namespace ElleLix.Visualization.Graphics.MAExporter
{
    /// <summary>
    /// Exports one display of the application to the mobile-access web format. MAApp must be
    /// initialized first.
    /// </summary>
    public static class MobileAccessExporter
    {
        /// <summary>
        /// Exports the display that <paramref name="instanceAndSymbolName"/> names after its "!"
        /// ("hmi!Pump" is Pump.aaDisp in MAApp.SymbolFilesPath) into the host's OutputPath, else
        /// MAApp.ConvertedFilesPath. On success <paramref name="scaFileName"/> and
        /// <paramref name="scaFilePath"/> are the page (.hsma) and task (.msrc) written, and the
        /// symbol pair is the display's file name and path. False when the display file is missing.
        /// </summary>
        public static bool Export(object owner, string instanceAndSymbolName, out string scaFileName, out string scaFilePath, out string symbolFileName, out string symbolFilePath)
        {
            scaFileName = null;
            scaFilePath = null;
            string name = instanceAndSymbolName.Substring(instanceAndSymbolName.IndexOf('!') + 1);
            symbolFileName = name + ".aaDisp";
            symbolFilePath = Path.Combine(MAApp.SymbolFilesPath, symbolFileName);
            if (!File.Exists(symbolFilePath))
            {
                Logger.LogError("Display file not found: " + symbolFilePath);
                return false;
            }

            string outputPath = HostConfiguration.Instance?.GetPath("OutputPath") ?? MAApp.ConvertedFilesPath;
            Directory.CreateDirectory(outputPath);
            return MobileAccessConverter.Convert(symbolFilePath, Path.Combine(outputPath, name), out scaFileName, out scaFilePath);
        }
    }
}
