/*
 * Declares the Cdecl import from IndStudio.dll that releases a native document enumerator, which
 * is passed to it by pointer.
 */
using System.Runtime.InteropServices;

namespace IndWorkSheet
{
    public partial class IndStudioDocumentEnumerator
    {
        [DllImport("IndStudio.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe void IndStudioDocumentEnumerator_free(CIndStudioDocumentEnumeratorData* pDocumentEnumeratorData);
    }
}
