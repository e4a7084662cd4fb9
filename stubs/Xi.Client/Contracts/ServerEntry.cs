// Stand-in for Xi.Contracts.Data.ServerEntry (OPC Xi contracts): an Xi server as its discovery describes it.
namespace Xi.Contracts.Data
{
    public class ServerEntry
    {
    }
}
