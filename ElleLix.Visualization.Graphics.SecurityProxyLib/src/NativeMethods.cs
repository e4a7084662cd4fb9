/*
 * Declares Cdecl P/Invoke entry points in the library named by WwScriptInstSptDllName. One returns
 * the number of authentication history records. The other fills caller-sized arrays with BSTR SID
 * pointers and their access levels, and the caller frees those pointers.
 */
namespace ElleLix.Visualization.Graphics.SecurityProxyLib
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Invokes native methods.
    /// </summary>
    internal static class NativeMethods
    {
        #region DLL

        internal const string WwScriptInstSptDllName = "intspt.dll";
        #endregion

                #region Methods

        [DllImport(WwScriptInstSptDllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        [SuppressMessage("Microsoft.Interoperability", "CA1414:MarkBooleanPInvokeArgumentsWithMarshalAs")]
        public static extern bool GetAuthenticationHistoryRecords(
            IntPtr[] SIDs, short[] accessLevels, ref int count);

        [DllImport(WwScriptInstSptDllName, CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetAuthenticationHistoryRecordsCount(ref int count);

        #endregion
    }
}
