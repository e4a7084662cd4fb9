// Stand-in for Xi.Contracts.Data.InstanceId (OPC Xi contracts): the id of an object of an Xi server.
namespace Xi.Contracts.Data
{
    public class InstanceId
    {
        public InstanceId(string id)
        {
            LocalId = id;
        }

        public string LocalId { get; set; }

        public string FullyQualifiedId { get; set; }
    }
}
