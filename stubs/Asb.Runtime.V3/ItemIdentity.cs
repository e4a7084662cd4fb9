// Stand-in for the data bus SDK: how a call names an item, by name, by id or both.
namespace Asb.Runtime.V3
{
    public struct ItemIdentity
    {
        /// <summary>1: by id; 2: by name and id; otherwise by name.</summary>
        public ushort ItemIdentityType { get; set; }

        public ulong? Id { get; set; }

        public string Name { get; set; }

        public string ContextName { get; set; }
    }
}
