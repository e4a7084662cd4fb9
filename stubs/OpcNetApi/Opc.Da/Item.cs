// Stand-in for Opc.Da.Item (OPC Foundation .NET API): an item of a subscription, with its active state and maximum age.
namespace Opc.Da
{
    public class Item : ItemIdentifier
    {
        public bool Active { get; set; }
        public bool ActiveSpecified { get; set; }
        public int MaxAge { get; set; }
        public bool MaxAgeSpecified { get; set; }

        public Item()
        {
        }

        public Item(Item item) : base(item)
        {
            if (item != null)
            {
                Active = item.Active;
                ActiveSpecified = item.ActiveSpecified;
                MaxAge = item.MaxAge;
                MaxAgeSpecified = item.MaxAgeSpecified;
            }
        }
    }
}
