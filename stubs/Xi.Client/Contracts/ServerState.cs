// Stand-in for Xi.Contracts.Data.ServerState (OPC Xi contracts): the state of an Xi server.
namespace Xi.Contracts.Data
{
    public enum ServerState
    {
        Running,
        StartPending,
        Aborting,
        Faulted,
    }
}
