// Stand-in for the classic OPC DA client wrapper: OPCDA.SERVERSTATUS, the status block a server returns (OPCSERVERSTATUS).
namespace OPCDA
{
    public class SERVERSTATUS
    {
        public long ftStartTime;
        public OPCSERVERSTATE eServerState;
        public short wMajorVersion;
        public short wMinorVersion;
        public short wBuildNumber;
        public string szVendorInfo;
    }
}
