// Stand-in for Xi.Contracts.Data.FindCriteria (OPC Xi contracts): where a find in an Xi server's address space starts.
namespace Xi.Contracts.Data
{
    public class FindCriteria
    {
        public ObjectPath StartingPath { get; set; }
    }
}
