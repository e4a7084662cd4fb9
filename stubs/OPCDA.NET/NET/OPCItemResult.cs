// Stand-in for the classic OPC DA client wrapper: OPCDA.NET.OPCItemResult, the server's answer for one added item.
namespace OPCDA.NET
{
    using System.Runtime.InteropServices;

    public class OPCItemResult
    {
        public int Error;
        public int HandleServer;
        public VarEnum CanonicalDataType;
        public OPCACCESSRIGHTS AccessRights;
    }
}
