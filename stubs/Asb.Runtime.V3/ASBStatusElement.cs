// Stand-in for the data bus SDK: one word of an ASBStatus, with its kind.
namespace ElleLixServices.Contract
{
    public struct ASBStatusElement
    {
        public ASBStatusElement(ASBStatusType type, ushort value)
        {
            this.Type = type;
            this.Value = value;
        }

        public ASBStatusType Type { get; }

        public ushort Value { get; }
    }
}
