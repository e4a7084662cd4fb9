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
        /// Exports the graphic <paramref name="instanceAndSymbolName"/> names ("hmi!Pump" is
        /// Pump.aaDisp in MAApp.SymbolFilesPath) through the exporter ExporterFactory gives for it,
        /// into the host's OutputPath, else MAApp.ConvertedFilesPath. On success
        /// <paramref name="scaFileName"/> and <paramref name="scaFilePath"/> are the page (.hsma)
        /// and task (.msrc) written, and the symbol pair is the display's file name and path. False
        /// when the exporter fails, for one when the display file is missing.
        /// </summary>
        public static bool Export(object owner, string instanceAndSymbolName, out string scaFileName, out string scaFilePath, out string symbolFileName, out string symbolFilePath)
        {
            scaFileName = null;
            scaFilePath = null;
            string name = MAApp.GetDisplayFileName(instanceAndSymbolName);
            symbolFileName = name + ".aaDisp";
            symbolFilePath = Path.Combine(MAApp.SymbolFilesPath, symbolFileName);
            ConverterOutput output = ExporterFactory.Instance.Create(instanceAndSymbolName).Export(instanceAndSymbolName);
            if (output.State == ConvertState.Failed)
            {
                Logger.LogError(output.Message);
                return false;
            }

            string outputPath = HostConfiguration.Instance?.GetPath("OutputPath") ?? MAApp.ConvertedFilesPath;
            Directory.CreateDirectory(outputPath);
            string outputBase = Path.Combine(outputPath, name);
            string xmlFile = MobileAccessConverter.SaveXMLFile(outputBase, output.XmlContent);
            scaFileName = outputBase + ".hsma";
            File.WriteAllText(scaFileName, output.HsmaContent);
            scaFilePath = outputBase + ".msrc";
            File.WriteAllText(scaFilePath, output.MsrcContent);
            if (MobileAccessConverter.DeleteXMLFile)
            {
                File.Delete(xmlFile);
            }

            return true;
        }
    }
}
