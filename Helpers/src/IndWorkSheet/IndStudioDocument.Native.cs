/*
 * Declares the Cdecl import from IndStudio.dll that releases native worksheet data passed by
 * pointer.
 */
using System.Runtime.InteropServices;

namespace IndWorkSheet
{
    public partial class IndStudioDocument
    {
        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void IndWorkSheetData_free(CIndWorkSheetData* pWorkSheetData);
    }
}
