// Stand-in for the classic OPC DA client wrapper: OPC.HRESULTS, the COM result codes and their success test.
namespace OPC
{
    public static class HRESULTS
    {
        public const int S_OK = 0;
        public const int E_FAIL = unchecked((int)0x80004005);
        public const int E_NOINTERFACE = unchecked((int)0x80004002);
        public const int E_INVALIDARG = unchecked((int)0x80070057);
        public const int E_OUTOFMEMORY = unchecked((int)0x8007000E);

        /// <summary>A COM result fails when its severity bit (the sign) is set.</summary>
        public static bool Failed(int hr)
        {
            return hr < 0;
        }

        public static bool Succeeded(int hr)
        {
            return hr >= 0;
        }
    }
}
