// Stand-in for Opc.Da.ItemValue (OPC Foundation .NET API): value, quality and timestamp of an item.
namespace Opc.Da
{
    using System;

    public class ItemValue : ItemIdentifier
    {
        public object Value { get; set; }
        public Quality Quality { get; set; }
        public bool QualitySpecified { get; set; }
        public DateTime Timestamp { get; set; }
        public bool TimestampSpecified { get; set; }

        public ItemValue()
        {
        }

        public ItemValue(ItemIdentifier item) : base(item)
        {
            ItemValue value = item as ItemValue;
            if (value != null)
            {
                Value = value.Value;
                Quality = value.Quality;
                QualitySpecified = value.QualitySpecified;
                Timestamp = value.Timestamp;
                TimestampSpecified = value.TimestampSpecified;
            }
        }
    }
}
