// Stand-in for the data bus SDK: a changed value that a publish returns.
namespace Asb.Runtime.V3
{
    public class MonitoredItemValue
    {
        public ItemIdentity Item { get; set; }

        public RuntimeValue Value { get; set; }

        /// <summary>What the subscriber attached to the item, handed back with each value.</summary>
        public Variant UserData { get; set; }
    }
}
