// Stand-in for Xi.Contracts.Data.ObjectPath (OPC Xi contracts): a path in an Xi server's address space.
namespace Xi.Contracts.Data
{
    public class ObjectPath
    {
        public ObjectPath(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }
}
