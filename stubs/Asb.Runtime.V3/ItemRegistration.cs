// Stand-in for the data bus SDK: what the service registered for a monitored item.
namespace Asb.Runtime.V3
{
    public class ItemRegistration
    {
        public ItemIdentity Item { get; set; }

        public ulong? Id { get; set; }

        /// <summary>A <see cref="Asb.Runtime.V3.WriteCapability"/> value.</summary>
        public ushort WriteCapability { get; set; }
    }
}
