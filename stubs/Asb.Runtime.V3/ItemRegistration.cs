// Stand-in for the data bus SDK: what the service registered for a monitored item.
namespace Asb.Runtime.V3
{
    public class ItemRegistration
    {
        public ItemIdentity Item { get; set; }
    }
}
