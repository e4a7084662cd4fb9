// Stand-in for Xi.Contracts.Data.ServerStatus (OPC Xi contracts): the status of an Xi server.
namespace Xi.Contracts.Data
{
    public class ServerStatus
    {
        public ServerState ServerState { get; set; }
    }
}
