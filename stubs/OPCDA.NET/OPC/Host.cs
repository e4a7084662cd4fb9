// Stand-in for the classic OPC DA client wrapper: OPC.Common.Host, the computer and account a remote server is reached with.
namespace OPC.Common
{
    public class Host
    {
        public string HostName;
        public string Domain;
        public string UserName;
        public string Password;
    }
}
