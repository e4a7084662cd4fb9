namespace ElleLix.Visualization.GraphicLibrary.Common
{
    using Microsoft.Win32;

    /// <summary>
    /// The graphic library's settings in the registry, under
    /// HKEY_LOCAL_MACHINE\SOFTWARE\ElleLix\Framework\GraphicLibrary; a missing value gives the
    /// default.
    /// </summary>
    internal static class aaRegistry
    {
        private const string KeyPath = @"SOFTWARE\ElleLix\Framework\GraphicLibrary";

        /// <summary>
        /// How texts are drawn: 1 anti-aliased, 2 ClearType, anything else the system default.
        /// </summary>
        internal static int GetTextRenderingOption()
        {
            return ReadInt("TextRenderingOption", 0);
        }

        /// <summary>
        /// True to fetch the graphics of embedded symbols together with their symbol.
        /// </summary>
        internal static bool FetchSymbolBlobRecursively()
        {
            return ReadInt("FetchSymbolBlobRecursively", 0) != 0;
        }

        /// <summary>
        /// True to hide popup windows the way older versions did.
        /// </summary>
        internal static bool IsUseOldBehaviourOnHideScirptEnabled()
        {
            return ReadInt("UseOldBehaviourOnHideScript", 0) != 0;
        }

        private static int ReadInt(string name, int defaultValue)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
            {
                object value = key != null ? key.GetValue(name) : null;
                return value is int ? (int)value : defaultValue;
            }
        }
    }
}
