// Stand-in for Xi.Contracts.Data.ObjectAttributes (OPC Xi contracts): an object a find returns: its name, its instance id and whether it is a leaf.
namespace Xi.Contracts.Data
{
    public class ObjectAttributes
    {
        public string Name { get; set; }

        public InstanceId InstanceId { get; set; }

        public bool IsLeaf { get; set; }
    }
}
