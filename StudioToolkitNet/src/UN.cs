using System;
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
        /// capacity, or the native side may write past it. The native call returns a pointer into
        /// that buffer, or into its own memory when none is given; neither is freed here. The
        /// buffer's text comes back in translation, so that is returned when a buffer is given.
        /// </summary>
        public static string TranslateEx(uint languageId, string message, StringBuilder translation, int maxLen)
        {
            IntPtr text = NativeTranslateEx(languageId, message, translation, maxLen);
            return translation != null ? translation.ToString() : Marshal.PtrToStringUni(text);
        }

        [DllImport("StudioToolkit.dll", EntryPoint = "UNTranslateEx", CharSet = CharSet.Unicode)]
        private static extern IntPtr NativeTranslateEx(uint languageId, string message, StringBuilder translation, int maxLen);
    }
}
