// Stand-in for the data bus SDK: where endpoints are looked up.
namespace Asb.Runtime.V3
{
    public enum DiscoveryScope
    {
        MachineAndDomain,
    }
}
