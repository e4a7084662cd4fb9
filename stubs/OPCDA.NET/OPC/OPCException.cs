// Stand-in for the classic OPC DA client wrapper: OPC.OPCException, an OPC call that failed with a COM result code.
namespace OPC
{
    public class OPCException : System.Exception
    {
        public int hResult;

        public OPCException(int hr, string message) : base(message)
        {
            hResult = hr;
        }
    }
}
