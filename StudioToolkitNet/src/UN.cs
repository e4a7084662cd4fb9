using System.Runtime.InteropServices;
using System.Text;

namespace StudioToolkitNet
{
    public static class UN
    {
        /// <summary>
        /// Plain int return with no marshalling settings; the value comes straight from the native
        /// call.
        /// </summary>
        [DllImport("StudioToolkit.dll", EntryPoint = "UNGetMaxRENMENOConnections")]
        public static extern int GetMaxRENMENOConnections();

        /// <summary>
        /// The caller supplies the output buffer. maxLen should not exceed the StringBuilder's
        /// capacity, or the native side may write past it.
        /// </summary>
        [DllImport("StudioToolkit.dll", EntryPoint = "UNTranslateEx", CharSet = CharSet.Unicode)]
        public static extern string TranslateEx(uint languageId, string message, StringBuilder translation, int maxLen);
    }
}
