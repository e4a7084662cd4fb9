// Stand-in for the data bus SDK: the quality of a value (192 is good, 0 bad).
namespace Asb.Runtime.V3
{
    public struct ASBStatus
    {
        public ushort Quality { get; set; }
    }
}
