// Stand-in for the data bus SDK: options of an add of monitored items.
namespace Asb.Runtime.V3
{
    public enum MonitoredItemSaveOptions
    {
        None = 0,
        RetainInServer = 1,
    }
}
